/*
 * Runs one character through a countdown of camera phases and then an approach to an office door.
 * A shut door sends it back, and an open door ends the night. ActivateFirstPrize arms it at phase
 * 3. Update drains moveTime and steps the phase down, and phase 0 switches it to the attack
 * branch. That branch runs timeBeforeApperance and then timeBeforeAttack, and starts
 * AppearAtOfficeDoor. Every countdown is scaled by moveSpeed, which Start sets once from the
 * aggression setting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AI_FirstPrize : MonoBehaviour
{
    public Image fpOnCamera;
    public Sprite[] fpSprites;
    public int currentPhase;
    /// <summary>
    /// Indexed directly by aiLevel, which SetAILevel keeps within 1 to 10, so each per-level array
    /// needs an entry at index 10.
    /// </summary>
    public float[] minWaitTimes;
    public float[] maxWaitTimes;
    public float moveTime;

    private float moveSpeed;
    public Vector3[] officeLocations;
    public float timeBeforeApperance;
    public float timeBeforeAttack;
    private int startingCameraId;
    public int cameraId;
    public AudioSource soundSource;
    public AudioClip[] phaseSounds;
    public AudioClip[] attackSounds;
    public SpriteRenderer officeFpRender;

    [Tooltip("The AI level of this character. 1 = Very Easy, 10 = Very Hard.")]
    [Range(1, 10)]
    public int aiLevel;

    public bool isActive;
    public DoorController associatedDoor;

    public bool attackingPlayer;
    public bool atOffice;

    void Start()
    {
        // Missing or unknown settings fall through to 1. Later code compares moveSpeed with these
        // exact literals to pick sounds, so a new speed here needs a matching branch there too.
        if (PlayerPrefs.GetString("Setting_AggressionLevel") == "LOW")
        {
            moveSpeed = 0.5f;
        }
        else if (PlayerPrefs.GetString("Setting_AggressionLevel") == "MODERATE")
        {
            moveSpeed = 1f;
        }
        else if (PlayerPrefs.GetString("Setting_AggressionLevel") == "HIGH")
        {
            moveSpeed = 1.3f;
        }
        else if (PlayerPrefs.GetString("Setting_AggressionLevel") == "EXTREME")
        {
            moveSpeed = 1.7f;
        }
        else
        {
            moveSpeed = 1f;
        }
    }

    /// <summary>
    /// Clamps input so it stays a valid index: 0 becomes 1 and 15 becomes 10.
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

        aiLevel = level;
    }

    public void ActivateFirstPrize()
    {
        isActive = true;
        // Draws from the current aiLevel's range, so a later SetAILevel call only affects later
        // draws.
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        startingCameraId = cameraId;
        currentPhase = 3;
        fpOnCamera.sprite = fpSprites[currentPhase];
    }

    void Update()
    {
        if (isActive)
        {
            if (!attackingPlayer)
            {
                if (moveTime > 0)
                {
                    // A wait of 10 lasts about 7.7 real seconds at moveSpeed 1.3, or 20 seconds at
                    // 0.5.
                    moveTime -= 1f * Time.deltaTime * moveSpeed;
                }
                else if (moveTime <= 0)
                {
                    // Starting from 3, the first two expiries show phases 2 and 1, and the third
                    // reaches 0 and starts the attack.
                    currentPhase -= 1;

                    if (currentPhase > 0)
                    {
                        fpOnCamera.sprite = fpSprites[currentPhase];

                        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
                        {
                            soundSource.PlayOneShot(phaseSounds[currentPhase]);
                        }

                        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
                    }
                    else
                    {
                        attackingPlayer = true;
                        fpOnCamera.sprite = fpSprites[0];

                        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
                        {
                            soundSource.PlayOneShot(phaseSounds[0]);
                        }
                    }
                }
            }
            else
            {
                if (timeBeforeApperance > 0)
                {
                    timeBeforeApperance -= 1f * Time.deltaTime * moveSpeed;
                }
                else if (timeBeforeApperance <= 0 && !atOffice)
                {
                    atOffice = true;

                    if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
                    {
                        soundSource.PlayOneShot(attackSounds[0]);

                        // Picks a clip by comparing moveSpeed with the values Start assigns: 1
                        // plays index 3, 0.5 plays 6, 1.3 plays 5 and 1.7 plays 4.
                        if (moveSpeed == 1)
                        {
                            soundSource.PlayOneShot(attackSounds[3]);
                        }
                        else if (moveSpeed == 0.5f)
                        {
                            soundSource.PlayOneShot(attackSounds[6]);
                        }
                        else if (moveSpeed == 1.3f)
                        {
                            soundSource.PlayOneShot(attackSounds[5]);
                        }
                        else if (moveSpeed == 1.7f)
                        {
                            soundSource.PlayOneShot(attackSounds[4]);
                        }
                    }

                    // Re-selects the viewed camera if it is this character's camera, clearing
                    // playCameraSound first. This must run before cameraId is set to -1 below.
                    if (associatedDoor.cameraController.camerasOpen && associatedDoor.cameraController.currentCameraId == cameraId)
                    {
                        associatedDoor.cameraController.playCameraSound = false;
                        associatedDoor.cameraController.SwitchCamera(cameraId);
                    }

                    cameraId = -1;
                    fpOnCamera.gameObject.SetActive(false);
                    StartCoroutine(AppearAtOfficeDoor(true));
                }

                // Runs in the same frame that atOffice is set, so timeBeforeAttack starts draining
                // on arrival.
                if (atOffice)
                {
                    timeBeforeAttack -= 1f * Time.deltaTime * moveSpeed;

                    if (timeBeforeAttack <= 0)
                    {
                        // With the door open, the night ends once (guarded by gameOver) and this
                        // component disables itself. With the door shut, the character resets.
                        if (!associatedDoor.isShut)
                        {
                            if (!associatedDoor.cameraController.nc.gameOver)
                            {
                                associatedDoor.cameraController.nc.PlayerGameOver("FirstPrize");
                                officeFpRender.gameObject.SetActive(false);
                            }

                            enabled = false;
                        }
                        else
                        {
                            ResetFirstPrize();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores the state that activation sets up, but uses a fixed 7.5 for both attack timers
    /// instead of their inspector values. cameraId is restored before the camera check, so a player
    /// watching the starting camera gets that camera re-selected.
    /// </summary>
    private void ResetFirstPrize()
    {
        attackingPlayer = false;
        atOffice = false;
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        cameraId = startingCameraId;
        currentPhase = 3;
        fpOnCamera.sprite = fpSprites[currentPhase];
        timeBeforeApperance = 7.5f;
        timeBeforeAttack = 7.5f;

        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
        {
            soundSource.PlayOneShot(attackSounds[1]);
            soundSource.PlayOneShot(attackSounds[2]);
        }

        if (associatedDoor.cameraController.camerasOpen && associatedDoor.cameraController.currentCameraId == cameraId)
        {
            associatedDoor.cameraController.playCameraSound = false;
            associatedDoor.cameraController.SwitchCamera(cameraId);
        }

        officeFpRender.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves the office sprite along x by 2.5 units per second times moveSpeed, then snaps it to
    /// officeLocations[1]. For example, a 5-unit gap takes 2 seconds at speed 1. If the start is
    /// already past the target, the loop is skipped.
    /// </summary>
    private IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officeFpRender.gameObject.SetActive(true);
        officeFpRender.sprite = fpSprites[3];
        officeFpRender.transform.position = officeLocations[0];

        if (slideRight)
        {
            while (officeFpRender.transform.position.x < officeLocations[1].x)
            {
                officeFpRender.transform.position += new Vector3(2.5f, 0, 0) * Time.deltaTime * moveSpeed;
                yield return null;
            }
        }
        else
        {
            while (officeFpRender.transform.position.x > officeLocations[1].x)
            {
                officeFpRender.transform.position -= new Vector3(2.5f, 0, 0) * Time.deltaTime * moveSpeed;
                yield return null;
            }
        }

        officeFpRender.transform.position = officeLocations[1];
        officeFpRender.sprite = fpSprites[0];
        StopCoroutine(AppearAtOfficeDoor(false));
    }
}
