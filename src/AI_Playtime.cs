/*
 * Walks a character along its CharacterAI path with movement cues, then slides it into the office
 * doorway. When its reaction time is up, a shut door sends it back to the path start with two
 * attack sounds, and an open door ends the night. Timing follows ptAi.moveSpeed, and
 * setReactionTime is fixed at activation.
 */
using System.Collections;
using UnityEngine;

public class AI_Playtime : MonoBehaviour
{
    public CharacterAI ptAi;
    public AudioClip[] playtimeAttackSounds;

    public bool atOffice;
    public GameObject officePlaytime;
    public Vector3[] officeLocations;
    public float[] reactionTimes;
    private float timeAtOffice;
    public float setReactionTime;

    public DoorController associatedDoor;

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

        ptAi.aiLevel = level;
    }

    public void ActivatePlaytime()
    {
        // Setting currentPathId to -1 makes the first move land on path index 0.
        ptAi.moveTime = Random.Range(ptAi.minWaitTimes[ptAi.aiLevel], ptAi.maxWaitTimes[ptAi.aiLevel]);
        ptAi.cameraId = -1;
        ptAi.currentPathId = -1;
        ptAi.isActive = true;
        setReactionTime = reactionTimes[ptAi.aiLevel];
    }

    private void ResetPlaytime()
    {
        ptAi.cameraId = -1;
        ptAi.currentPathId = -1;
        ResetCameraPlaytimes();
        officePlaytime.SetActive(false);
        ptAi.moveTime = Random.Range(ptAi.minWaitTimes[ptAi.aiLevel], ptAi.maxWaitTimes[ptAi.aiLevel]);
        atOffice = false;
        timeAtOffice = 0;

        // Both clips are started together when the character is turned away.
        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
        {
            ptAi.soundSource.PlayOneShot(playtimeAttackSounds[0]);
            ptAi.soundSource.PlayOneShot(playtimeAttackSounds[1]);
        }
    }

    void Update()
    {
        if (ptAi.isActive)
        {
            if (!atOffice)
            {
                if (ptAi.moveTime > 0)
                {
                    ptAi.moveTime -= 1f * Time.deltaTime * ptAi.moveSpeed;
                }
                else if (ptAi.moveTime <= 0)
                {
                    MovePlaytime();
                }
            }
            else
            {
                // Counted from arrival, including the slide-in, and scaled by moveSpeed. A
                // reaction time of 4 takes 8 real seconds at 0.5.
                timeAtOffice += 1f * Time.deltaTime * ptAi.moveSpeed;

                if (timeAtOffice >= setReactionTime)
                {
                    // The door is checked only once the time is up, so it can be opened or shut
                    // freely before that.
                    if (!associatedDoor.isShut)
                    {
                        if (!FindObjectOfType<NightController>().gameOver)
                        {
                            FindObjectOfType<NightController>().PlayerGameOver("Playtime");
                            officePlaytime.SetActive(false);
                        }

                        enabled = false;
                    }
                    else
                    {
                        ResetPlaytime();
                    }
                }
            }
        }
    }

    private void MovePlaytime()
    {
        ptAi.currentPathId += 1;

        if (ptAi.currentPathId < ptAi.movementPath.Count)
        {
            ptAi.cameraId = ptAi.movementPath[ptAi.currentPathId];

            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                ptAi.soundSource.PlayOneShot(ptAi.movementSounds[Random.Range(0, ptAi.movementSounds.Length)]);
            }

            ptAi.moveTime = Random.Range(ptAi.minWaitTimes[ptAi.aiLevel], ptAi.maxWaitTimes[ptAi.aiLevel]);
            var controller = FindObjectOfType<CameraController>();

            // With the cameras open, all on-camera objects are hidden. The viewed camera is
            // re-selected if the character moved onto it, and playtimeMusic is stopped otherwise.
            if (controller.camerasOpen)
            {
                ResetCameraPlaytimes();

                if (controller.currentCameraId == ptAi.cameraId)
                {
                    controller.playCameraSound = false;
                    controller.SwitchCamera(ptAi.cameraId);
                }
                else
                {
                    controller.playtimeMusic.Stop();
                }
            }
        }
        else
        {
            atOffice = true;
            ptAi.cameraId = -1;
            ResetCameraPlaytimes();

            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                // Uses movementSounds[1] directly, so that array needs at least two clips.
                ptAi.soundSource.PlayOneShot(ptAi.movementSounds[1]);
            }

            // Passing false selects the leftward slide from officeLocations[0] to
            // officeLocations[1].
            StartCoroutine(AppearAtOfficeDoor(false));
        }
    }

    public void ResetCameraPlaytimes()
    {
        foreach (GameObject go in ptAi.characterOnCameras)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the office object along x by 10 units per second times moveSpeed and snaps it to
    /// officeLocations[1]. A 5-unit gap takes half a second at speed 1. If the start is already
    /// past the target, the loop is skipped.
    /// </summary>
    private IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officePlaytime.SetActive(true);
        officePlaytime.transform.position = officeLocations[0];

        if (slideRight)
        {
            while (officePlaytime.transform.position.x < officeLocations[1].x)
            {
                officePlaytime.transform.position += new Vector3(10, 0, 0) * Time.deltaTime * ptAi.moveSpeed;
                yield return null;
            }
        }
        else
        {
            while (officePlaytime.transform.position.x > officeLocations[1].x)
            {
                officePlaytime.transform.position -= new Vector3(10, 0, 0) * Time.deltaTime * ptAi.moveSpeed;
                yield return null;
            }
        }

        officePlaytime.transform.position = officeLocations[1];
        StopCoroutine(AppearAtOfficeDoor(false));
    }
}
