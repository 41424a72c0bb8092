/*
 * Holds the shared state of a path-walking character. Wrappers such as AI_Principal read and write
 * its timers, path index and camera id, and CameraController uses cameraId and currentPathId to
 * choose a sprite from characterOnCameras. Start overwrites any moveSpeed set in the inspector
 * with the value from the aggression pref.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterAI : MonoBehaviour
{
    [Tooltip("This character's sprites when they appear on different cameras.")]
    public GameObject[] characterOnCameras;
    public AudioSource soundSource;
    public AudioClip[] movementSounds;
    /// <summary>
    /// Indexed by aiLevel, so levels 1 to 10 need at least 11 entries; each wait is drawn between
    /// the min and max for the level.
    /// </summary>
    public float[] minWaitTimes;
    public float[] maxWaitTimes;
    public float moveTime;
    [Tooltip("The speed that this character moves at. This is affected by the 'Character Aggression' setting.")]
    public float moveSpeed;
    [Range(1.0f, 10f), Tooltip("The AI level of this character. 1 = Very Easy, 10 = Very Hard.")]
    public int aiLevel;
    [Tooltip("The id of the camera that this character is currently on.")]
    public int cameraId;
    [Tooltip("The path this character takes to the player's office. Example: CAM 3 -> CAM 8 -> CAM 5 -> Office (YOU).")]
    public List<int> movementPath;
    /// <summary>
    /// Indexes both movementPath and characterOnCameras, so each path step needs a matching sprite;
    /// -1 means no step taken yet.
    /// </summary>
    public int currentPathId;

    public bool isActive = false;

    private void Start()
    {
        if (PlayerPrefs.GetString("Setting_AggressionLevel") == "LOW")
        {
            moveSpeed = 0.5f;
        }
        else if (PlayerPrefs.GetString("Setting_AggressionLevel") == "MODERATE")
        {
            moveSpeed = 1f;
        }
        else if (PlayerPrefs.GetString("Setting_AggressionLevel") == "HIGH")
        {
            moveSpeed = 1.3f;
        }
        else if (PlayerPrefs.GetString("Setting_AggressionLevel") == "EXTREME")
        {
            moveSpeed = 1.7f;
        }
        else
        {
            moveSpeed = 1f;
        }
    }
}
