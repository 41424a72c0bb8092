using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Title menu root. Start always resets the map and night choice, so every visit to the menu begins
/// on ClassicSchool, night 1.
/// </summary>
public class TitleController : MonoBehaviour
{
    public Image titleBaldiSource;
    public Sprite[] titleBaldiSprites;
    public GameObject logoPc;
    public GameObject logoMobile;
    public RectTransform[] buttonTransforms;
    public TMP_Text versionText;
    public RawImage staticSource;
    public Texture2D[] staticTextures;
    public RawImage staticLinesSource;
    public Texture2D[] staticLineTextures;
    public GameObject startNightScreen;
    public TMP_Text tipText;
    public string[] startNightTips;
    public string[] demoStartTips;
    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip[] musicClips;
    public AudioClip[] soundClips;
    public SettingsManager gameSettings;
    public bool simulateMobile;
    public bool isDemo;
    private bool hasQuitGame;
    public float escapeHoldTime;
    public GameObject mobileQuitButton;
    public TMP_Text quitText;

    private void Start()
    {
        // This script will run at the start

        Time.timeScale = 1f;
        // Time scale and listener volume are global and survive scene loads. They are reset here
        // because WaitForSeconds and Invoke run on scaled time and would stall at a scale of zero.
        AudioListener.volume = 1f;

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        CheckPlatform();

        StartCoroutine(StaticLines());
        StartCoroutine(StaticAnimation(0.05f));

        // Setting classic, n1
        PlayerPrefs.SetString("SelectedMap", "ClassicSchool");
        // LoadOffice builds the scene name from SelectedMap, so a default is written before any
        // button can start a night.
        PlayerPrefs.SetInt("SelectedNight", 1);
        gameSettings.LoadSettings();

        // Show demo as version (for demo)
        if (!isDemo)
        {
            versionText.text = "V" + VersionNumber();
        }
        else
        {
            versionText.text = "DEMO";
        }

        // Delay and repeat rate are drawn only once, e.g. a first change at 5.2 s, then every 3.7
        // s for the rest of the scene.
        InvokeRepeating("ChangeTitleBaldi", Random.Range(4f, 7f), Random.Range(3f, 5f));
    }

    private void Update()
    {
        // Hold the escape for 3 seconds to quit the game
        if (Input.GetKey(KeyCode.Escape))
        {
            escapeHoldTime = escapeHoldTime + 1f * Time.deltaTime;

            if (escapeHoldTime >= 3f && !hasQuitGame)
            {
                // Set before quitting and never cleared, so holding Escape past 3 s calls QuitGame
                // only once.
                hasQuitGame = true;

                QuitGame();
            }
        } else
        {
            if (escapeHoldTime > 0f)
            {
                // Releasing Escape zeroes the timer, so the 3 s must be one continuous hold.
                escapeHoldTime = 0f;
            }
        }
    }

    private void CheckPlatform()
    {
        // The game detects the platform (mobile or desktop)

        if (!Application.isMobilePlatform && !simulateMobile)
        {
            // Game was played on desktop

            logoPc.SetActive(true);
            logoMobile.SetActive(false);

            mobileQuitButton.SetActive(false);
            quitText.gameObject.SetActive(true);
        }
        else
        {
            // Game was played on mobile

            logoPc.SetActive(false);
            logoMobile.SetActive(true);

            // Change menu elements spacing
            for (int i = 0; i < buttonTransforms.Length; i++)
            {
                // Shifts each button up by 100 units from its current position. This runs once per
                // Start, so the offset does not stack.
                buttonTransforms[i].anchoredPosition = new Vector2(buttonTransforms[i].anchoredPosition.x, buttonTransforms[i].anchoredPosition.y + 100f);
            }

            // Show mobile quit button and hide quit text
            mobileQuitButton.SetActive(true);
            quitText.gameObject.SetActive(false);
        }
    }

    private string VersionNumber()
    {
        // Returns the game version number set inside Unity
        return Application.version;
    }

