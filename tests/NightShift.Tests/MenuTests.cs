using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    TitleController title;
    CustomNightManager customNight;

    void Menu()
    {
        Engine.LoadFirstScene("MainMenu");
        title = Get<TitleController>("TitleController");
        customNight = Get<CustomNightManager>("CustomNightManager");
    }

    [Fact]
    public void TitleScreenOpensWithDefaultsAndAnimations()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("SelectedMap", "PlusSchool");
        Menu();
        Assert.Equal("ClassicSchool", PlayerPrefs.GetString("SelectedMap"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedNight"));
        Assert.Equal("MODERATE", PlayerPrefs.GetString("Setting_AggressionLevel"));
        Assert.Equal("On", PlayerPrefs.GetString("Setting_SoundCues"));
        Assert.Equal("V1.0", title.versionText.text);
        Assert.True(Shown("LogoPC") && Shown("QuitText"));
        Assert.False(Shown("LogoMobile") || Shown("MobileQuitButton"));
        bool faceChanged = false;
        for (int i = 0; i < 1000; i++)
        {
            Engine.Frame();
            faceChanged |= title.titleBaldiSource.sprite != title.titleBaldiSprites[0];
        }
        Assert.True(faceChanged);
        Assert.Contains("show StaticLines", shown.ToString());
        Assert.Contains(title.staticSource.texture, title.staticTextures);
    }

    [Fact]
    public void SavedSettingsAreKeptAndDemoAndMobileChangeTheTitle()
    {
        PlayerPrefs.SetString("Setting_AggressionLevel", "EXTREME");
        PlayerPrefs.DeleteKey("Setting_SoundCues");
        Application.isMobilePlatform = true;
        Menu();
        Assert.Equal("EXTREME", PlayerPrefs.GetString("Setting_AggressionLevel"));
        Assert.Equal("On", PlayerPrefs.GetString("Setting_SoundCues"));
        Assert.True(Shown("LogoMobile") && Shown("MobileQuitButton"));
        Assert.False(Shown("QuitText"));
        Assert.All(title.buttonTransforms, t => Assert.Equal(100f, t.anchoredPosition.y));

        title.isDemo = true;
        title.gameObject.SendMessage("Start");
        Assert.Equal("DEMO", title.versionText.text);
    }

    [Fact]
    public void StartingANightShowsATipAndLoadsTheMapTwelveSecondsLater()
    {
        Menu();
        title.SetSelectedMap("DemoSchool");
        title.SetNightToStart(2);
        title.ToggleNightStartScreen(true);
        Assert.True(Shown("NightStartScreen"));
        Assert.Contains(title.tipText.text, title.startNightTips);
        Engine.Advance(11.9f);
        Assert.Equal("MainMenu", Scene());
        Engine.Advance(0.2f);
        Assert.Equal("NS_DemoSchool", Scene());
        Assert.Equal(2, Get<NightController>("NightController").currentNight);
    }

    [Fact]
    public void HidingTheNightStartScreenAndTheClassicNightThreeSound()
    {
        Menu();
        title.ToggleNightStartScreen(true);
        title.ToggleNightStartScreen(false);
        Assert.False(Shown("NightStartScreen"));
        title.SetSelectedMap("DemoSchool");
        title.SetNightToStart(3);
        Assert.False(title.soundSource.isPlaying);
        title.SetSelectedMap("ClassicSchool");
        title.SetNightToStart(3);
        Assert.True(title.soundSource.isPlaying);
    }

    [Fact]
    public void HoldingEscapeThreeSecondsQuitsOnce()
    {
        Menu();
        Engine.HoldKey(KeyCode.Escape, 2.5f);
        Engine.Frame();
        Engine.HoldKey(KeyCode.Escape, 2.5f);
        Assert.False(Application.quitCalled);
        Engine.HoldKey(KeyCode.Escape, 5f);
        Assert.True(Application.quitCalled);
        Assert.Single(shown.ToString().Split('\n'), line => line == "quit");
    }

    [Fact]
    public void MenuMusicSoundsAndSceneLoads()
    {
        Menu();
        AudioClip shortClip = title.soundClips[0];
        AudioClip longClip = title.musicClips[1];
        title.PlayMusic(longClip);
        Engine.Advance(100f);
        Assert.True(title.musicSource.isPlaying && title.musicSource.loop);
        Assert.Same(longClip, title.musicSource.clip);

        title.PlayASound(shortClip);
        Assert.True(title.soundSource.isPlaying);
        title.PlayASound(longClip);
        Engine.Advance(3f);
        Assert.False(title.soundSource.isPlaying);
        title.PlayASoundWithoutDelay(shortClip);
        title.PlayASoundWithoutDelay(longClip);
        Engine.Advance(3f);
        Assert.True(title.soundSource.isPlaying);

        title.LoadScene("GameOver");
        Engine.Frame();
        Assert.Equal("GameOver", Scene());
    }

    [Fact]
    public void ChallengesApplyPresetsAndNoChallengeUnlocksTheLevels()
    {
        Menu();
        customNight.IncreaseChallenge();
        Assert.Equal("Baldi's Friends", customNight.challengeName.text);
        Assert.Equal(new[] { 0, 5, 5, 5, 5, 0, 0, 0, 0, 0, 0, 0 }, customNight.characters.Select(c => c.aiLevel));
        Assert.False(Shown("CN_PlaytimeUp"));
        Assert.Equal("5", Get<TMP_Text>("CN_PlaytimeLevel").text);

        customNight.DecreaseChallenge();
        Assert.Equal("Custom Night", customNight.challengeName.text);
        Assert.All(customNight.characters, c => Assert.Equal(0, c.aiLevel));
        Assert.True(Shown("CN_PlaytimeUp"));
        Assert.Equal(0.1f, Get<RawImage>("CN_PlaytimeIcon").color.a);
    }

    [Fact]
    public void TheFinalChallengeOnlyOnceTheOthersAreCompleted()
    {
        Menu();
        customNight.DecreaseChallenge();
        Assert.Equal("NULL", customNight.challengeName.text);
        customNight.IncreaseChallenge();
        Assert.Equal("Custom Night", customNight.challengeName.text);

        for (int i = 1; i <= 24; i++)
        {
            PlayerPrefs.SetString("Challenge" + i + "Completed", "true");
        }
        Menu();
        customNight.DecreaseChallenge();
        Assert.Equal("99 (Final Challenge)", customNight.challengeName.text);
        Assert.False(Shown("ChallengeStar"));
        customNight.IncreaseChallenge();
        Assert.Equal("Custom Night", customNight.challengeName.text);
        customNight.DecreaseChallenge();
        customNight.DecreaseChallenge();
        Assert.True(Shown("ChallengeStar"));
        customNight.IncreaseChallenge();
        Assert.Equal("99 (Final Challenge)", customNight.challengeName.text);
    }

    [Fact]
    public void LevelButtonsWrapAndFadeTheIcon()
    {
        Menu();
        CustomNightCharacter baldi = customNight.characters[0];
        baldi.DecreaseAILevel();
        Assert.Equal(10, baldi.aiLevel);
        Assert.Equal(1f, Get<RawImage>("CN_BaldiIcon").color.a);
        baldi.IncreaseAILevel();
        Assert.Equal(0, baldi.aiLevel);
        Assert.Equal("0", Get<TMP_Text>("CN_BaldiLevel").text);
        Assert.Equal(0.1f, Get<RawImage>("CN_BaldiIcon").color.a);
    }

    [Fact]
    public void StartingACustomNightSavesItsLevels()
    {
        Menu();
        for (int i = 0; i < 3; i++)
        {
            customNight.IncreaseChallenge();
        }
        customNight.StartCustomNight();
        Assert.Equal("Dangerouse", PlayerPrefs.GetString("CustomNight_ChallengeName"));
        Assert.Equal(8, PlayerPrefs.GetInt("CustomNight_BullyAI"));
        Assert.Equal(0, PlayerPrefs.GetInt("CustomNight_PlaceFaceAI"));
        Assert.Equal(6, PlayerPrefs.GetInt("SelectedNight"));
        Assert.True(Shown("NightStartScreen"));
        Engine.Advance(12.1f);
        Assert.Equal("NS_ClassicSchool", Scene());
        Assert.True(Get<NightSetup>("NightSetup").bully.bullyAi.isActive);
    }

    [Fact]
    public void TheFreeNineteenNinetyNineNightIsGreeted()
    {
        Menu();
        customNight.characters[0].IncreaseAILevel();
        for (int c = 1; c <= 3; c++)
        {
            for (int i = 0; i < 9; i++)
            {
                customNight.characters[c].IncreaseAILevel();
            }
        }
        customNight.StartCustomNight();
        Assert.Equal("<color=red>1999...</color>", title.tipText.text);
        Assert.Equal(0.63f, customNight.rulerBaldi.color.r);
    }

    [Fact]
    public void AchievementsShowSavedStatusAndReset()
    {
        PlayerPrefs.SetString("Achievement3_Status", "unlocked");
        Menu();
        Assert.Equal("locked", PlayerPrefs.GetString("Achievement0_Status"));
        Assert.Equal("???", Get<TMP_Text>("Achievement0Text").text);
        Assert.Equal(Scenes.achievementNames[3], Get<TMP_Text>("Achievement3Text").text);
        Get<AchievementManager>("AchievementManager").ResetAchievements();
        Engine.Advance(0.2f);
        Assert.Equal("locked", PlayerPrefs.GetString("Achievement3_Status"));
        Assert.Equal("???", Get<TMP_Text>("Achievement3Text").text);
    }
}
