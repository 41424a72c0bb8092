/*
 * Walks a character along its CharacterAI path, and at the end shows it in the office and forces
 * the camera system shut. If the cameras are open when its reaction time runs out, the night ends.
 * Otherwise it returns to the start of the path. setReactionTime is read from reactionTimes only
 * at activation.
 */
using UnityEngine;

public class AI_Placeface : MonoBehaviour
{
    public CharacterAI placefaceAi;

    public bool atOffice;
    public GameObject officePlaceface;
    public float[] reactionTimes;
    private float timeAtOffice;
    public float setReactionTime;

    public GameObject placeTheHolder;
    public System.Collections.Generic.List<int> placeholderMovementPath;

    public void SetAILevel(int level)
    {
        if (level < 1)
        {
            level = 1;
        }
        else if (level > 10)
        {
            level = 10;
        }

        placefaceAi.aiLevel = level;
    }

    public void ActivatePlaceface()
    {
        placefaceAi.moveTime = Random.Range(placefaceAi.minWaitTimes[placefaceAi.aiLevel], placefaceAi.maxWaitTimes[placefaceAi.aiLevel]);
        placefaceAi.cameraId = -1;
        placefaceAi.currentPathId = -1;
        placefaceAi.isActive = true;
        // Only set here, so a later SetAILevel call leaves it unchanged until the next activation.
        setReactionTime = reactionTimes[placefaceAi.aiLevel];
    }

    /// <summary>
    /// Setting currentPathId to -1 makes the next MovePlaceface land on path index 0.
    /// </summary>
    private void ResetPlaceface()
    {
        placefaceAi.cameraId = -1;
        placefaceAi.currentPathId = -1;
        ResetCameraPlacefaces();
        officePlaceface.SetActive(false);
        placefaceAi.moveTime = Random.Range(placefaceAi.minWaitTimes[placefaceAi.aiLevel], placefaceAi.maxWaitTimes[placefaceAi.aiLevel]);
        atOffice = false;
        timeAtOffice = 0;
    }

    void Update()
    {
        if (placefaceAi.isActive)
        {
            if (!atOffice)
            {
                if (placefaceAi.moveTime > 0)
                {
                    placefaceAi.moveTime -= 1f * Time.deltaTime * placefaceAi.moveSpeed;
                }
                else if (placefaceAi.moveTime <= 0)
                {
                    MovePlaceface();
                }
            }
            else
            {
                // Scaled by moveSpeed, so a reaction time of 3 passes in about 1.8 real seconds at
                // 1.7.
                timeAtOffice += 1f * Time.deltaTime * placefaceAi.moveSpeed;

                if (timeAtOffice >= setReactionTime)
                {
                    // If the cameras are open now, the night ends once and this component disables
                    // itself. If they are closed, the character goes back to the start.
                    if (FindObjectOfType<CameraController>().camerasOpen)
                    {
                        if (!FindObjectOfType<NightController>().gameOver)
                        {
                            FindObjectOfType<NightController>().PlayerGameOver("PlaceFace");
                            officePlaceface.GetComponent<Animator>().enabled = true;
                        }

                        enabled = false;
                    }
                    else
                    {
                        ResetPlaceface();
                    }
                }
            }
        }
    }

    private void MovePlaceface()
    {
        placefaceAi.currentPathId += 1;

        if (placefaceAi.currentPathId < placefaceAi.movementPath.Count)
        {
            placefaceAi.cameraId = placefaceAi.movementPath[placefaceAi.currentPathId];
            placefaceAi.moveTime = Random.Range(placefaceAi.minWaitTimes[placefaceAi.aiLevel], placefaceAi.maxWaitTimes[placefaceAi.aiLevel]);
            var controller = FindObjectOfType<CameraController>();

            // Hides every on-camera object, then re-selects the viewed camera only if it is the
            // character's new camera.
            if (controller.camerasOpen)
            {
                ResetCameraPlacefaces();

                if (controller.currentCameraId == placefaceAi.cameraId)
                {
                    controller.playCameraSound = false;
                    controller.SwitchCamera(placefaceAi.cameraId);
                }
            }
        }
        else
        {
            atOffice = true;
            placefaceAi.cameraId = -1;
            ResetCameraPlacefaces();
            officePlaceface.SetActive(true);
            // The cameras are forced down on arrival, so the player must keep them closed for the
            // whole reaction time.
            LowerCameraSystem();
        }
    }

    /// <summary>
    /// Does nothing if the cameras are already closed. Otherwise it closes them, lowers
    /// powerDrainRate by 0.05 and hides both UI objects.
    /// </summary>
    private void LowerCameraSystem()
    {
        var controller = FindObjectOfType<CameraController>();

        if (controller.camerasOpen)
        {
            controller.camerasOpen = false;
            controller.nc.powerDrainRate -= 0.05f;
            controller.monitorUi.SetActive(false);
            controller.cameraUi.SetActive(false);
        }
    }

    public void ResetCameraPlacefaces()
    {
        foreach (GameObject go in placefaceAi.characterOnCameras)
        {
            go.SetActive(false);
        }
    }
}