    private void ChangeTitleBaldi()
    {
        SetTitleBaldiFace();
        // The 0.1–0.3 s reset is always shorter than the 3 s minimum repeat, so the resting face
        // (index 0) returns before the next change.
        Invoke("ResetTitleBaldiFace", Random.Range(0.1f, 0.3f));
    }

    private void SetTitleBaldiFace()
    {
        titleBaldiSource.sprite = titleBaldiSprites[Random.Range(0, titleBaldiSprites.Length)];
    }

    private void ResetTitleBaldiFace()
    {
        titleBaldiSource.sprite = titleBaldiSprites[0];
    }

    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("The player quit the game!");
    }

    /// <summary>
    /// Needs at least five textures. One cycle is 5 × 0.05 = 0.25 s.
    /// </summary>
    private IEnumerator StaticAnimation(float delay)
    {
        // This animates the static effect

        staticSource.texture = staticTextures[0];
        yield return new WaitForSeconds(delay);

        staticSource.texture = staticTextures[1];
        yield return new WaitForSeconds(delay);

        staticSource.texture = staticTextures[2];
        yield return new WaitForSeconds(delay);

        staticSource.texture = staticTextures[3];
        yield return new WaitForSeconds(delay);

        staticSource.texture = staticTextures[4];
        yield return new WaitForSeconds(delay);

        // Each cycle starts a fresh coroutine and then ends, instead of looping.
        StartCoroutine(StaticAnimation(0.05f));
    }

    private IEnumerator StaticLines()
    {
        // This sets a random static lines effect after some time has passed

        yield return new WaitForSeconds(Random.Range(2f, 5f));

        staticLinesSource.gameObject.SetActive(true);
        staticLinesSource.texture = staticLineTextures[Random.Range(0, staticLineTextures.Length)];

        yield return new WaitForSeconds(Random.Range(0.3f, 1.2f));

        staticLinesSource.gameObject.SetActive(false);

        StartCoroutine(StaticLines());
    }

    public void PlayMusic(AudioClip music)
    {
        // This stops the previous song and plays a new song

        musicSource.Stop();

        musicSource.loop = true;
        musicSource.clip = music;

        musicSource.Play();
    }

    public void PlayASound(AudioClip clip)
    {
        // Any clip still playing on soundSource blocks this one, including one-shots, and the new
        // clip is dropped rather than queued.
        if (!soundSource.isPlaying)
        {
            // This plays one sound only if no other sound is playing

            soundSource.PlayOneShot(clip);
        }
    }

    public void PlayASoundWithoutDelay(AudioClip clip)
    {
        soundSource.PlayOneShot(clip);
    }

    public void LoadScene(string sceneName)
    {
        // This loads a scene
        SceneManager.LoadSceneAsync(sceneName);
    }

    public void ToggleNightStartScreen(bool enable)
    {
        // This enables or disables the night start screen

        startNightScreen.SetActive(enable);

        if (enable == true)
        {
            // Stop music from the title screen
            musicSource.Stop();

            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;

            if (!isDemo)
            {
                tipText.text = startNightTips[Random.Range(0, startNightTips.Length)];
            }
            else
            {
                tipText.text = demoStartTips[Random.Range(0, demoStartTips.Length)];
            }

            // The level loads 12 s later. Invoke runs on scaled time.
            Invoke("LoadOffice", 12f);
        }
    }

    public void SetSelectedMap(string mapName)
    {
        // This sets the floor to access on the cutscene and gameplay

        PlayerPrefs.SetString("SelectedMap", mapName);
    }

    public void SetNightToStart(int night)
    {
        // This sets the night starting number
        PlayerPrefs.SetInt("SelectedNight", night);

        // This reads the stored map, so SetSelectedMap must run before this call for the check to
        // see the new map.
        if (PlayerPrefs.GetString("SelectedMap") == "ClassicSchool")
        {
            // If the selected map is Classic and the night is the special third one, plays a sound

            if (night == 3)
            {
                soundSource.PlayOneShot(soundClips[0]);
            }
        }
    }

    private void LoadOffice()
    {
        // ClassicSchool loads the scene NS_ClassicSchool, which must be in the build.
        SceneManager.LoadScene("NS_" + PlayerPrefs.GetString("SelectedMap"));
    }
}
