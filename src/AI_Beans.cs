using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Beans walks the camera path like the others. If the door is open at the deadline, he gums the
/// screen instead of ending the night, and then walks back to the start.
/// </summary>
public class AI_Beans : MonoBehaviour
{
    //AI movement properties
    public CharacterAI beansAi;
    public AudioClip[] beansAttackSounds;
    public bool atOffice;
    public SpriteRenderer officeBeans;
    public Sprite[] beansSprites;
    public GameObject beansGum;
    //Gum variables
    public GameObject beansGumScreen;
    public bool gumActive;
    public float timeGummed;
    //ADDITIONAL BEANS FIELDS
    public Vector3[] officeLocations; //Default-Left-Right
    public float[] reactionTimes; //Different times for every AI level to allow the player to close the door or not.
    public bool doGumAttack; //Is the gum attack already under way?
    private float timeAtOffice; //How long has Beans been at the office door?
    public float setReactionTime; //The time completed declared based of the AI level.
    public DoorController associatedDoor;

    /// <summary>
    /// The clamp keeps aiLevel in 1..10. The wait and reaction arrays are indexed by level and need
    /// at least 11 entries.
    /// </summary>
    public void SetAILevel (int level)
    {
        //Function to set the AI level - allows it to be set from outside the script.
        if (level < 1)
        {
            //If the player tries to set the AI level to a value lower than 1, default to 1.
            level = 1;
        }
        else if (level > 10)
        {
            //If the player tries to set the AI level to a value higher than 10, default to 10.
            level = 10;
        }
        //Set AI level.
        beansAi.aiLevel = level;
    }

    public void ActivateBeans ()
    {
        //Call to activate Beans.
        beansAi.moveTime = Random.Range(beansAi.minWaitTimes[beansAi.aiLevel], beansAi.maxWaitTimes[beansAi.aiLevel]);
        beansAi.cameraId = -1;
        // Starting at -1 lets the first MoveBeans increment to path index 0.
        beansAi.currentPathId = -1;
        beansAi.isActive = true;
        setReactionTime = reactionTimes[beansAi.aiLevel];
    }

    private void ResetBeans ()
    {
        beansAi.cameraId = -1;
        beansAi.currentPathId = -1;
        ResetCameraBeans();
        officeBeans.gameObject.SetActive(false);
        beansAi.moveTime = Random.Range(beansAi.minWaitTimes[beansAi.aiLevel], beansAi.maxWaitTimes[beansAi.aiLevel]);
        atOffice = false;
        timeAtOffice = 0;
        // Clearing the flag here is what allows the next visit to gum the screen again.
        doGumAttack = false;
    }

    private void Update()
    {
        if (beansAi.isActive)
        {
            if (!atOffice)
            {
                if (beansAi.moveTime > 0f)
                {
                    beansAi.moveTime -= 1f * Time.deltaTime * beansAi.moveSpeed;
                }
                else if (beansAi.moveTime <= 0f)
                {
                    MoveBeans();
                }
            }
            else
            {
                timeAtOffice += 1f * Time.deltaTime * beansAi.moveSpeed;
                if (timeAtOffice >= setReactionTime)
                {
                    // An open door starts one gum attack per visit. ShootGum itself calls
                    // ResetBeans, so atOffice stays true until the attack finishes.
                    if (!associatedDoor.isShut)
                    {
                        // Without this flag a new ShootGum would start every frame while
                        // timeAtOffice stays past the deadline.
                        if (!doGumAttack)
                        {
                            doGumAttack = true;
                            StartCoroutine(ShootGum(false));
                        }
                    }
                    else if (!doGumAttack)
                    {
                        if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
                        {
                            beansAi.soundSource.PlayOneShot(beansAttackSounds[0]);
                            beansAi.soundSource.PlayOneShot(beansAttackSounds[3]);
                        }
                        ResetBeans();
                    }
                }
            }
            // The gum countdown only runs while Beans is active, and it uses real time rather than
            // moveSpeed.
            if (gumActive)
            {
                //Remove gum screen effect after a number of seconds.
                if (timeGummed > 0f)
                {
                    timeGummed -= 1f * Time.deltaTime;
                }
                else if (timeGummed <= 0f)
                {
                    gumActive = false;
                    beansGumScreen.SetActive(false);
                    timeGummed = 0f;
                }
            }
        }
    }

