/*
 * Runs the camera monitor. ToggleMonitor raises or lowers it, adjusting power drain, UI and the
 * main camera's far clip plane; SwitchCamera changes the feed behind a static transition. Whenever
 * a feed is shown, CheckIfCharactersOnCamera checks every character in nc.nightSetup against
 * currentCameraId and turns its on-camera sprite on or off. cameraCooldownActive and
 * canSwitchCamera lock input while these timed transitions run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CameraController : MonoBehaviour
{
    public RawImage cameraView;
    public Texture2D[] cameraViews;
    public RawImage cameraStatic;
    public Texture2D[] staticFrames;
    public Animator camStaticAnimator;
    public RawImage[] cameraMarkers;
    public Texture2D cameraMarkerDefault;
    public Texture2D camMarkerSelected;
    public RawImage playerMarker;
    public Texture2D[] playerMarkerTextures;
    public TMP_Text locationNameText;
    public string[] locationNames;
    public bool hideOffice = true;

    public int currentCameraId;
    public bool camerasOpen;
    public AudioSource soundSource;
    public AudioClip[] soundClips;
    public Button[] cameraButtons;
    public bool playCameraSound = false;
    public GameObject cameraUi;
    public GameObject camSystemButton;
    public GameObject monitorUi;
    public NightController nc;
    public AudioSource cameraAmbience;
    public AudioSource playtimeMusic;
    public Animator monitorAnimator;
    /// <summary>
    /// Makes sure the marker-blink and static coroutines start only once; after that they restart
    /// themselves for the component's lifetime.
    /// </summary>
    bool openedForFirstTime;
    /// <summary>
    /// Names the animator bool that ResetTransitionBool clears. SwitchCamera and ToggleMonitor
    /// share it, so the last one to set it decides which bool gets cleared.
    /// </summary>
    string transitionToReset;
    bool canSwitchCamera;
    bool cameraCooldownActive = false;
    public GameObject monitorVisual;

    // Start is called before the first frame update
    void Start()
    {
        canSwitchCamera = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The S key works only while the night is running, no toggle is in progress, the platform
        // is not mobile and the game is not paused.
        if (nc.wonNight == false && nc.powerOut == false && nc.gameOver == false)
        {
            if (cameraCooldownActive == false)
            {
                if (Application.isMobilePlatform == false)
                {
                    if (Input.GetKeyDown(KeyCode.S))
                    {
                        if (Time.timeScale != 0)
                        {
                            StartCoroutine(ToggleMonitor());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// StartCoroutine runs ToggleMonitor up to its first wait, so camerasOpen already holds the new
    /// state here; monitorVisual is hidden while the cameras are open.
    /// </summary>
    public void ToggleCameraSystem()
    {
        if (nc.powerOut == false)
        {
            StartCoroutine(ToggleMonitor());
            if (monitorVisual != null)
            {
                monitorVisual.SetActive(!camerasOpen);
            }
        }
    }

    /// <summary>
    /// currentCameraId changes at once, but the image changes 0.1 seconds later, in the middle of
    /// the static. Switching and the buttons stay locked until ResetTransitionBool at 0.5 seconds.
    /// newCamId indexes cameraMarkers, locationNames and cameraViews.
    /// </summary>
    public void SwitchCamera(int newCamId)
    {
        if (canSwitchCamera == true)
        {
            SetCameraButtonInteractibility(false);
            canSwitchCamera = false;
            currentCameraId = newCamId;
            camStaticAnimator.SetBool("CSTransition", true);
            transitionToReset = "CSTransition";
            Invoke("ChangeCameraView", 0.1f);
            Invoke("ResetTransitionBool", 0.5f);
            foreach (RawImage im in cameraMarkers)
            {
                if (im != cameraMarkers[newCamId])
                {
                    im.texture = cameraMarkerDefault;
                }
                else
                {
                    im.texture = camMarkerSelected;
                }
            }

            locationNameText.text = locationNames[newCamId];
            // A false playCameraSound mutes the click for exactly one switch, then turns sound
            // back on.
            if (playCameraSound == true)
            {
                soundSource.PlayOneShot(soundClips[0]);
            }
            else
            {
                playCameraSound = true;
            }
        }
    }

    void ChangeCameraView()
    {
        cameraView.texture = cameraViews[currentCameraId];
        CheckIfCharactersOnCamera();
    }

    void ResetTransitionBool()
    {
        camStaticAnimator.SetBool(transitionToReset, false);
        canSwitchCamera = true;
        SetCameraButtonInteractibility(true);
    }

    /// <summary>
    /// Shows each static frame for delay seconds, holds the last one, then restarts itself at 0.02,
    /// looping forever. With 5 frames at 0.02, one cycle is 5 waits, about 0.1 seconds.
    /// </summary>
    IEnumerator CameraStaticAnimation(float delay)
    {
        int currentFrame = 0;
        cameraStatic.texture = staticFrames[currentFrame];
        while (currentFrame < staticFrames.Length - 1)
        {
            yield return new WaitForSeconds(delay);
            currentFrame += 1;
            cameraStatic.texture = staticFrames[currentFrame];
        }
        currentFrame = staticFrames.Length - 1;
        cameraStatic.texture = staticFrames[currentFrame];
        yield return new WaitForSeconds(delay);
        StartCoroutine(CameraStaticAnimation(0.02f));
    }

    /// <summary>
    /// Alternates the two marker textures every 4 seconds, an 8 second cycle that repeats forever.
    /// </summary>
    IEnumerator PlayerMarkerBlink()
    {
        playerMarker.texture = playerMarkerTextures[0];
        yield return new WaitForSeconds(4.0f);
        playerMarker.texture = playerMarkerTextures[1];
        yield return new WaitForSeconds(4.0f);
        StartCoroutine(PlayerMarkerBlink());
    }

    /// <summary>
    /// For CharacterAI-based characters, the sprite index is currentPathId. A character on this
    /// camera gets its sprite for the current step switched on; otherwise its reset method hides
    /// all of its sprites.
    /// </summary>
    void CheckIfCharactersOnCamera()
    {

        if (nc.nightSetup.pt.ptAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.pt.ptAi.cameraId)
            {
                nc.nightSetup.pt.ptAi.characterOnCameras[nc.nightSetup.pt.ptAi.currentPathId].SetActive(true);
                // The playtime music plays only while that character is on the viewed camera.
                playtimeMusic.Play();
            }
            else
            {
                nc.nightSetup.pt.ResetCameraPlaytimes();
                playtimeMusic.Stop();
            }
        }

        if (nc.nightSetup.pott.pottAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.pott.pottAi.cameraId)
            {
                nc.nightSetup.pott.pottAi.characterOnCameras[nc.nightSetup.pott.pottAi.currentPathId].SetActive(true);
            }
            else
            {
                nc.nightSetup.pott.ResetCameraPrincipals();
            }
        }

        if (nc.nightSetup.sweep.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.sweep.cameraId)
            {
                nc.nightSetup.sweep.sweepOnCamera.SetActive(true);
                // playerIsLooking is set only on a feed change; ToggleMonitor clears it again when
                // the monitor is lowered.
                nc.nightSetup.sweep.playerIsLooking = true;
            }
            else
            {
                nc.nightSetup.sweep.sweepOnCamera.SetActive(false);
                nc.nightSetup.sweep.playerIsLooking = false;
            }
            // While sweep is attacking, any feed refresh starts its MoveToOffice animation. The
            // GetBool check keeps it from being set again once it has started.
            if (nc.nightSetup.sweep.attackingPlayer == true)
            {
                if (nc.nightSetup.sweep.movingToOffice == true)
                {
                    nc.nightSetup.sweep.DeactivateIndicator();
                }
                if (nc.nightSetup.sweep.sweepAnimator.GetBool("MoveToOffice") == false)
                {
                    nc.nightSetup.sweep.sweepAnimator.SetBool("MoveToOffice", true);
                    nc.nightSetup.sweep.movingToOffice = true;
                }
            }
        }

        if (nc.nightSetup.baldimore.baldiAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.baldimore.baldiAi.cameraId)
            {
                nc.nightSetup.baldimore.baldiAi.characterOnCameras[nc.nightSetup.baldimore.baldiAi.currentPathId].SetActive(true);
            }
            else
            {
                nc.nightSetup.baldimore.ResetCameraBaldis();
            }
        }

        if (nc.nightSetup.bully.bullyAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.bully.bullyAi.cameraId)
            {
                nc.nightSetup.bully.bullyAi.characterOnCameras[nc.nightSetup.bully.bullyAi.currentPathId].SetActive(true);
            }
            else
            {
                nc.nightSetup.bully.ResetCameraBullys();
            }
        }

        if (nc.nightSetup.firstPrize.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.firstPrize.cameraId)
            {
                nc.nightSetup.firstPrize.fpOnCamera.gameObject.SetActive(true);
            }
            else
            {
                nc.nightSetup.firstPrize.fpOnCamera.gameObject.SetActive(false);
            }
        }

        if (nc.nightSetup.shadowBaldi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.shadowBaldi.currentCameraId)
            {
                nc.nightSetup.shadowBaldi.sbOnCamera.SetActive(true);
            }
            else
            {
                nc.nightSetup.shadowBaldi.sbOnCamera.SetActive(false);
            }
        }

        if (nc.nightSetup.NULL.nullAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.NULL.nullAi.cameraId)
            {
                nc.nightSetup.NULL.nullAi.characterOnCameras[nc.nightSetup.NULL.nullAi.currentPathId].SetActive(true);
                nc.nightSetup.NULL.beingLookedAt = true;
            }
            else
            {
                nc.nightSetup.NULL.ResetCameraNulls();
                nc.nightSetup.NULL.beingLookedAt = false;
            }
        }

        if (nc.nightSetup.beans.beansAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.beans.beansAi.cameraId)
            {
                nc.nightSetup.beans.beansAi.characterOnCameras[nc.nightSetup.beans.beansAi.currentPathId].SetActive(true);
            }
            else
            {
                nc.nightSetup.beans.ResetCameraBeans();
            }
        }

        if (nc.nightSetup.placeface.placefaceAi.isActive == true)
        {
            if (currentCameraId == nc.nightSetup.placeface.placefaceAi.cameraId)
            {
                nc.nightSetup.placeface.placefaceAi.characterOnCameras[nc.nightSetup.placeface.placefaceAi.currentPathId].SetActive(true);
            }
            else
            {
                nc.nightSetup.placeface.ResetCameraPlacefaces();
            }

            // placeTheHolder follows placeholderMovementPath, indexed by the same currentPathId.
            // It shows only before the office is reached and after the first step, since -1 cannot
            // index the path.
            if (nc.nightSetup.placeface.atOffice == false && nc.nightSetup.placeface.placefaceAi.currentPathId >= 0)
            {
                if (currentCameraId == nc.nightSetup.placeface.placeholderMovementPath[nc.nightSetup.placeface.placefaceAi.currentPathId])
                {
                    nc.nightSetup.placeface.placeTheHolder.SetActive(true);
                }
                else
                {
                    nc.nightSetup.placeface.placeTheHolder.SetActive(false);
                }
            }
            else
            {
                nc.nightSetup.placeface.placeTheHolder.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing once the game is over. The order is: lock input, flip camerasOpen, show the
    /// transition monitorUi for 0.35 seconds, show or hide the camera UI, wait 0.15 seconds more,
    /// then restore the button. Power drain rises by 0.05 on open and falls by 0.05 on close, so
    /// the two must stay paired.
    /// </summary>
    IEnumerator ToggleMonitor()
    {
        if (nc.gameOver == false)
        {
            cameraCooldownActive = true;
            SetCameraButtonInteractibility(false);
            camerasOpen = !camerasOpen;
            camSystemButton.SetActive(false);
            monitorUi.SetActive(true);
            if (camerasOpen == true)
            {
                soundSource.PlayOneShot(soundClips[1]);
                monitorAnimator.SetBool("MonitorUp", true);
                nc.powerDrainRate += 0.05f;
                if (Application.isMobilePlatform)
                {
                    FindObjectOfType<NightController>().pauseButton.SetActive(false);
                }
            }
            else
            {
                soundSource.PlayOneShot(soundClips[2]);
                monitorAnimator.SetBool("MonitorUp", false);
                cameraUi.SetActive(false);
                // Each time the monitor is lowered, the secret character gets its 1 in 25 chance.
                if (FindObjectOfType<AI_SecretCharacter>() != null)
                {
                    FindObjectOfType<AI_SecretCharacter>().ChanceToAppear();
                }
                nc.powerDrainRate -= 0.05f;
                nc.nightSetup.sweep.playerIsLooking = false;
                nc.nightSetup.NULL.beingLookedAt = false;
                if (hideOffice == true)
                {
                    // With hideOffice set, the far clip plane is 1 while the monitor is up,
                    // cutting off geometry beyond 1 unit, and returns to 100 on close.
                    Camera.main.farClipPlane = 100f;
                }
            }
            yield return new WaitForSeconds(0.35f);
            cameraUi.SetActive(camerasOpen);
            if (camerasOpen == true)
            {
                camStaticAnimator.SetBool("CSTransition2", true);
                transitionToReset = "CSTransition2";
                Invoke("ResetTransitionBool", 0.5f);
                if (openedForFirstTime == false)
                {
                    openedForFirstTime = true;
                    StartCoroutine(PlayerMarkerBlink());
                    StartCoroutine(CameraStaticAnimation(0.02f));
                }
                CheckIfCharactersOnCamera();
                if (hideOffice == true)
                {
                    Camera.main.farClipPlane = 1f;
                }
            }
            monitorUi.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            camSystemButton.SetActive(true);
            StopCoroutine(ToggleMonitor());
            // The cooldown clears about 0.5 seconds after the toggle began (0.35 + 0.15), so the S
            // key cannot toggle again sooner.
            cameraCooldownActive = false;
            if (Application.isMobilePlatform)
            {
                FindObjectOfType<NightController>().pauseButton.SetActive(!camerasOpen);
            }
        }
    }

    void SetCameraButtonInteractibility(bool isInteractable)
    {
        foreach (Button b in cameraButtons)
        {
            b.interactable = isInteractable;
        }
    }
}
