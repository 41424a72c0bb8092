using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Builds the achievement list from the saved "Achievement{i}_Status" strings. It also seeds
/// missing keys as "locked" so that AchievementGiver can unlock them later.
/// </summary>
public class AchievementManager : MonoBehaviour {
    public Image[] achievementImages;
    public Sprite[] unlockedAchievementIcons;
    public Sprite[] lockedAchievementIcons;
    public TMP_Text[] achievementTexts;
    [TextArea(1, 5)]
    public string[] unlockedAchievementStrings; 
    [TextArea(1, 5)]
    public string[] lockedAchievementStrings;

    [Header("DEBUG VARIABLES")]
    public bool[] hasAchievement;

    void Start () {
        //Update achievements
        CheckForUnlockedAchievements();
    }

    public void CheckForUnlockedAchievements () {
        // achievementImages.Length drives the loop. Both sprite arrays, achievementTexts, both
        // string arrays and hasAchievement must be at least this long.
        for (int i = 0; i < achievementImages.Length; i++)
        {
            if (!PlayerPrefs.HasKey("Achievement" + i.ToString() + "_Status"))
            {
                //If status hasn't been set for achievement - set it to locked, because it hasn't been achieved yet.
                PlayerPrefs.SetString("Achievement" + i.ToString() + "_Status", "locked");
                Debug.Log("Set achievement status with an ID of " + i.ToString() + " to locked.");
                //Update achievement image to locked icon
                achievementImages[i].sprite = lockedAchievementIcons[i];
                //Update achievement text to locked text
                achievementTexts[i].text = lockedAchievementStrings[i];
            }
            else if (PlayerPrefs.GetString("Achievement" + i.ToString() + "_Status") == "unlocked" || hasAchievement[i])
            {
                //If achievement has been unlocked show unlocked icon and text
                //Update achievement image to unlocked icon
                achievementImages[i].sprite = unlockedAchievementIcons[i];
                //Update achievement text to unlocked text
                achievementTexts[i].text = unlockedAchievementStrings[i];
            }
            else
            {
                //If achievement hasn't been unlocked show locked icon and text
                //Update achievement image to locked icon
                achievementImages[i].sprite = lockedAchievementIcons[i];
                //Update achievement text to locked text
                achievementTexts[i].text = lockedAchievementStrings[i];
            }
        }
    }

    /// <summary>
    /// Only keys that already exist are rewritten, so no new keys are created here. The debug flags
    /// are cleared as well.
    /// </summary>
    public void ResetAchievements () {
        //DEBUG FEATURE TO RESET ALL ACHIEVEMENTS SAVED ON COMPUTER!!!
        for (int i = 0; i < achievementImages.Length; i++)
        {
            if (PlayerPrefs.HasKey("Achievement" + i.ToString() + "_Status"))
            {
                //If status has been set for achievement - reset it to locked.
                PlayerPrefs.SetString("Achievement" + i.ToString() + "_Status", "locked");
            }
            hasAchievement[i] = false;
        }

        // Invoke looks the method up by name, so renaming CheckForUnlockedAchievements silently
        // stops the refresh.
        Invoke("CheckForUnlockedAchievements", 0.1f); //Refresh the achievement display shortly after resetting.
    }
}
