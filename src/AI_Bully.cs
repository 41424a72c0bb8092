using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Same flow as Baldi: walks the camera path, waits at the door, and ends the night if the
/// associated door is still open when the reaction time runs out.
/// </summary>
public class AI_Bully : MonoBehaviour
{
    //AI movement properties
    public CharacterAI bullyAi;
    public AudioClip[] bullyAttackSounds;
    public bool atOffice;
    public GameObject officeBully;
    //ADDITIONAL BULLY FIELDS
    public Vector3[] officeLocations; //Default-Left-Right
    public float[] reactionTimes; //Different times for every AI level to allow the player to close the door or not.
    private float timeAtOffice; //How long has Bully been at the office door?
    public float setReactionTime; //The time completed declared based of the AI level.
    public DoorController associatedDoor;

    /// <summary>
    /// The clamp keeps aiLevel in 1..10. The wait and reaction arrays are indexed by level and need
    /// at least 11 entries.
    /// </summary>
    public void SetAILevel(int level)
    {
        //Function to set the AI level - allows it to be set from outside the script.
        if (level < 1)
        {
            //If the player tries to set the AI level to a value lower than 1, default to 1.
            level = 1;
        }
        else if (level > 10)
        {
            //If the player tries to set the AI level to a value higher than 10, default to 10.
            level = 10;
        }
        //Set AI level.
        bullyAi.aiLevel = level;
    }

    public void ActivateBully()
    {
        //Call to activate Bully.
        bullyAi.moveTime = Random.Range(bullyAi.minWaitTimes[bullyAi.aiLevel], bullyAi.maxWaitTimes[bullyAi.aiLevel]);
        bullyAi.cameraId = -1;
        // Starting at -1 lets the first MoveBully increment to path index 0.
        bullyAi.currentPathId = -1;
        bullyAi.isActive = true;
        setReactionTime = reactionTimes[bullyAi.aiLevel];
    }

    private void ResetBully()
    {
        bullyAi.cameraId = -1;
        bullyAi.currentPathId = -1;
        ResetCameraBullys();
        // A shut door sends Bully back to the path start with a fresh wait.
        officeBully.SetActive(false);
        bullyAi.moveTime = Random.Range(bullyAi.minWaitTimes[bullyAi.aiLevel], bullyAi.maxWaitTimes[bullyAi.aiLevel]);
        atOffice = false;
        timeAtOffice = 0;
        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
        {
            bullyAi.soundSource.PlayOneShot(bullyAttackSounds[0]);
        }
    }

    private void Update()
    {
        if (bullyAi.isActive)
        {
            if (!atOffice)
            {
                if (bullyAi.moveTime > 0f)
                {
                    bullyAi.moveTime -= 1f * Time.deltaTime * bullyAi.moveSpeed;
                }
                else if (bullyAi.moveTime <= 0f)
                {
                    MoveBully();
                }
            }
            else
            {
                // Scaled by moveSpeed, so higher speeds give the player less real time at the
                // door.
                timeAtOffice += 1f * Time.deltaTime * bullyAi.moveSpeed;
                if (timeAtOffice >= setReactionTime)
                {
                    if (!associatedDoor.isShut)
                    {
                        //End game on Bully.
                        if (!FindObjectOfType<NightController>().gameOver)
                        {
                            FindObjectOfType<NightController>().PlayerGameOver("Bully");
                            officeBully.SetActive(false);
                        }
                        // Stops Update so Bully no longer moves after the loss.
                        enabled = false;
                    }
                    else
                    {
                        ResetBully();
                    }
                }
            }
        }
    }

    private void MoveBully()
    {
        bullyAi.currentPathId++;
        // Passing the last path index means Bully has arrived at the door.
        if (bullyAi.currentPathId < bullyAi.movementPath.Count)
        {
            //Move to next part of path
            bullyAi.cameraId = bullyAi.movementPath[bullyAi.currentPathId];
            //Randomly play one of the noises Bully can make while walking
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                bullyAi.soundSource.PlayOneShot(bullyAi.movementSounds[Random.Range(0, bullyAi.movementSounds.Length)]);
            }
            //Create new wait time (for walking to next section of path)
            bullyAi.moveTime = Random.Range(bullyAi.minWaitTimes[bullyAi.aiLevel], bullyAi.maxWaitTimes[bullyAi.aiLevel]);

            //If Bully is on the camera being monitored - update camera visually
            CameraController cameraController = FindObjectOfType<CameraController>();
            //Check if cameras are open
            if (cameraController.camerasOpen)
            {
                //Turn off Bullys on cameras
                ResetCameraBullys();
                //If Bully is on the camera being watched
                if (cameraController.currentCameraId == bullyAi.cameraId)
                {
                    //Don't play camera static sound
                    cameraController.playCameraSound = false;
                    //Switch camera (this causes there to be less odd visual glitches if Bully randomly moves onto the current office camera)
                    cameraController.SwitchCamera(bullyAi.cameraId);
                }
            }
        }
        else
        {
            //Reached end of path - aka office door.
            atOffice = true;
            // A cameraId of -1 means Bully is on no camera.
            bullyAi.cameraId = -1;
            ResetCameraBullys();
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                bullyAi.soundSource.PlayOneShot(bullyAttackSounds[1]);
            }
            //Make Bully visible on office door
            StartCoroutine(AppearAtOfficeDoor(true));
        }
    }

    public void ResetCameraBullys()
    {
        //Hide Bullys on all cameras.
        foreach (GameObject Bully in bullyAi.characterOnCameras)
        {
            Bully.SetActive(false);
        }
    }

    /// <summary>
    /// With slideRight, location 0 must lie left of location 1, or the loop ends immediately and
    /// the position just snaps.
    /// </summary>
    private IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officeBully.SetActive(true);
        officeBully.transform.position = officeLocations[0];
        if (slideRight)
        {
            while (officeBully.transform.position.x < officeLocations[1].x)
            {
                // 10 units per second times moveSpeed.
                officeBully.transform.position += new Vector3(10f, 0f, 0f) * Time.deltaTime * bullyAi.moveSpeed;
                yield return null;
            }
        }
        else
        {
            while (officeBully.transform.position.x > officeLocations[1].x)
            {
                officeBully.transform.position -= new Vector3(10f, 0f, 0f) * Time.deltaTime * bullyAi.moveSpeed;
                yield return null;
            }
        }

        // Snaps onto the target, since the last frame can overshoot.
        officeBully.transform.position = officeLocations[1];

        StopCoroutine(AppearAtOfficeDoor(false));
    }
}
