/*
 * From night 3 on, each lowering of the camera monitor has a 1 in 25 chance to show an office
 * sprite. The sprite waits 1.5 to 2.5 seconds, slides toward officeLocations[1], then hides and
 * returns to its start.
 */
using System.Collections;
using UnityEngine;

public class AI_SecretCharacter : MonoBehaviour
{
    public NightController nightController;
    public Vector3[] officeLocations;
    public GameObject officeSecret;
    public bool appearAtRight;
    public float disappearSpeed = 10.0f;
    public int apperanceNumber;
    public bool isActive = false;

    private void Start()
    {
        // The night check runs a quarter second after Start instead of inside it, so currentNight
        // is read then.
        Invoke("CheckIfNightRequirementMet", 0.25f);
    }

    void CheckIfNightRequirementMet()
    {
        if (nightController.currentNight >= 3)
        {
            isActive = true;
            // apperanceNumber stays fixed for the scene. Each ChanceToAppear draws an integer from
            // 0 to 24 (the int max is exclusive), so a match is 1 in 25.
            apperanceNumber = Random.Range(0, 25);
        }
    }

    public void ChanceToAppear()
    {
        if (isActive)
        {
            if (Random.Range(0, 25) == apperanceNumber)
            {
                StartCoroutine(AppearAtOfficeDoor(appearAtRight));
            }
        }
    }

    /// <summary>
    /// The position is reset to officeLocations[0] after hiding, so the next appearance starts from
    /// the same spot.
    /// </summary>
    IEnumerator AppearAtOfficeDoor(bool slideRight)
    {
        officeSecret.SetActive(true);
        officeSecret.transform.position = officeLocations[0];
        yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
        if (slideRight)
        {
            while (officeSecret.transform.position.x < officeLocations[1].x)
            {
                officeSecret.transform.position += new Vector3(disappearSpeed, 0.0f, 0.0f) * Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            while (officeSecret.transform.position.x > officeLocations[1].x)
            {
                officeSecret.transform.position -= new Vector3(disappearSpeed, 0.0f, 0.0f) * Time.deltaTime;
                yield return null;
            }
        }
        officeSecret.SetActive(false);
        officeSecret.transform.position = officeLocations[0];
        StopCoroutine(AppearAtOfficeDoor(false));
    }
}
