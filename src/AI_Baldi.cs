using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Drives Baldi along the shared CharacterAI camera path. At the end of the path he waits at the
/// office door, and the night ends if the associated door is open once the reaction time has
/// passed.
/// </summary>
public class AI_Baldi : MonoBehaviour
{
    //AI movement properties
    public CharacterAI baldiAi;
    public AudioClip[] baldiAttackSounds;
    public bool atOffice;
    public GameObject officeBaldi;
    //ADDITIONAL BALDI FIELDS
    public bool attacksFromVent; // Does Baldi teleport or slide from vent when attacking?
    public Vector3[] officeLocations; //Default-Left-Right
    public float[] reactionTimes; //Different times for every AI level to allow the player to close the door or not.
    private float timeAtOffice; //How long has Baldi been at the office door?
    public float setReactionTime; //The time completed declared based of the AI level.
    public DoorController associatedDoor;

    /// <summary>
    /// The clamp keeps aiLevel in 1..10. Because minWaitTimes, maxWaitTimes and reactionTimes are
    /// indexed by level, each needs at least 11 entries, and index 0 is never read.
    /// </summary>
    public void SetAILevel (int level)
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
        baldiAi.aiLevel = level;
    }

    public void ActivateBaldi ()
    {
        //Call to activate Baldi.
        baldiAi.moveTime = Random.Range(baldiAi.minWaitTimes[baldiAi.aiLevel], baldiAi.maxWaitTimes[baldiAi.aiLevel]);
        baldiAi.cameraId = -1;
        // Starting at -1 lets the first MoveBaldi increment to path index 0.
        baldiAi.currentPathId = -1;
        baldiAi.isActive = true;
        // The reaction time is fixed here, so a level change after activation only affects wait
        // times.
        setReactionTime = reactionTimes[baldiAi.aiLevel];
    }

    private void ResetBaldi ()
    {
        baldiAi.cameraId = -1;
        baldiAi.currentPathId = -1;
        ResetCameraBaldis();
        // In vent mode Baldi slides across the door and then hides. Otherwise he simply
        // disappears.
        if (!attacksFromVent)
        {
            officeBaldi.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                baldiAi.soundSource.PlayOneShot(baldiAttackSounds[1]);
            }
            StartCoroutine(AppearAtOfficeDoor(true));
        }
        baldiAi.moveTime = Random.Range(baldiAi.minWaitTimes[baldiAi.aiLevel], baldiAi.maxWaitTimes[baldiAi.aiLevel]);
        atOffice = false;
        timeAtOffice = 0;
        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
        {
            baldiAi.soundSource.PlayOneShot(baldiAttackSounds[0]);
        }
    }

    private void Update()
    {
        if (baldiAi.isActive)
        {
            if (!atOffice)
            {
                if (baldiAi.moveTime > 0f)
                {
                    // Scaling by moveSpeed shortens real time. For example, with a wait of 6 and
                    // moveSpeed 2, the move happens after 3 seconds.
                    baldiAi.moveTime -= 1f * Time.deltaTime * baldiAi.moveSpeed;
                }
                else if (baldiAi.moveTime <= 0f)
                {
                    MoveBaldi();
                }
            }
            else
            {
                // Also scaled by moveSpeed. For example, a reaction time of 4 at moveSpeed 2
                // leaves the player 2 real seconds to shut the door.
                timeAtOffice += 1f * Time.deltaTime * baldiAi.moveSpeed;
                if (timeAtOffice >= setReactionTime)
                {
                    if (!associatedDoor.isShut)
                    {
                        //End game on Baldi.
                        if (!FindObjectOfType<NightController>().gameOver)
                        {
                            FindObjectOfType<NightController>().PlayerGameOver("Baldi");
                            officeBaldi.SetActive(false);
                        }
                        // Disabling the component stops Update, so Baldi stays frozen after the
                        // loss.
                        enabled = false;
                    }
                    else
                    {
                        ResetBaldi();
                    }
                }
            }
        }
    }

    private void MoveBaldi ()
    {
        // When the index passes the last path entry, Baldi counts as arrived at the door.
        baldiAi.currentPathId++;
        if (baldiAi.currentPathId < baldiAi.movementPath.Count)
        {
            //Move to next part of path
            baldiAi.cameraId = baldiAi.movementPath[baldiAi.currentPathId];
            //Randomly play one of the noises Baldi can make while walking
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                baldiAi.soundSource.PlayOneShot(baldiAi.movementSounds[Random.Range(0, baldiAi.movementSounds.Length)]);
            }
            //Create new wait time (for walking to next section of path)
            baldiAi.moveTime = Random.Range(baldiAi.minWaitTimes[baldiAi.aiLevel], baldiAi.maxWaitTimes[baldiAi.aiLevel]);

            //If Baldi is on the camera being monitored - update camera visually
            CameraController cameraController = FindObjectOfType<CameraController>();
            //Check if cameras are open
            if (cameraController.camerasOpen)
            {
                //Turn off Baldis on cameras
                ResetCameraBaldis();
                //If Baldi is on the camera being watched
                if (cameraController.currentCameraId == baldiAi.cameraId)
                {
                    //Don't play camera static sound
                    cameraController.playCameraSound = false;
                    //Switch camera (this causes there to be less odd visual glitches if Baldi randomly moves onto the current office camera)
                    cameraController.SwitchCamera(baldiAi.cameraId);
                }
            }
        }
        else
        {
            //Reached end of path - aka office door.
            atOffice = true;
            // A cameraId of -1 means Baldi is on no camera.
            baldiAi.cameraId = -1;
            ResetCameraBaldis();
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                baldiAi.soundSource.PlayOneShot(baldiAttackSounds[1]);
            }
            //Make Baldi visible on office door
            StartCoroutine(AppearAtOfficeDoor(false));
        }
    }

    public void ResetCameraBaldis ()
    {
        //Hide Baldi on all cameras.
        foreach (GameObject baldi in baldiAi.characterOnCameras)
        {
            baldi.SetActive(false);
        }
    }

    /// <summary>
    /// Starts at officeLocations[0] and moves on x until it reaches officeLocations[1]. sliding
    /// right requires location 0 to sit left of location 1, and sliding left requires the reverse,
    /// or the loop exits at once.
    /// </summary>
    private IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officeBaldi.SetActive(true);
        officeBaldi.transform.position = officeLocations[0];
        if (slideRight)
        {
            while (officeBaldi.transform.position.x < officeLocations[1].x)
            {
                // 15 units per second times moveSpeed. Movement is frame-rate independent through
                // deltaTime.
                officeBaldi.transform.position += new Vector3(15f, 0f, 0f) * Time.deltaTime * baldiAi.moveSpeed;
                yield return null;
            }
        }
        else
        {
            while (officeBaldi.transform.position.x > officeLocations[1].x)
            {
                officeBaldi.transform.position -= new Vector3(15f, 0f, 0f) * Time.deltaTime * baldiAi.moveSpeed;
                yield return null;
            }
        }

        if (attacksFromVent)
        {
            officeBaldi.SetActive(false);
        }

        // The last frame can overshoot, so the position is snapped exactly onto the target.
        officeBaldi.transform.position = officeLocations[1];

        StopCoroutine(AppearAtOfficeDoor(false));
    }
}
