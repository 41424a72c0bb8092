/*
 * Runs a timed character that has no CharacterAI. After ActivateShadowBaldi, Update counts
 * moveTime down at the aggression-pref speed, then puts the character on apperanceCameraId once
 * and starts a hallucination loop. Every 0.08 seconds the loop moves, tints and retextures up to
 * three overlay images and plays an error sound. It stops when ResetShadowBaldi clears
 * hasAppeared. CameraController reads currentCameraId to show sbOnCamera on the monitor.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AI_ShadowBaldi : MonoBehaviour
{
    public GameObject sbOnCamera;
    public RawImage[] sbHallucinations;
    public Texture2D[] sbhTextures;
    public NightController nightController;
    public AudioSource soundSource;
    public AudioClip[] errorSounds;
    
    public int apperanceCameraId;
    public int currentCameraId;

    [Range(1.0f, 10f), Tooltip("The AI level of this character. 1 = Very Easy, 10 = Very Hard.")]
    public int aiLevel;
    public float[] minWaitTimes;
    public float[] maxWaitTimes;
    public float moveTime;
    float moveSpeed;

    public bool isActive = false;
    public bool hasAppeared = false;

    /// <summary>
    /// Maps the aggression pref to speed: LOW 0.5, MODERATE 1, HIGH 1.3, EXTREME 1.7, and any other
    /// or unset value 1. This is the same table CharacterAI uses.
    /// </summary>
    private void Start()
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

    /// <summary>
    /// Clamps the level to 1..10; aiLevel indexes minWaitTimes and maxWaitTimes, so both need at
    /// least 11 entries.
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

    public void ActivateShadowBaldi()
    {
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        currentCameraId = -1;
        isActive = true;
    }

    private void Update()
    {
        if (isActive)
        {
            if (moveTime > 0)
            {
                moveTime -= 1 * Time.deltaTime * moveSpeed;
            }
            else if (moveTime <= 0.0f)
            {
                // hasAppeared latches the appearance, so later frames with moveTime at or below
                // zero do nothing until ResetShadowBaldi. The coroutine therefore starts once per
                // appearance.
                if (hasAppeared == false)
                {
                    hasAppeared = true;
                    currentCameraId = apperanceCameraId;
                    // CheckIfCharactersOnCamera runs only when the feed changes, so if the monitor
                    // already shows this camera the sprite is switched on here.
                    if (FindObjectOfType<CameraController>().camerasOpen)
                    {
                        if (FindObjectOfType<CameraController>().currentCameraId == currentCameraId)
                        {
                            sbOnCamera.SetActive(true);
                        }
                    }
                    StartCoroutine(ShadowBaldiHalluncination());
                }
            }
        }
    }

    /// <summary>
    /// Clearing hasAppeared ends the hallucination loop at its next check, after the current 0.08
    /// second wait and sound; the loop then hides the overlays. isActive is untouched, so a new
    /// countdown starts.
    /// </summary>
    public void ResetShadowBaldi()
    {
        sbOnCamera.SetActive(false);
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        currentCameraId = -1;
        hasAppeared = false;
    }

    IEnumerator ShadowBaldiHalluncination()
    {
        // The level sets how many overlays appear: levels 1 to 4 show one, 5 to 9 show two, and 10
        // shows all three. For example, level 6 uses [0] and [1].
        if (aiLevel >= 1)
        {
            sbHallucinations[0].gameObject.SetActive(true);
        }
        if (aiLevel >= 5)
        {
            sbHallucinations[1].gameObject.SetActive(true);
        }
        if (aiLevel >= 10)
        {
            sbHallucinations[2].gameObject.SetActive(true);
        }
        while (hasAppeared)
        {
            if (aiLevel >= 1)
            {
                // The int overload of Random.Range gives x from -725 to 724 and y from -425 to
                // 274.
                sbHallucinations[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-725, 725), Random.Range(-425, 275));
                // The overlays use a darker gray tint while the power is out.
                if (nightController.powerOut == false)
                {
                    sbHallucinations[0].color = new Color(0.87f, 0.87f, 0.87f, Random.Range(0.2f, 0.8f));
                }
                else
                {
                    sbHallucinations[0].color = new Color(0.25f, 0.25f, 0.25f, Random.Range(0.2f, 0.8f));
                }
                sbHallucinations[0].texture = sbhTextures[Random.Range(0, sbhTextures.Length)];
            }
            if (aiLevel >= 5)
            {
                sbHallucinations[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-725, 725), Random.Range(-425, 275));
                if (nightController.powerOut == false)
                {
                    sbHallucinations[1].color = new Color(0.87f, 0.87f, 0.87f, Random.Range(0.2f, 0.8f));
                }
                else
                {
                    sbHallucinations[1].color = new Color(0.25f, 0.25f, 0.25f, Random.Range(0.2f, 0.8f));
                }
                sbHallucinations[1].texture = sbhTextures[Random.Range(0, sbhTextures.Length)];
            }
            if (aiLevel >= 10)
            {
                sbHallucinations[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-725, 725), Random.Range(-425, 275));
                if (nightController.powerOut == false)
                {
                    sbHallucinations[2].color = new Color(0.87f, 0.87f, 0.87f, Random.Range(0.2f, 0.8f));
                }
                else
                {
                    sbHallucinations[2].color = new Color(0.25f, 0.25f, 0.25f, Random.Range(0.2f, 0.8f));
                }
                sbHallucinations[2].texture = sbhTextures[Random.Range(0, sbhTextures.Length)];
            }
            // The sound plays after the wait, so one more sound plays on the pass where
            // hasAppeared has just been cleared.
            yield return new WaitForSeconds(0.08f);
            soundSource.PlayOneShot(errorSounds[Random.Range(0, errorSounds.Length)]);
        }
        DeactivateHallucinations();
        StopCoroutine(ShadowBaldiHalluncination());
    }

    /// <summary>
    /// Hides every overlay regardless of level.
    /// </summary>
    public void DeactivateHallucinations()
    {
        foreach (RawImage im in sbHallucinations)
        {
            im.gameObject.SetActive(false);
        }
    }
}
