/*
 * Drives one roaming character through its CharacterAI. After ActivatePrincipal, Update counts
 * pottAi.moveTime down, and MovePrincipal steps along movementPath, refreshing the monitor if the
 * player is watching that camera. When the path runs out, the character reaches the office and
 * AppearAtOfficeDoor slides its sprite in. Update then counts timeAtOffice up to setReactionTime.
 * At that point an open associatedDoor ends the night through NightController, while a shut door
 * sends the character back to the path start through ResetPrincipal. Sound cues play only when the
 * Setting_SoundCues pref is "On".
 */
using System.Collections;
using UnityEngine;

public class AI_Principal : MonoBehaviour
{
    public CharacterAI pottAi;

    public AudioClip[] principalAttackSounds;
    public AudioClip detentionClip;
    public bool atOffice = false;
    public GameObject officePrincipal;
    public Vector3[] officeLocations;
    public float[] reactionTimes;
    float timeAtOffice = 0.0f;
    public float setReactionTime;
    public DoorController associatedDoor;

    /// <summary>
    /// Clamps the level to 1..10 before storing it, so 0 becomes 1 and 12 becomes 10. aiLevel
    /// indexes minWaitTimes, maxWaitTimes and reactionTimes, so each needs at least 11 entries for
    /// level 10.
    /// </summary>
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

        pottAi.aiLevel = level;
    }

    /// <summary>
    /// A cameraId and currentPathId of -1 mean off-camera and before the first step; the first
    /// increment in MovePrincipal lands on movementPath[0]. setReactionTime is fixed here, so a
    /// later SetAILevel does not change it until the next activation.
    /// </summary>
    public void ActivatePrincipal()
    {
        pottAi.moveTime = Random.Range(pottAi.minWaitTimes[pottAi.aiLevel], pottAi.maxWaitTimes[pottAi.aiLevel]);
        pottAi.cameraId = -1;
        pottAi.currentPathId = -1;
        pottAi.isActive = true;
        setReactionTime = reactionTimes[pottAi.aiLevel];
    }

    /// <summary>
    /// Puts the character back at the start of the path after a blocked attempt. isActive stays
    /// true, so the next countdown begins on the following frame.
    /// </summary>
    void ResetPrincipal()
    {
        pottAi.cameraId = -1;
        pottAi.currentPathId = -1;
        ResetCameraPrincipals();
        officePrincipal.SetActive(false);
        pottAi.moveTime = Random.Range(pottAi.minWaitTimes[pottAi.aiLevel], pottAi.maxWaitTimes[pottAi.aiLevel]);
        atOffice = false;
        timeAtOffice = 0.0f;
        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
        {
            pottAi.soundSource.PlayOneShot(principalAttackSounds[0]);
            pottAi.soundSource.PlayOneShot(principalAttackSounds[1]);
        }
    }

    private void Update()
    {
        if (pottAi.isActive)
        {
            if (!atOffice)
            {
                if (pottAi.moveTime > 0)
                {
                    // The countdown is scaled by the aggression speed: with moveSpeed 0.5, a wait
                    // of 10 takes about 20 real seconds.
                    pottAi.moveTime -= 1 * Time.deltaTime * pottAi.moveSpeed;
                }
                else if (pottAi.moveTime <= 0.0f)
                {
                    MovePrincipal();
                }
            }
            else
            {
                timeAtOffice += 1 * Time.deltaTime * pottAi.moveSpeed;
                // For example, a reaction time of 5 at moveSpeed 1.3 is reached after about 3.85
                // real seconds.
                if (timeAtOffice >= setReactionTime)
                {
                    if (associatedDoor.isShut == false)
                    {
                        // The gameOver check keeps a second PlayerGameOver call from firing if the
                        // night already ended. The component disables itself either way, so Update
                        // stops running.
                        if (FindObjectOfType<NightController>().gameOver == false)
                        {
                            FindObjectOfType<NightController>().PlayerGameOver("Principal");
                            officePrincipal.SetActive(false);
                        }
                        this.enabled = false;
                    }
                    else
                    {
                        ResetPrincipal();
                    }
                }
            }
        }
    }

    void MovePrincipal()
    {
        pottAi.currentPathId += 1;
        // Running past the last path index means the character has reached the office.
        if (pottAi.currentPathId < pottAi.movementPath.Count)
        {
            pottAi.cameraId = pottAi.movementPath[pottAi.currentPathId];
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                pottAi.soundSource.PlayOneShot(pottAi.movementSounds[Random.Range(0, pottAi.movementSounds.Length)]);
            }
            pottAi.moveTime = Random.Range(pottAi.minWaitTimes[pottAi.aiLevel], pottAi.maxWaitTimes[pottAi.aiLevel]);

            CameraController cc = FindObjectOfType<CameraController>();
            // With the monitor up, every camera sprite is hidden first. If the player is watching
            // the new camera, SwitchCamera redraws it without its click sound, and
            // CheckIfCharactersOnCamera shows the sprite for the new step.
            if (cc.camerasOpen == true)
            {
                ResetCameraPrincipals();
                if (cc.currentCameraId == pottAi.cameraId)
                {
                    cc.playCameraSound = false;
                    cc.SwitchCamera(pottAi.cameraId);
                }
            }
        }
        else
        {
            atOffice = true;
            pottAi.cameraId = -1;
            ResetCameraPrincipals();
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                pottAi.soundSource.PlayOneShot(detentionClip);
            }
            StartCoroutine(AppearAtOfficeDoor(false));
        }
    }

    public void ResetCameraPrincipals()
    {
        foreach (GameObject go in pottAi.characterOnCameras)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the office sprite along x from officeLocations[0] toward officeLocations[1] at 10
    /// units per second times moveSpeed, then snaps it exactly onto [1] to remove overshoot.
    /// MovePrincipal passes false, so [1] is expected to lie left of [0]; otherwise the loop ends
    /// at once and the sprite simply snaps.
    /// </summary>
    IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officePrincipal.SetActive(true);
        officePrincipal.transform.position = officeLocations[0];
        if (slideRight)
        {
            while (officePrincipal.transform.position.x < officeLocations[1].x)
            {
                officePrincipal.transform.position += new Vector3(10f, 0.0f, 0.0f) * Time.deltaTime * pottAi.moveSpeed;
                yield return null;
            }
        }
        else
        {
            while (officePrincipal.transform.position.x > officeLocations[1].x)
            {
                officePrincipal.transform.position -= new Vector3(10f, 0.0f, 0.0f) * Time.deltaTime * pottAi.moveSpeed;
                yield return null;
            }
        }
        officePrincipal.transform.position = officeLocations[1];
        StopCoroutine(AppearAtOfficeDoor(false));
    }
}
