/*
 * Moves a character along its shared CharacterAI path, one camera per wait, and pushes it back a
 * step when the player looks at it long enough. At the end of the path it appears in the office,
 * runs the clock animation, fades out and disables this component. ActivateNULL sets currentPathId
 * to -1, so the first move lands on path index 0.
 */
using System.Collections;
using UnityEngine;

public class AI_Null : MonoBehaviour
{
    public CharacterAI nullAi;
    public AudioClip nullAppearSound;

    public bool atOffice;
    public bool stealClock;
    public GameObject officeNull;
    public GameObject officeClock;
    public bool beingLookedAt;
    public float[] lookLength;
    public float timeLookedAt;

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

        nullAi.aiLevel = level;
    }

    public void ActivateNULL()
    {
        nullAi.moveTime = Random.Range(nullAi.minWaitTimes[nullAi.aiLevel], nullAi.maxWaitTimes[nullAi.aiLevel]);
        nullAi.cameraId = -1;
        nullAi.currentPathId = -1;
        nullAi.isActive = true;
    }

    void Update()
    {
        if (nullAi.isActive)
        {
            if (!atOffice)
            {
                if (nullAi.moveTime > 0)
                {
                    nullAi.moveTime -= 1f * Time.deltaTime * nullAi.moveSpeed;
                }
                else if (nullAi.moveTime <= 0)
                {
                    MoveNULL();
                }

                // Look time counts in real seconds against lookLength divided by moveSpeed, so
                // lookLength 4 at moveSpeed 0.5 needs 8 seconds. Looking away resets it to zero.
                if (beingLookedAt)
                {
                    timeLookedAt += 1f * Time.deltaTime;

                    if (timeLookedAt >= lookLength[nullAi.aiLevel] / nullAi.moveSpeed)
                    {
                        beingLookedAt = false;
                        SetNULLBack();
                    }
                }
                else
                {
                    timeLookedAt = 0;
                }
            }
            else
            {
                if (!stealClock)
                {
                    stealClock = true;
                    StartCoroutine(AppearInOffice());
                }
            }
        }
    }

    private void MoveNULL()
    {
        nullAi.currentPathId += 1;

        if (nullAi.currentPathId < nullAi.movementPath.Count)
        {
            nullAi.cameraId = nullAi.movementPath[nullAi.currentPathId];

            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                nullAi.soundSource.PlayOneShot(nullAi.movementSounds[Random.Range(0, nullAi.movementSounds.Length)]);
            }

            nullAi.moveTime = Random.Range(nullAi.minWaitTimes[nullAi.aiLevel], nullAi.maxWaitTimes[nullAi.aiLevel]);
            var controller = FindObjectOfType<CameraController>();

            // Hides every on-camera object first, then re-selects the viewed camera only if it is
            // the character's new camera.
            if (controller.camerasOpen)
            {
                ResetCameraNulls();

                if (controller.currentCameraId == nullAi.cameraId)
                {
                    controller.playCameraSound = false;
                    controller.SwitchCamera(nullAi.cameraId);
                }
            }
        }
        else
        {
            atOffice = true;
            nullAi.cameraId = -1;
            ResetCameraNulls();

            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                nullAi.soundSource.PlayOneShot(nullAppearSound);
            }

            // stealClock is set before the coroutine starts, so the !stealClock branch in Update
            // does not start a second one.
            stealClock = true;
            StartCoroutine(AppearInOffice());
        }

        // Clears the look flag so the look timer starts over after each move.
        beingLookedAt = false;
    }

    public void ResetCameraNulls()
    {
        foreach (GameObject go in nullAi.characterOnCameras)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the office object and the clock animation for 5 seconds. It then fades alpha from 1 to
    /// 0 at 0.2 per second, about 5 more seconds, before hiding both objects and disabling this
    /// component.
    /// </summary>
    private IEnumerator AppearInOffice()
    {
        float transparency = 1f;
        officeNull.SetActive(true);
        officeClock.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(5f);

        while (transparency > 0)
        {
            transparency -= 0.2f * Time.deltaTime;

            officeNull.GetComponent<SpriteRenderer>().color = new Color(0.87f, 0.87f, 0.87f, transparency);
            yield return null;
        }

        officeNull.GetComponent<SpriteRenderer>().color = new Color(0.87f, 0.87f, 0.87f, 0);
        officeClock.SetActive(false);
        officeNull.SetActive(false);
        enabled = false;
    }

    private void SetNULLBack()
    {
        // Steps back one path entry. Stepping back from the first entry leaves the character off
        // every camera with cameraId -1. The wait timer keeps its current value.
        nullAi.currentPathId -= 1;

        if (nullAi.currentPathId < 0)
        {
            nullAi.currentPathId = -1;
            nullAi.cameraId = -1;
        }
        else
        {
            nullAi.cameraId = nullAi.movementPath[nullAi.currentPathId];
        }

        beingLookedAt = false;
        ResetCameraNulls();
    }
}