    private void MoveBeans()
    {
        beansAi.currentPathId++;
        if (beansAi.currentPathId < beansAi.movementPath.Count)
        {
            //Move to next part of path
            beansAi.cameraId = beansAi.movementPath[beansAi.currentPathId];
            //Randomly play one of the noises Beans can make while walking
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                beansAi.soundSource.PlayOneShot(beansAi.movementSounds[Random.Range(0, beansAi.movementSounds.Length)]);
            }
            //Create new wait time (for walking to next section of path)
            beansAi.moveTime = Random.Range(beansAi.minWaitTimes[beansAi.aiLevel], beansAi.maxWaitTimes[beansAi.aiLevel]);

            //If Beans is on the camera being monitored - update camera visually
            CameraController cameraController = FindObjectOfType<CameraController>();
            //Check if cameras are open
            if (cameraController.camerasOpen)
            {
                //Turn off Beans on cameras
                ResetCameraBeans();
                //If Beans is on the camera being watched
                if (cameraController.currentCameraId == beansAi.cameraId)
                {
                    //Don't play camera static sound
                    cameraController.playCameraSound = false;
                    //Switch camera (this causes there to be less odd visual glitches if Beans randomly moves onto the current office camera)
                    cameraController.SwitchCamera(beansAi.cameraId);
                }
            }
        }
        else
        {
            //Reached end of path - aka office door.
            atOffice = true;
            // A cameraId of -1 means Beans is on no camera.
            beansAi.cameraId = -1;
            ResetCameraBeans();
            if (PlayerPrefs.GetString("Setting_SoundCues") == "On")
            {
                beansAi.soundSource.PlayOneShot(beansAttackSounds[2]);
            }
            //Make Beans visible on office door
            StartCoroutine(AppearAtOfficeDoor(true));
        }
    }

    public void ResetCameraBeans ()
    {
        //Hide Beans on all cameras.
        foreach (GameObject beans in beansAi.characterOnCameras)
        {
            beans.SetActive(false);
        }
    }

    /// <summary>
    /// Must run with slideRight true, and officeLocations[0].x must be less than [1].x. ShootGum
    /// later slides back left to location 0.
    /// </summary>
    private IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officeBeans.gameObject.SetActive(true);
        officeBeans.transform.position = officeLocations[0];
        if (slideRight)
        {
            while (officeBeans.transform.position.x < officeLocations[1].x)
            {
                // Moves at 8 units per second, unaffected by moveSpeed.
                officeBeans.transform.position += new Vector3(8f, 0f, 0f) * Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            while (officeBeans.transform.position.x > officeLocations[1].x)
            {
                officeBeans.transform.position -= new Vector3(8f, 0f, 0f) * Time.deltaTime;
                yield return null;
            }
        }

        officeBeans.transform.position = officeLocations[1];

        StopCoroutine(AppearAtOfficeDoor(false));
    }

    /// <summary>
    /// Runs the attack while the gum effect starts in parallel. Beans leaves only after the 1
    /// second wait, which the 0.95 seconds of GumScreenEffect fits inside.
    /// </summary>
    private IEnumerator ShootGum(bool slideRight)
    {
        officeBeans.transform.position = officeLocations[1];
        beansGum.SetActive(true);
        // This sound plays whatever the sound cue setting is.
        beansAi.soundSource.PlayOneShot(beansAttackSounds[1]);
        StartCoroutine(GumScreenEffect());
        //Wait for the gum to be shot before leaving.
        yield return new WaitForSeconds(1f);
        if (slideRight)
        {
            while (officeBeans.transform.position.x < officeLocations[0].x)
            {
                officeBeans.transform.position += new Vector3(6f, 0f, 0f) * Time.deltaTime * beansAi.moveSpeed;
                yield return null;
            }
        }
        else
        {
            while (officeBeans.transform.position.x > officeLocations[0].x)
            {
                officeBeans.transform.position -= new Vector3(6f, 0f, 0f) * Time.deltaTime * beansAi.moveSpeed;
                yield return null;
            }
        }

        officeBeans.transform.position = officeLocations[0];

        // Returns Beans to the path start and clears doGumAttack.
        ResetBeans();

        StopCoroutine(ShootGum(false));
    }

    /// <summary>
    /// Swaps to the shooting sprite for half a second, then back. After that, the gum projectile is
    /// swapped for the full-screen gum.
    /// </summary>
    private IEnumerator GumScreenEffect ()
    {
        officeBeans.sprite = beansSprites[1];
        yield return new WaitForSeconds(0.5f);
        officeBeans.sprite = beansSprites[0];
        yield return new WaitForSeconds(0.45f);
        beansGum.SetActive(false);
        beansGumScreen.SetActive(true);
        // The gum lasts 6 seconds per level. For example, level 5 gives 30 seconds.
        timeGummed = 6f * beansAi.aiLevel;
        gumActive = true;
        StopCoroutine(GumScreenEffect());
    }
}
