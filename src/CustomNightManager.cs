/*
 * Drives a custom-night selection menu: it cycles through preset challenges, shows each one's
 * name, colour and completion star, and either frees the per-character AI level buttons or forces
 * the preset levels. Completion flags live in PlayerPrefs as string keys of the form
 * Challenge<n>Completed holding "true" or "false". Start seeds these flags, and the final
 * challenge unlocks only when flags 1 to 24 are all set. The lists customNightChallenges,
 * challengeAiLevels and challengeTextColors are read in parallel at the selectedChallenge index.
 * StartCustomNight saves the chosen name and every character's AI level to PlayerPrefs, then asks
 * the TitleController to show the night start screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class CustomNightManager : MonoBehaviour
{
    /// <summary>
    /// Picks which saved AI key each CustomNightCharacter writes in StartCustomNight; the order of
    /// the characters array, not this enum order, decides which preset level a character gets.
    /// </summary>
    public enum CustomNightCharacters
    {
        Baldi,
        Playtime,
        Principal,
        Bully,
        GottaSweep,
        Crafters,
        GoldenBaldi,
        FirstPrize,
        ShadowBaldi,
        NULL,
        Beans,
        Placeface
    }

    /// <summary>
    /// Index into the three parallel lists; 0 is the 'No Challenge' entry, and the last entry can
    /// only be reached while finalUnlocked is set.
    /// </summary>
    public int selectedChallenge;
    public List<string> customNightChallenges;
    /// <summary>
    /// Each entry is a '/'-separated list of integers, one per element of characters in array
    /// order, and needs at least characters.Length values for CheckIfNoChallengeSelected to read;
    /// entry 0 is never read.
    /// </summary>
    public List<string> challengeAiLevels;
    public List<Color> challengeTextColors;
    public CustomNightCharacter[] characters;

    public TMP_Text challengeName;
    public GameObject challengeStar;

    public bool finalUnlocked;
    public RawImage rulerBaldi;

    private void Start()
    {
        CheckPlayerPrefs();
    }

    private void CheckPlayerPrefs()
    {
        for (int i = 1; i < customNightChallenges.Count; i++) // Checks all challenges except the 'No Challenge' one.
        {
            // Missing or empty flags are written as "false" so later comparisons have a value to
            // test; flags already holding "true" are left as they are.
            if (!PlayerPrefs.HasKey("Challenge" + i.ToString() + "Completed") || PlayerPrefs.GetString("Challenge" + i.ToString() + "Completed") == "")
            {
                PlayerPrefs.SetString("Challenge" + i.ToString() + "Completed", "false");
            }
        }

        if (PlayerPrefs.HasKey("Challenge0Completed")) // Yeah, we don't need this.
        {
            PlayerPrefs.DeleteKey("Challenge0Completed");
        }

        // Flags 1 to 24 are checked whatever customNightChallenges.Count is, and each must be
        // exactly "true"; any other string keeps the final challenge locked.
        if (PlayerPrefs.GetString("Challenge1Completed") == "true" &&
            PlayerPrefs.GetString("Challenge2Completed") == "true" &&
            PlayerPrefs.GetString("Challenge3Completed") == "true" &&
            PlayerPrefs.GetString("Challenge4Completed") == "true" &&
            PlayerPrefs.GetString("Challenge5Completed") == "true" &&
            PlayerPrefs.GetString("Challenge6Completed") == "true" &&
            PlayerPrefs.GetString("Challenge7Completed") == "true" &&
            PlayerPrefs.GetString("Challenge8Completed") == "true" &&
            PlayerPrefs.GetString("Challenge9Completed") == "true" &&
            PlayerPrefs.GetString("Challenge10Completed") == "true" &&
            PlayerPrefs.GetString("Challenge11Completed") == "true" &&
            PlayerPrefs.GetString("Challenge12Completed") == "true" &&
            PlayerPrefs.GetString("Challenge13Completed") == "true" &&
            PlayerPrefs.GetString("Challenge14Completed") == "true" &&
            PlayerPrefs.GetString("Challenge15Completed") == "true" &&
            PlayerPrefs.GetString("Challenge16Completed") == "true" &&
            PlayerPrefs.GetString("Challenge17Completed") == "true" &&
            PlayerPrefs.GetString("Challenge18Completed") == "true" &&
            PlayerPrefs.GetString("Challenge19Completed") == "true" &&
            PlayerPrefs.GetString("Challenge20Completed") == "true" &&
            PlayerPrefs.GetString("Challenge21Completed") == "true" &&
            PlayerPrefs.GetString("Challenge22Completed") == "true" &&
            PlayerPrefs.GetString("Challenge23Completed") == "true" &&
            PlayerPrefs.GetString("Challenge24Completed") == "true")
        {
            finalUnlocked = true; // Unlock 'Final Challenge'.
        }

        // Start only hides the star; the name, colour and AI levels are not refreshed here and
        // keep their scene values until the challenge is first changed.
        challengeStar.SetActive(false);
    }

    public void IncreaseChallenge()
    {
        selectedChallenge += 1;

        if (!finalUnlocked)
        {
            // While locked the last list entry is skipped: with 26 entries, stepping up from 24
            // gives 25, which is >= 25, so the selection wraps to 0.
            if (selectedChallenge >= customNightChallenges.Count - 1)
            {
                selectedChallenge = 0;
            }
        }
        else
        {
            // Once unlocked, the same step from 24 lands on 25, and only 26 wraps to 0.
            if (selectedChallenge >= customNightChallenges.Count)
            {
                selectedChallenge = 0;
            }
        }

        challengeName.text = customNightChallenges[selectedChallenge];
        challengeName.color = challengeTextColors[selectedChallenge];
        CheckIfNoChallengeSelected();
    }

    public void DecreaseChallenge()
    {
        selectedChallenge -= 1;

        if (selectedChallenge < 0)
        {
            // Wrapping backward mirrors IncreaseChallenge: with 26 entries, stepping back from 0
            // lands on 24 while locked or on 25 once unlocked.
            if (!finalUnlocked)
            {
                selectedChallenge = customNightChallenges.Count - 2;
            }
            else
            {
                selectedChallenge = customNightChallenges.Count - 1;     
            }
        }

        challengeName.text = customNightChallenges[selectedChallenge];
        challengeName.color = challengeTextColors[selectedChallenge];
        CheckIfNoChallengeSelected();
    }

    /// <summary>
    /// Index 0 hands control to the player, with every level reset to 0; any other index locks the
    /// buttons, loads that challenge's preset levels and shows the star only if its flag reads
    /// "true".
    /// </summary>
    private void CheckIfNoChallengeSelected()
    {
        if (selectedChallenge == 0)
        {
            foreach (CustomNightCharacter c in characters)
            {
                c.ToggleAILevelButtons(true);
                c.SetAILevel(0);
            }

            challengeStar.SetActive(false);
        }
        else
        {
            // For example "2/0/5" gives characters[0] level 2, characters[1] level 0 and
            // characters[2] level 5; values beyond characters.Length are ignored.
            string[] aiLevels = challengeAiLevels[selectedChallenge].Split('/');
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].ToggleAILevelButtons(false);
                characters[i].SetAILevel(int.Parse(aiLevels[i]));
            }

            if (PlayerPrefs.GetString("Challenge" +  selectedChallenge.ToString() + "Completed") == "true")
            {
                challengeStar.SetActive(true);
            }
            else
            {
                challengeStar.SetActive(false);
            }
        }
        
    }

    public void StartCustomNight()
    {
        PlayerPrefs.SetString("SelectedMap", "ClassicSchool");
        PlayerPrefs.SetString("CustomNight_ChallengeName", customNightChallenges[selectedChallenge]);
        // Each character writes only the key for its own enum value, so a type absent from the
        // array keeps its earlier saved level, and two characters of one type overwrite each
        // other, the later one winning.
        foreach (CustomNightCharacter character in characters)
        {
            if (character.character == CustomNightCharacters.Playtime)
            {
                PlayerPrefs.SetInt("CustomNight_PlaytimeAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.Principal)
            {
                PlayerPrefs.SetInt("CustomNight_PrincipalAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.GottaSweep)
            {
                PlayerPrefs.SetInt("CustomNight_SweepAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.Baldi)
            {
                PlayerPrefs.SetInt("CustomNight_BaldiAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.GoldenBaldi)
            {
                PlayerPrefs.SetInt("CustomNight_GoldenBaldiAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.Bully)
            {
                PlayerPrefs.SetInt("CustomNight_BullyAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.Crafters)
            {
                PlayerPrefs.SetInt("CustomNight_CraftersAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.FirstPrize)
            {
                PlayerPrefs.SetInt("CustomNight_FirstPrizeAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.ShadowBaldi)
            {
                PlayerPrefs.SetInt("CustomNight_ShadowBaldiAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.NULL)
            {
                PlayerPrefs.SetInt("CustomNight_NULLAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.Beans)
            {
                PlayerPrefs.SetInt("CustomNight_BeansAI", character.aiLevel);
            }
            else if (character.character == CustomNightCharacters.Placeface)
            {
                PlayerPrefs.SetInt("CustomNight_PlaceFaceAI", character.aiLevel);
            }
        }

        // Each FindObjectOfType call searches the scene again and expects one TitleController to
        // exist; night 6 is set after the start screen is switched on.
        FindObjectOfType<TitleController>().ToggleNightStartScreen(true);
        FindObjectOfType<TitleController>().SetNightToStart(6);


        if (selectedChallenge == 0)
        {
            // Only with no challenge selected does this exact set of twelve levels trigger the
            // effect below; the check reads characters[0] to characters[11] by position, so the
            // array needs at least twelve entries.
            if (characters[0].aiLevel == 1 && characters[1].aiLevel == 9 && characters[2].aiLevel == 9 && characters[3].aiLevel == 9 && characters[4].aiLevel == 0 && characters[5].aiLevel == 0 && characters[6].aiLevel == 0 && characters[7].aiLevel == 0 && characters[8].aiLevel == 0 && characters[9].aiLevel == 0 && characters[10].aiLevel == 0 && characters[11].aiLevel == 0)
            {
                // Tints the ruler image dark red, sets the tip text and plays the second entry of
                // the TitleController's soundClips.
                rulerBaldi.color = new Color(0.63f, 0f, 0f, 1f);
                FindObjectOfType<TitleController>().tipText.text = "<color=red>1999...</color>";
                FindObjectOfType<TitleController>().soundSource.PlayOneShot(FindObjectOfType<TitleController>().soundClips[1]);
            }
        }
    }
}
