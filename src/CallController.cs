/*
 * Plays a recorded call for the current night on a tape player shortly after the scene starts. A
 * mute button appears once buttonDelay has counted down. EndCall stops the call and is reached
 * from the requirement check, from a timer set to the clip's length, and from outside callers.
 */
using UnityEngine;

public class CallController : MonoBehaviour
{
    public NightController nightController;
    public AudioSource callSource;
    public AudioClip[] callClips;
    public GameObject muteCallButton;
    public bool buttonActive = false;
    public bool phoneCallActive = false;
    public float buttonDelay = 0.0f;
    public SpriteRenderer tapePlayer;
    public Sprite[] tapePlayerSprites;


    private void Start()
    {
        // phoneCallActive must already be true here; if not, no call starts and Update does
        // nothing.
        if (phoneCallActive)
        {
            Invoke("CheckIfRequirementsMet", 0.5f);
        }
    }

    void CheckIfRequirementsMet()
    {
        // No call plays on the PlusSchool map or a custom night, so the call ends at once and its
        // mute button goes.
        if (nightController.nightSetup.currentMap != NightShiftMaps.PlusSchool)
        {
            // Only nights 1 to 5 get a call; from night 6 on, the call ends straight away.
            if (nightController.currentNight < 6)
            {
                Invoke("StartCall", 4.5f);
            }
            else
            {
                EndCall();
            }
        }
        else
        {
            EndCall();
        }
    }

    private void Update()
    {
        if (phoneCallActive)
        {
            // The button delay counts down in plain seconds, without the aggression scaling.
            if (buttonDelay > 0.0f)
            {
                buttonDelay -= 1 * Time.deltaTime;
            }
            else if (buttonDelay <= 0.0f && buttonActive == false)
            {
                buttonActive = true;
                muteCallButton.SetActive(true);
            }
        }
    }

    void StartCall()
    {
        // The clip index is currentNight - 1, so night 1 uses callClips[0] and five clips are
        // needed. EndCall is invoked after the clip's length so the tape sprite resets when the
        // call finishes by itself.
        callSource.clip = callClips[nightController.currentNight - 1];
        callSource.Play();
        tapePlayer.sprite = tapePlayerSprites[1];
        Invoke("EndCall", callClips[nightController.currentNight - 1].length);
    }

    public void EndCall()
    {
        // This guard makes repeated EndCall calls do nothing.
        if (phoneCallActive == true)
        {
            callSource.Stop();
            muteCallButton.SetActive(false);
            buttonActive = false;
            phoneCallActive = false;
            tapePlayer.sprite = tapePlayerSprites[0];
        }
    }
}
