/*
 * Runs the Crafters character on its own timer instead of through a shared path. Start picks a
 * speed multiplier from the aggression setting, and SetAILevel should run before
 * ActivateArtsAndCrafters because the wait time is read from the arrays at aiLevel. Update counts
 * moveTime down. When it runs out, Crafters enters the office and the door buttons are switched
 * off. ResetArtsAndCrafters, called from outside, starts a new wait and runs two coroutines side
 * by side: one slides Crafters away and the other flickers the office lighting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class AI_Crafters : MonoBehaviour
{
    //AI movement properties
    public float[] minWaitTimes;
    /// <summary>
    /// Indexed directly by aiLevel (1 to 10), so both wait arrays need at least 11 entries; index 0
    /// is never read.
    /// </summary>
    public float[] maxWaitTimes;
    public float moveTime;
    [Tooltip("The AI level of this character. 1 = Very Easy, 10 = Very Hard.")]
    [Range(1, 10)]
    public int aiLevel;
    /// <summary>
    /// Scales both the countdown and the coroutine timings.
    /// </summary>
    private float moveSpeed;
    public SpriteRenderer craftersRender;
    public Sprite[] craftersSprites;
    public bool inOffice;
    public bool isActive;
    /// <summary>
    /// X coordinate Crafters slides toward when shooed away.
    /// </summary>
    public int endingXPosition;
    //ADDITIONAL CRAFTERS FIELDS
    public GameObject officeCrafters;
    public GameObject[] doorButtons;

    /// <summary>
    /// Any missing or unrecognised aggression value falls back to 1, the same as MODERATE.
    /// </summary>
    private void Start()
    {
        //Set movespeed based on aggression level setting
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
    /// Only clamps and stores the level; the reaction to it happens at the next Activate or Reset.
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
        aiLevel = level;
    }

    /// <summary>
    /// The office sprite is hidden first so Crafters only appears once the countdown finishes.
    /// </summary>
    public void ActivateArtsAndCrafters ()
    {
        //Call to activate AI.
        officeCrafters.SetActive(false);
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        isActive = true;
    }

    private void Update()
    {
        if (isActive)
        {
            // Once inOffice is true, Update does nothing until ResetArtsAndCrafters clears it;
            // isActive stays true the whole time.
            if (!inOffice)
            {
                //Move the AI through the building
                if (moveTime > 0f)
                {
                    // The wait runs in scaled seconds. For example, a moveTime of 10 at EXTREME
                    // (1.7) lasts about 10 / 1.7 ≈ 5.9 real seconds.
                    moveTime -= 1f * Time.deltaTime * moveSpeed;
                }
                else if (moveTime <= 0f)
                {
                    if (!inOffice)
                    {
                        inOffice = true;
                        DisableDoors();
                    }
                }
            }
        }
    }

    public void ResetArtsAndCrafters()
    {
        // Clearing inOffice restarts the countdown in Update at once, while the two coroutines
        // below are still running.
        inOffice = false;
        moveTime = Random.Range(minWaitTimes[aiLevel], maxWaitTimes[aiLevel]);
        StartCoroutine(CrafterShoo());
        StartCoroutine(FlickerLighting());
    }

    private void DisableDoors ()
    {
        // canUseDoor is set through GetComponent after SetActive(false), which still works on an
        // inactive object.
        foreach (GameObject doorButton in doorButtons)
        {
            //Disable doors (so they can't be used in the office).
            doorButton.SetActive(false);
            //Sometimes the door button stays interactable for a while - disable that here as well.
            doorButton.GetComponent<DoorButton>().canUseDoor = false;
        }
        officeCrafters.SetActive(true);
    }

    /// <summary>
    /// Moves 15 × moveSpeed units per second. At MODERATE, a gap of 30 units to endingXPosition
    /// takes about 2 seconds. If Crafters already starts at or past that X, the loop is skipped and
    /// it hides at once.
    /// </summary>
    private IEnumerator CrafterShoo ()
    {
        Vector3 originalLocation = officeCrafters.transform.position;
        craftersRender.sprite = craftersSprites[1];
        while (officeCrafters.transform.position.x < endingXPosition)
        {
            officeCrafters.transform.position += new Vector3(15f, 0f, 0f) * Time.deltaTime * moveSpeed;
            yield return null;
        }
        officeCrafters.SetActive(false);
        craftersRender.sprite = craftersSprites[0];
        // Restoring the start position makes the next appearance at the office happen in the same
        // place.
        officeCrafters.transform.position = originalLocation;
        StopCoroutine(CrafterShoo());
    }

    /// <summary>
    /// Alternates five dark levels with the 0.88 normal level. The dark steps tint every office
    /// sprite's RGB but keep its alpha; the bright steps go through SetOfficeCharacterLighting. The
    /// waits add up to 1.1 s, divided by moveSpeed: 2.2 s at LOW and about 0.65 s at EXTREME. The
    /// sequence always ends at 0.88.
    /// </summary>
    private IEnumerator FlickerLighting ()
    {
        RenderSettings.ambientLight = new Color(0.1f, 0.1f, 0.1f);
        foreach (SpriteRenderer officeRenderer in FindObjectOfType<NightController>().officeSprites)
        {
            officeRenderer.color = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, officeRenderer.color.a);
        }
        yield return new WaitForSeconds(0.2f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.88f, 0.88f, 0.88f);
        SetOfficeCharacterLighting();
        yield return new WaitForSeconds(0.05f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.3f, 0.3f, 0.3f);
        foreach (SpriteRenderer officeRenderer in FindObjectOfType<NightController>().officeSprites)
        {
            officeRenderer.color = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, officeRenderer.color.a);
        }
        yield return new WaitForSeconds(0.1f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.88f, 0.88f, 0.88f);
        SetOfficeCharacterLighting();
        yield return new WaitForSeconds(0.1f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.05f, 0.05f, 0.05f);
        foreach (SpriteRenderer officeRenderer in FindObjectOfType<NightController>().officeSprites)
        {
            officeRenderer.color = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, officeRenderer.color.a);
        }
        yield return new WaitForSeconds(0.2f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.88f, 0.88f, 0.88f);
        SetOfficeCharacterLighting();
        yield return new WaitForSeconds(0.05f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.41f, 0.41f, 0.41f);
        foreach (SpriteRenderer officeRenderer in FindObjectOfType<NightController>().officeSprites)
        {
            officeRenderer.color = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, officeRenderer.color.a);
        }
        yield return new WaitForSeconds(0.1f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.88f, 0.88f, 0.88f);
        SetOfficeCharacterLighting();
        yield return new WaitForSeconds(0.1f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.15f, 0.15f, 0.15f);
        foreach (SpriteRenderer officeRenderer in FindObjectOfType<NightController>().officeSprites)
        {
            officeRenderer.color = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, officeRenderer.color.a);
        }
        yield return new WaitForSeconds(0.2f / moveSpeed);
        RenderSettings.ambientLight = new Color(0.88f, 0.88f, 0.88f);
        SetOfficeCharacterLighting();
        StopCoroutine(FlickerLighting());
    }

    /// <summary>
    /// Sprites whose names don't start with "Office", as well as OfficeCrafters, follow the ambient
    /// light. OfficeGoldenBaldi stays pure white, and every other "Office" sprite gets a fixed 0.62
    /// grey no matter how bright the room is.
    /// </summary>
    private void SetOfficeCharacterLighting()
    {
        foreach (SpriteRenderer officeCharacter in FindObjectOfType<NightController>().officeSprites)
        {
            if (!officeCharacter.name.StartsWith("Office"))
            {
                officeCharacter.color = RenderSettings.ambientLight;
            }
            else if (officeCharacter.name == "OfficeGoldenBaldi")
            {
                officeCharacter.color = Color.white;
            }
            else if (officeCharacter.name == "OfficeCrafters")
            {
                officeCharacter.color = RenderSettings.ambientLight;
            }
            else
            {
                officeCharacter.color = new Color(0.62f, 0.62f, 0.62f);
            }
        }
    }
}
