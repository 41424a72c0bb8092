/*
 * Holds one character slot on the custom night screen. It keeps an aiLevel from 0 to 10 in a child
 * text and fades the child icon to 10% alpha when the level is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CustomNightCharacter : MonoBehaviour
{
    public CustomNightManager.CustomNightCharacters character;
    public GameObject[] aiLevelButtons;
    public int aiLevel;

    /// <summary>
    /// Start shows the icon as level 0 whatever aiLevel holds, and leaves the text unchanged.
    /// </summary>
    private void Start()
    {
        SetIconVisiblity(0);
    }

    public void ToggleAILevelButtons(bool visible)
    {
        foreach (GameObject go in aiLevelButtons)
        {
            go.SetActive(visible);
        }
    }

    /// <summary>
    /// Wraps around: 10 plus one becomes 0.
    /// </summary>
    public void IncreaseAILevel()
    {
        aiLevel += 1;
        if (aiLevel > 10)
        {
            aiLevel = 0;
        }
        this.GetComponentInChildren<TMP_Text>().text = aiLevel.ToString();
        SetIconVisiblity(aiLevel);
    }

    /// <summary>
    /// Wraps around: 0 minus one becomes 10.
    /// </summary>
    public void DecreaseAILevel()
    {
        aiLevel -= 1;
        if (aiLevel < 0)
        {
            aiLevel = 10;
        }
        this.GetComponentInChildren<TMP_Text>().text = aiLevel.ToString();
        SetIconVisiblity(aiLevel);
    }

    /// <summary>
    /// Stores newLevel as given, without the wraparound the buttons apply.
    /// </summary>
    public void SetAILevel(int newLevel)
    {
        aiLevel = newLevel;
        this.GetComponentInChildren<TMP_Text>().text = aiLevel.ToString();
        SetIconVisiblity(newLevel);
    }

    private void SetIconVisiblity(int aiLevel)
    {
        if (aiLevel > 0)
        {
            this.GetComponentInChildren<RawImage>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            this.GetComponentInChildren<RawImage>().color = new Color(1f, 1f, 1f, 0.1f);
        }
    }
}
