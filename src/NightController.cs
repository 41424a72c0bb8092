/*
 * Runs one night of play, from reading the saved night and map choice through the on-screen clock,
 * power drain, power-out, jumpscare and win sequences, to loading the next scene. Start configures
 * the night through NightSetup, then Update advances the hour each frame and calls CheckPowerLevel
 * until the clock reaches 6 AM or gameOver is set. The flags gameOver, wonNight and powerOut are
 * shared state: each is set once by its own path, and PauseGame refuses to toggle once any of them
 * is true. Timed steps are chained with Invoke, so they follow scaled time and stop while the game
 * is paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class NightController : MonoBehaviour
{
    /// <summary>
    /// Night number read from PlayerPrefs in SetupNight; values below 6 are standard nights and 6
    /// or more take the custom-night path.
    /// </summary>
    public int currentNight = 1;
    /// <summary>
    /// Starts at 0, shown as "12 AM"; reaching 6 switches Update into the one-time win branch.
    /// </summary>
    public int currentHour = 0;
    /// <summary>
    /// Real seconds per in-game hour. With the default 75, six hours take 450 seconds.
    /// </summary>
    public float hourLength = 75.0f;
    /// <summary>
    /// Seconds counted into the current hour; reset to 0 each time an hour passes.
    /// </summary>
    public float secondsElapsed = 0.0f;
    /// <summary>
    /// Percentage from 0 to 100; divided by 10 and rounded, it picks the battery texture.
    /// </summary>
    public float powerLeft = 100.0f;
    /// <summary>
    /// With the default 0.1, a full 100% battery lasts 1000 seconds, longer than the 450-second
    /// night at the default hour length.
    /// </summary>
    [Tooltip("Specifies how much power is drained every second. 1.0 = 1% of power drained per second.")]
    public float powerDrainRate = 0.1f;

    public RawImage nightGraphic;
    public Texture2D[] nightTextures;
    public RawImage batteryGraphic;
    /// <summary>
    /// Indexed by Mathf.RoundToInt(powerLeft / 10), which is 10 at full power and 0 near empty, so
    /// the array needs at least 11 entries.
    /// </summary>
    public Texture2D[] batteryTextures;
    public GameObject officeUi;
    public SpriteRenderer[] officeSprites;
    public DoorController[] officeDoors;
    public TMP_Text timeText;
    public CameraController camController;
    public NightSetup nightSetup;

    public AudioSource musicSource;
    public AudioSource soundSource;
    /// <summary>
    /// Indices in use: 0 power-out, 1 six o'clock, 2 and 3 played together after the 6 AM lines, 4
    /// challenge completed, 5 the final challenge completed.
    /// </summary>
    public AudioClip[] soundClips;

    /// <summary>
    /// Hidden at power-out, except entries whose names start with either of the two prefixes
    /// checked in DeactivateAndDarkenScreenOverlays.
    /// </summary>
    public GameObject[] officeUiObjects;
    public GameObject jumpscareUi;
    /// <summary>
    /// Matched to a jumpscare by name prefix in PlayerGameOver.
    /// </summary>
    public GameObject[] jumpscareCharacters;

    public GameObject winScreen;
    public GameObject winLines;
    public TMP_Text winText;

    /// <summary>
    /// Set only by PlayerGameOver; stops the clock and power drain, and makes LoadScene choose the
    /// GameOver scene.
    /// </summary>
    public bool gameOver = false;
    /// <summary>
    /// Set once when the clock reaches 6 AM, so the win branch in Update runs a single time.
    /// </summary>
    public bool wonNight = false;
    /// <summary>
    /// Set once when power reaches 0; from then on CheckPowerLevel does nothing.
    /// </summary>
    public bool powerOut = false;
    public GameObject pauseScreen;
    public GameObject pauseButton;
    public bool isPaused;

    /// <summary>
    /// Resets the time scale, volume and cursor, since the pause and jumpscare paths change them
    /// and a reloaded scene would otherwise keep those values. The pause button shows only on
    /// mobile, where Escape does not pause.
    /// </summary>
    private void Start()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        SetupNight();
        pauseButton.SetActive(Application.isMobilePlatform);
    }

    /// <summary>
    /// SelectedNight must be at least 1 and no more than nightTextures.Length; a missing key reads
    /// as 0 and gives index -1. An unrecognised or missing SelectedMap falls back to ClassicSchool.
    /// </summary>
    private void SetupNight()
    {
        currentNight = PlayerPrefs.GetInt("SelectedNight");
        nightGraphic.texture = nightTextures[currentNight - 1];

        if (PlayerPrefs.GetString("SelectedMap") == "ClassicSchool")
        {
            nightSetup.currentMap = NightShiftMaps.ClassicSchool;
        }
        else if (PlayerPrefs.GetString("SelectedMap") == "DemoSchool")
        {
            nightSetup.currentMap = NightShiftMaps.DemoSchool;
        }
        else if (PlayerPrefs.GetString("SelectedMap") == "PlusSchool")
        {
            nightSetup.currentMap = NightShiftMaps.PlusSchool;
        }
        else
        {
            nightSetup.currentMap = NightShiftMaps.ClassicSchool;
        }

        if (currentNight < 6)
        {
            nightSetup.SetupStandardNight(currentNight);
        }
        else
        {
            // The saved name "Custom Night" means the free custom mode and passes isCustomNight
            // false; any other name is treated as a named challenge.
            string challengeName = PlayerPrefs.GetString("CustomNight_ChallengeName");
            bool isCustomNight = true;

            if (challengeName == "Custom Night")
            {
                isCustomNight = false;
            }

            nightSetup.SetupCustomNight(isCustomNight, challengeName);
            // Runs after setup, and the completedCn flag it leaves is what the 6 AM branch reads
            // before awarding a challenge.
            nightSetup.CheckIfCustomNightCompleted();
        }
    }

    /// <summary>
    /// Each frame either advances the night or, once the hour reaches 6, runs the win sequence
    /// once. The Escape check sits outside both branches, so it also runs while paused, because
    /// Time.deltaTime is 0 then and the clock and power stay frozen.
    /// </summary>
    private void Update()
    {
        if (currentHour < 6)
        {
            if (!gameOver)
            {
                // Time.deltaTime follows timeScale, so nothing accumulates while paused.
                secondsElapsed += 1 * Time.deltaTime;

                if (secondsElapsed >= hourLength)
                {
                    // Any overshoot past hourLength is dropped rather than carried into the next
                    // hour.
                    secondsElapsed = 0;
                    currentHour += 1;
                }

                if (currentHour == 0)
                {
                    timeText.text = "12 AM";
                }
                else
                {
                    timeText.text = currentHour.ToString() + " AM";
                }

                // Power drains only while the clock is running and no jumpscare has happened.
                CheckPowerLevel();
            }
        }
        else
        {
            // The !gameOver check keeps a jumpscare that lands just as the clock turns 6 from also
            // triggering the win.
            if (!gameOver && !wonNight)
            {
                wonNight = true;
                // Disables every spawned character first, so none can act during the win sequence.
                DeactivateCharacters();

                timeText.text = "<color=blue>6 AM</color>";
                musicSource.Stop();
                soundSource.Stop();
                soundSource.PlayOneShot(soundClips[1]);

                FindObjectOfType<DeskFan>().ShutOffFan();

                // Standard nights map to achievement indices 0 to 14, five per map. For example,
                // Classic night 1 gives 0, Demo night 1 gives 5, and Plus night 3 gives (3 + 10) -
                // 1 = 12.
                if (FindAnyObjectByType<AchievementGiver>() != null && currentNight < 6)
                {
                    if (nightSetup.currentMap == NightShiftMaps.ClassicSchool)
                    {
                        FindAnyObjectByType<AchievementGiver>().UnlockAchievement(currentNight - 1);
                    }
                    else if (nightSetup.currentMap == NightShiftMaps.DemoSchool)
                    {
                        FindAnyObjectByType<AchievementGiver>().UnlockAchievement((currentNight + 5) - 1);
                    }
                    else if (nightSetup.currentMap == NightShiftMaps.PlusSchool)
                    {
                        FindAnyObjectByType<AchievementGiver>().UnlockAchievement((currentNight + 10) - 1);
                    }
                }

                // Challenge awards apply only to the Classic map on nights 6 and above, and only
                // when completedCn is false. The names are all different, so at most one block
                // matches, saves its numbered key and plays clip 4, or clip 5 for the last one.
                if (nightSetup.currentMap == NightShiftMaps.ClassicSchool && currentNight == 6)
                {
                    if (nightSetup.customNightName == "Baldi's Friends" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge1Completed", "true");
                    }
                    if (nightSetup.customNightName == "Baldi Night" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge2Completed", "true");
                    }
                    if (nightSetup.customNightName == "Dangerouse" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge3Completed", "true");
                    }
                    if (nightSetup.customNightName == "Annoying" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge4Completed", "true");
                    }
                    if (nightSetup.customNightName == "The Playful" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge5Completed", "true");
                    }
                    if (nightSetup.customNightName == "Playtime & Principal" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge6Completed", "true");
                    }
                    if (nightSetup.customNightName == "Sweepin' Time" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge7Completed", "true");
                    }
                    if (nightSetup.customNightName == "Baldi & Bully" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge8Completed", "true");
                    }
                    if (nightSetup.customNightName == "Night of Turmoil" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge9Completed", "true");
                    }
                    if (nightSetup.customNightName == "Shadow Of NULL" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge10Completed", "true");
                    }
                    if (nightSetup.customNightName == "Gumming Time!" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge11Completed", "true");
                    }
                    if (nightSetup.customNightName == "Baldi's Triple Threat" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge12Completed", "true");
                    }
                    if (nightSetup.customNightName == "PlaceFace & Beans" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge13Completed", "true");
                    }
                    if (nightSetup.customNightName == "Glitchy Night" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge14Completed", "true");
                    }
                    if (nightSetup.customNightName == "Bullies" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge15Completed", "true");
                    }
                    if (nightSetup.customNightName == "NULL & Shadow Baldi" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge16Completed", "true");
                    }
                    if (nightSetup.customNightName == "Old & New" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge17Completed", "true");
                    }
                    if (nightSetup.customNightName == "On & Off" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge18Completed", "true");
                    }
                    if (nightSetup.customNightName == "First Prize & Baldi" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge19Completed", "true");
                    }
                    if (nightSetup.customNightName == "Duos" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge20Completed", "true");
                    }
                    if (nightSetup.customNightName == "Crafters & Golden Baldi" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge21Completed", "true");
                    }
                    if (nightSetup.customNightName == "The 90s" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge22Completed", "true");
                    }
                    if (nightSetup.customNightName == "A Little Of Everything" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge23Completed", "true");
                    }
                    if (nightSetup.customNightName == "NULL" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[4]);
                        PlayerPrefs.SetString("Challenge24Completed", "true");
                    }
                    if (nightSetup.customNightName == "99 (Final Challenge)" && nightSetup.completedCn == false)
                    {
                        PlaySound(soundClips[5]);
                        PlayerPrefs.SetString("Challenge25Completed", "true");
                    }
                }

                // Win timeline in seconds after 6 AM: 0.5 shows the win screen, 5.0 shows the
                // lines and sets the text, 5.1 hides the lines and plays two clips, 14 hides the
                // text, and 15 loads YouWon because gameOver is false.
                Invoke("ActivateWinScreen", 0.5f);
                Invoke("Show6AMLines", 5.0f);
                Invoke("Hide6AMLines", 5.1f);
                Invoke("DeactivateWinText", 14.0f);
                Invoke("LoadScene", 15.0f);
            }
        }

        if (!Application.isMobilePlatform && Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    /// <summary>
    /// Called each frame while the clock runs. Drains power and updates the battery graphic, and on
    /// the first frame at 0 or below runs the power-out sequence once, guarded by powerOut.
    /// </summary>
    private void CheckPowerLevel()
    {
        if (powerLeft > 0 && !powerOut)
        {
            powerLeft -= powerDrainRate * Time.deltaTime;
            // At 100 the index is 10; at 4.9 it is 0; at 5 it rounds to 0 as well, since
            // Mathf.RoundToInt rounds halves to even.
            batteryGraphic.texture = batteryTextures[Mathf.RoundToInt(powerLeft / 10)];
        }
        else if (powerLeft <= 0 && !powerOut)
        {
            powerOut = true;
            ShutOffSystems();

            FindObjectOfType<CallController>().EndCall();

            // Ambient light becomes dim grey, or dark red in red1999Mode, and the office sprites
            // and gum screen are tinted to whichever colour is chosen.
            if (nightSetup.red1999Mode == false)
            {
                RenderSettings.ambientLight = new Color(0.25f, 0.25f, 0.25f);
            }
            else
            {
                RenderSettings.ambientLight = new Color(0.2f, 0, 0);
            }

            foreach (SpriteRenderer sprite in officeSprites)
            {
                sprite.color = RenderSettings.ambientLight;
            }

            DeactivateAndDarkenScreenOverlays();
            // The repeat pass one second later hides any of these objects that are active again by
            // then, and re-tints the gum screen.
            Invoke("DeactivateAndDarkenScreenOverlays", 1f);

            musicSource.Stop();
            soundSource.PlayOneShot(soundClips[0]);
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            // Restores the normal far clip plane in case the cameras had been open or the game
            // paused.
            Camera.main.farClipPlane = 100;

            // Removing the pause button matches PauseGame, which ignores requests once powerOut is
            // true.
            pauseButton.SetActive(false);
        }
    }

    /// <summary>
    /// Called twice by the power-out sequence.
    /// </summary>
    void DeactivateAndDarkenScreenOverlays()
    {
        foreach (GameObject obj in officeUiObjects)
        {
            if (!obj.name.StartsWith("Gum") && !obj.name.StartsWith("ShadowBaldi"))
            {
                obj.SetActive(false);
            }
        }

        // beans is null when that character was not set up for this night.
        if (nightSetup.beans != null)
        {
            nightSetup.beans.beansGumScreen.GetComponent<RawImage>().color = RenderSettings.ambientLight;
        }
    }

    /// <summary>
    /// Power-out side effects: every shut door is opened, the fan stops, and open cameras are
    /// closed by clearing camerasOpen and hiding both camera UIs.
    /// </summary>
    void ShutOffSystems()
    {
        foreach (DoorController door in officeDoors)
        {
            if (door.isShut == true)
            {
                door.OpenDoor();
            }
        }

        FindObjectOfType<DeskFan>().ShutOffFan();

        if (camController.camerasOpen == true)
        {
            camController.camerasOpen = false;
            camController.monitorUi.SetActive(false);
            camController.cameraUi.SetActive(false);
        }
    }

    /// <summary>
    /// Called from outside with a name prefix. Stops audio, ends any call, closes the cameras,
    /// hides the office UI, shows every jumpscare object whose name starts with the prefix, then
    /// loads GameOver 2.5 seconds later.
    /// </summary>
    public void PlayerGameOver(string jumpscareCharacter)
    {
        musicSource.Stop();
        soundSource.Stop();

        FindObjectOfType<CallController>().EndCall();

        if (camController.camerasOpen == true)
        {
            camController.camerasOpen = false;
            camController.monitorUi.SetActive(false);
            camController.cameraUi.SetActive(false);
            Camera.main.farClipPlane = 100;
        }

        officeUi.SetActive(false);
        // Setting gameOver stops the clock in Update, blocks the win branch and pausing, and makes
        // LoadScene pick GameOver.
        gameOver = true;

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        jumpscareUi.SetActive(true);

        foreach (GameObject characterObj in jumpscareCharacters)
        {
            if (characterObj.name.StartsWith(jumpscareCharacter))
            {
                characterObj.SetActive(true);
            }
        }

        // Invoke uses scaled time, but pausing is already blocked once gameOver is set, so the
        // delay always elapses.
        Invoke("LoadScene", 2.5f);
    }

    /// <summary>
    /// Shared by the win and jumpscare timelines; the gameOver flag at call time picks the scene.
    /// </summary>
    public void LoadScene()
    {
        string sceneToLoad = "YouWon";

        if (gameOver)
        {
            sceneToLoad = "GameOver";
        }

        SceneManager.LoadScene(sceneToLoad);
    }

    /// <summary>
    /// Each character slot is null unless NightSetup created it for this night. For each one
    /// present, its office object is hidden, its camera id is set to -1 where it has one, and the
    /// component is disabled so Unity stops calling its Update. The gold and crafter slots have no
    /// camera id to reset.
    /// </summary>
    void DeactivateCharacters()
    {
        if (nightSetup.pt != null)
        {
            nightSetup.pt.officePlaytime.SetActive(false);
            nightSetup.pt.ptAi.cameraId = -1;
            nightSetup.pt.enabled = false;
        }

        if (nightSetup.pott != null)
        {
            nightSetup.pott.officePrincipal.SetActive(false);
            nightSetup.pott.pottAi.cameraId = -1;
            nightSetup.pott.enabled = false;
        }

        if (nightSetup.sweep != null)
        {
            nightSetup.sweep.cameraId = -1;
            nightSetup.sweep.enabled = false;
        }

        if (nightSetup.baldimore != null)
        {
            nightSetup.baldimore.officeBaldi.SetActive(false);
            nightSetup.baldimore.baldiAi.cameraId = -1;
            nightSetup.baldimore.enabled = false;
        }

        if (nightSetup.goldenBaldimore != null)
        {
            nightSetup.goldenBaldimore.officeGb.SetActive(false);
            nightSetup.goldenBaldimore.enabled = false;
        }

        if (nightSetup.bully != null)
        {
            nightSetup.bully.officeBully.SetActive(false);
            nightSetup.bully.bullyAi.cameraId = -1;
            nightSetup.bully.enabled = false;
        }

        if (nightSetup.crafters != null)
        {
            nightSetup.crafters.officeCrafters.SetActive(false);
            nightSetup.crafters.enabled = false;
        }

        if (nightSetup.firstPrize != null)
        {
            nightSetup.firstPrize.officeFpRender.gameObject.SetActive(false);
            nightSetup.firstPrize.cameraId = -1;
            nightSetup.firstPrize.enabled = false;
        }

        if (nightSetup.shadowBaldi != null)
        {
            // Hallucinations are cleared before the component is disabled, because a disabled
            // component no longer runs its own cleanup through Update.
            nightSetup.shadowBaldi.DeactivateHallucinations();
            nightSetup.shadowBaldi.sbOnCamera.SetActive(false);
            nightSetup.shadowBaldi.currentCameraId = -1;
            nightSetup.shadowBaldi.enabled = false;
        }

        if (nightSetup.NULL != null)
        {
            nightSetup.NULL.officeNull.SetActive(false);
            nightSetup.NULL.nullAi.cameraId = -1;
            nightSetup.NULL.enabled = false;
        }

        if (nightSetup.beans != null)
        {
            nightSetup.beans.officeBeans.gameObject.SetActive(false);
            nightSetup.beans.beansAi.cameraId = -1;
            nightSetup.beans.enabled = false;
        }

        if (nightSetup.placeface != null)
        {
            nightSetup.placeface.officePlaceface.SetActive(false);
            nightSetup.placeface.placeTheHolder.SetActive(false);
            nightSetup.placeface.placefaceAi.cameraId = -1;
            nightSetup.placeface.enabled = false;
        }
    }

    /// <summary>
    /// PlayOneShot layers the clip over whatever soundSource is already playing instead of
    /// replacing it.
    /// </summary>
    public void PlaySound(AudioClip sound)
    {
        soundSource.PlayOneShot(sound);
    }

    /// <summary>
    /// The first step of the win timeline. Closes the cameras if open, and unlike PlayerGameOver it
    /// leaves farClipPlane unchanged.
    /// </summary>
    void ActivateWinScreen()
    {
        if (camController.camerasOpen == true)
        {
            camController.camerasOpen = false;
            camController.monitorUi.SetActive(false);
            camController.cameraUi.SetActive(false);
        }

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        winScreen.SetActive(true);
    }

    void DeactivateWinText()
    {
        winText.gameObject.SetActive(false);
    }

    void Show6AMLines()
    {
        winLines.SetActive(true);
        winText.text = "6 AM";
    }

    /// <summary>
    /// Runs 0.1 seconds after Show6AMLines, so the lines flash briefly before both clips start
    /// together.
    /// </summary>
    void Hide6AMLines()
    {
        winLines.SetActive(false);
        soundSource.PlayOneShot(soundClips[2]);
        soundSource.PlayOneShot(soundClips[3]);
    }

    /// <summary>
    /// Toggles pause only during active play. timeScale 0 freezes the clock, power and pending
    /// Invokes; the volume goes to 0, and farClipPlane 1 hides almost all of the scene behind the
    /// pause screen. Unpausing restores all three to their normal values.
    /// </summary>
    public void PauseGame()
    {
        if (!gameOver && !wonNight && !powerOut)
        {
            isPaused = !isPaused;
            pauseScreen.SetActive(isPaused);

            if (isPaused)
            {
                Camera.main.farClipPlane = 1;
                Time.timeScale = 0;
                AudioListener.volume = 0;
            }
            else
            {
                Camera.main.farClipPlane = 100;
                Time.timeScale = 1;
                AudioListener.volume = 1;
            }
        }
    }

    /// <summary>
    /// Loads whatever scene name the caller passes; no check is made here.
    /// </summary>
    public void LoadMainMenu(string menuName)
    {
        SceneManager.LoadScene(menuName);
    }
}
