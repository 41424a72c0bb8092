/*
 * Counts down a wait that slows while the player is looking, then sends a character toward an
 * office door. A shut door bounces it back and costs power, and an open door ends the night.
 * attackingPlayer switches Update from the wait to timeBeforeAttack. ResetGottaSweep restores the
 * starting camera, the timers and the indicator. powerToDrain is rolled at activation and after
 * every bounce, and it is spent at the next bounce.
 */
using UnityEngine;

public class AI_GottaSweep : MonoBehaviour
{
    public GameObject sweepOnCamera;
    public GameObject sweepIndicator;
    public Animator sweepAnimator;

    [Tooltip("The AI level of this character. 1 = Very Easy, 10 = Very Hard.")]
    [Range(1, 10)]
    public int aiLevel;
    public float[] minWaitTimes;
    public float[] maxWaitTimes;
    public float moveTime;

    private float moveSpeed;
    public bool attackingPlayer;
    public float timeBeforeAttack;
    public bool atOffice;
    public DoorController associatedDoor;
    public AudioSource soundSource;
    public AudioClip attackClip;
    public AudioClip bangSound;

    public bool movingToOffice;

    private int startingCameraId;
    public int cameraId;
    public float powerToDrain;

    public bool playerIsLooking;
    public bool isActive;

    void Start()
    {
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

    public void ActivateGottaSweep()
    {
        isActive = true;
        sweepIndicator.SetActive(true);
        sweepAnimator.SetBool("MoveToOffice", false);
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        startingCameraId = cameraId;

        // Compares moveSpeed with the exact values Start sets, so this relies on Start having run.
        // At 0, no branch matches and powerToDrain keeps its old value. Lower aggression drains
        // more: at aiLevel 8 the range is 2 to 4 at speed 1, 4 to 8 at 0.5, 1 to 2 at 1.3 and 0.5
        // to 1 at 1.7.
        if (moveSpeed == 1)
        {
            powerToDrain = Random.Range(aiLevel / 4f, aiLevel / 2f);
        }
        else if (moveSpeed == 0.5f)
        {
            powerToDrain = Random.Range(aiLevel / 2f, aiLevel);
        }
        else if (moveSpeed == 1.3f)
        {
            powerToDrain = Random.Range(aiLevel / 8f, aiLevel / 4f);
        }
        else if (moveSpeed == 1.7f)
        {
            powerToDrain = Random.Range(aiLevel / 16f, aiLevel / 8f);
        }
    }

    void Update()
    {
        if (isActive)
        {
            if (!attackingPlayer)
            {
                if (moveTime > 0)
                {
                    if (!playerIsLooking)
                    {
                        moveTime -= 1f * Time.deltaTime * moveSpeed;
                    }
                    else
                    {
                        // While watched, the wait drains at 0.3 of the normal rate. At moveSpeed
                        // 1, a wait of 9 then takes 30 seconds instead of 9.
                        moveTime -= 0.3f * Time.deltaTime * moveSpeed;
                    }
                }
                else if (moveTime <= 0)
                {
                    attackingPlayer = true;
                    cameraId = -1;
                    sweepOnCamera.SetActive(false);

                    // The move animation starts only if the cameras are open at this moment.
                    if (FindObjectOfType<CameraController>().camerasOpen)
                    {
                        sweepAnimator.SetBool("MoveToOffice", true);
                        movingToOffice = true;
                    }

                    // Hides the indicator after 7 seconds. ResetGottaSweep cancels this call by
                    // name if the character bounces first.
                    Invoke("DeactivateIndicator", 7);

                    if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
                    {
                        soundSource.PlayOneShot(attackClip);
                    }
                }
            }
            else
            {
                // Uses the inspector value for the first attack and 10 after each reset, scaled by
                // moveSpeed.
                if (timeBeforeAttack > 0)
                {
                    timeBeforeAttack -= 1f * Time.deltaTime * moveSpeed;
                }
                else if (timeBeforeAttack <= 0 && !atOffice)
                {
                    atOffice = true;

                    if (!associatedDoor.isShut)
                    {
                        if (!FindObjectOfType<NightController>().gameOver)
                        {
                            FindObjectOfType<NightController>().PlayerGameOver("Sweep");
                        }

                        enabled = false;
                    }
                    else
                    {
                        ResetGottaSweep();
                    }
                }
            }
        }
    }

    private void ResetGottaSweep()
    {
        cameraId = startingCameraId;
        attackingPlayer = false;
        movingToOffice = false;
        atOffice = false;
        CancelInvoke("DeactivateIndicator");
        sweepIndicator.SetActive(true);
        sweepAnimator.SetBool("MoveToOffice", false);
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        // Spends the amount rolled earlier, then rolls the amount for the next bounce.
        associatedDoor.cameraController.nc.powerLeft -= powerToDrain;

        if (moveSpeed == 1)
        {
            powerToDrain = Random.Range(aiLevel / 4f, aiLevel / 2f);
        }
        else if (moveSpeed == 0.5f)
        {
            powerToDrain = Random.Range(aiLevel / 2f, aiLevel);
        }
        else if (moveSpeed == 1.3f)
        {
            powerToDrain = Random.Range(aiLevel / 8f, aiLevel / 4f);
        }
        else if (moveSpeed == 1.7f)
        {
            powerToDrain = Random.Range(aiLevel / 16f, aiLevel / 8f);
        }

        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
        {
            soundSource.PlayOneShot(bangSound);
        }

        timeBeforeAttack = 10;

        // cameraId was restored above, so a player already watching the starting camera gets it
        // re-selected with the camera sound flag cleared.
        if (FindObjectOfType<CameraController>().camerasOpen && FindObjectOfType<CameraController>().currentCameraId == cameraId)
        {
            FindObjectOfType<CameraController>().playCameraSound = false;
            FindObjectOfType<CameraController>().SwitchCamera(cameraId);
        }
    }

    public void DeactivateIndicator()
    {
        sweepIndicator.SetActive(false);
    }
}
