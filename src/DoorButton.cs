using UnityEngine;

public class DoorButton : MonoBehaviour
{
    public KeyCode associatedKey; // An Editor variable that allows us to set which keyboard key this object is associated with using the Inspector tab.
    public bool canUseDoor;
    public DoorController officeDoor;
    public NightController nightController;

    // Update is called once per frame
    private void Update()
    {
        if (canUseDoor == true)
        {
            if (!Application.isMobilePlatform)
            {
                // Keyboard input is ignored on mobile, and also while the game is paused with
                // timeScale 0. Mouse clicks and taps go through OnMouseDown instead.
                if (Input.GetKeyDown(associatedKey) && Time.timeScale != 0)
                {
                    UseDoor();
                }
            }
        }
    }

    private void OnMouseDown()
    {
        if (canUseDoor == true && Time.timeScale != 0)
        {
            UseDoor();
        }
    }

    private void UseDoor()
    {
        // Toggling is blocked once the night is won, lost, out of power, or while the cameras are
        // up.
        if (!nightController.wonNight && !nightController.powerOut && !nightController.gameOver && officeDoor.cameraController.camerasOpen == false)
        {
            if (officeDoor.isShut == false)
            {
                officeDoor.CloseDoor();
            }
            else
            {
                officeDoor.OpenDoor();
            }
        }
    }
}
