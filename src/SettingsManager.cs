using UnityEngine;

/// <summary>
/// Gives each setting that has nothing saved its default; a saved value is kept.
/// </summary>
public class SettingsManager : MonoBehaviour
{
    public void LoadSettings()
    {
        // Read by the characters: LOW, MODERATE, HIGH or EXTREME.
        if (!PlayerPrefs.HasKey("Setting_AggressionLevel"))
        {
            PlayerPrefs.SetString("Setting_AggressionLevel", "MODERATE");
        }
        // The characters play their sound cues only when this is "On".
        if (!PlayerPrefs.HasKey("Setting_SoundCues"))
        {
            PlayerPrefs.SetString("Setting_SoundCues", "On");
        }
    }
}
