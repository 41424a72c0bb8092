using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows a single unlock notification. It first hides the achievement behind its locked icon and
/// "???", then reveals it and hides the box. Only one achievement is tracked at a time.
/// </summary>
public class AchievementGiver : MonoBehaviour {
    public GameObject achievementBox;
    public RawImage achievementIcon;
    //Array of Locked achievement icons stored in the project - one for each achievement
    public Texture2D[] lockedIcons;
    //Array of Unlocked achievement icons stored in the project - one for each achievement
    public Texture2D[] unlockedIcons;
    public TMP_Text nameText;
    public string[] achievementNames;
    private int achievementId;

    /// <summary>
    /// The id indexes lockedIcons, unlockedIcons and achievementNames, so all three need an entry
    /// at that index.
    /// </summary>
    public void UnlockAchievement (int id) {
        //Set achievement ID
        achievementId = id;

        //Check if achievement is locked (by making sure only achievements not already unlocked are unlocked)
        if (PlayerPrefs.HasKey("Achievement" + id.ToString() + "_Status") && PlayerPrefs.GetString("Achievement" + id.ToString() + "_Status") == "locked") {
            //Unlock achievement
            PlayerPrefs.SetString("Achievement" + id.ToString() + "_Status", "unlocked");
            //Enable achievement notification
            achievementBox.SetActive(true);
            //Set the achievement icon (locked icon)
            //This is done to keep the achievement secret when first unlocked.
            achievementIcon.texture = lockedIcons[id];
            //Set the achievement name (secret)
            nameText.text = "???";

            //Reveal the achievement after 3 seconds, by setting the achievement icon (unlocked icon) and achievement name
            Invoke("RevealAchievement", 3f);

            //Hide the achievement notification after 8 seconds.
            Invoke("HideAchievement", 8f);
        }
    }

    /// <summary>
    /// Reads the shared achievementId field. A second unlock within 3 seconds overwrites it, so
    /// both pending reveals show the later achievement.
    /// </summary>
    private void RevealAchievement () {
        //Set the achievement icon (unlocked icon)
        //This is done to signify that the achievement is now unlocked.
        achievementIcon.texture = unlockedIcons[achievementId];
        //Set the achievement name
        nameText.text = achievementNames[achievementId];
    }

    private void HideAchievement () {
        //Hide achievement notification box
        achievementBox.SetActive(false);
    }
}
