/*
 * Waits out a random delay, then appears in the office once the camera system is closed. It ends
 * the night unless the player opens the cameras before its attack timer runs out. Update moves
 * through readyToAttack, then inOffice, then the attack timer. ResetGoldenBaldi clears both flags
 * and redraws both timers.
 */
using UnityEngine;

public class AI_GoldenBaldi : MonoBehaviour
{
    public float[] minWaitTimes;
    public float[] maxWaitTimes;
    public float moveTime;

    private float moveSpeed;
    public float[] attackTimes;
    public float timeBeforeAttack;
    public bool readyToAttack;

    public GameObject officeGb;
    public NightController nightController;

    [Tooltip("The AI level of this character. 1 = Very Easy, 10 = Very Hard.")]
    [Range(1, 10)]
    public int aiLevel;
    public Sprite[] gbSprites;

    public bool inOffice;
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

    public void ActivateGoldenBaldi()
    {
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        timeBeforeAttack = attackTimes[aiLevel];
        isActive = true;
    }

    void Update()
    {
        if (isActive)
        {
            if (!inOffice)
            {
                if (!readyToAttack)
                {
                    if (moveTime > 0)
                    {
                        moveTime -= 1f * Time.deltaTime * moveSpeed;
                    }
                    else if (moveTime <= 0)
                    {
                        readyToAttack = true;
                    }
                }
                else
                {
                    // Stays ready without appearing for as long as the cameras remain open.
                    if (!nightController.camController.camerasOpen)
                    {
                        inOffice = true;
                        // The integer Random.Range excludes its upper bound, so any index of
                        // gbSprites can be chosen.
                        officeGb.GetComponent<SpriteRenderer>().sprite = gbSprites[Random.Range(0, gbSprites.Length)];
                        officeGb.SetActive(true);
                    }
                }
            }
            else
            {
                // Unlike the wait, this timer ticks in real seconds and is not scaled by
                // moveSpeed.
                timeBeforeAttack -= 1 * Time.deltaTime;

                // If the timer is already at or below zero while the cameras are open, neither
                // check matches, so the attack waits until the cameras close.
                if (timeBeforeAttack > 0 && nightController.camController.camerasOpen)
                {
                    ResetGoldenBaldi();
                }

                if (timeBeforeAttack <= 0 && !nightController.camController.camerasOpen && !nightController.gameOver)
                {
                    nightController.PlayerGameOver("GoldenBaldi");
                    officeGb.SetActive(false);
                }
            }
        }
    }

    private void ResetGoldenBaldi()
    {
        readyToAttack = false;
        inOffice = false;
        // Invoke calls the method by name, so renaming HideGoldenBaldi breaks the delayed hide.
        // The sprite stays visible for half a second after the reset.
        Invoke("HideGoldenBaldi", 0.5f);
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        timeBeforeAttack = attackTimes[aiLevel];
    }

    private void HideGoldenBaldi()
    {
        officeGb.SetActive(false);
    }
}
