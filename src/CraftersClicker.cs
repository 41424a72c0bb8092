/*
 * Clicking this object while the AI_Crafters character is in the office and the monitor is down
 * re-enables every door button and resets that character.
 */
using UnityEngine;

public class CraftersClicker : MonoBehaviour
{
    public AI_Crafters aacAi;

    private void OnMouseDown()
    {
        if (aacAi.inOffice)
        {
            if (FindObjectOfType<CameraController>().camerasOpen == false)
            {
                EnableDoors();
            }
        }
    }

    void EnableDoors()
    {
        foreach (GameObject g in aacAi.doorButtons)
        {
            g.SetActive(true);
            g.GetComponent<DoorButton>().canUseDoor = true;
        }
        aacAi.ResetArtsAndCrafters();
    }
}
