/*
 * Runs the game-over screen: it restores normal time, volume and cursor, loops static textures
 * every 0.03 seconds, and counts timeOnScreen down before loading the MainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public RawImage deathStatic;
    public Texture2D[] staticFrames;
    public float timeOnScreen = 10;

    void Start()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.None;

        StartCoroutine(DeathStaticAnimation(0.03f));
    }

    private void Update()
    {
        // timeOnScreen drops by frame time; once it reaches 0 the load is requested on each Update
        // until the scene changes.
        if (timeOnScreen > 0)
            timeOnScreen -= 1 * Time.deltaTime;
        else if (timeOnScreen <= 0)
            SceneManager.LoadScene("MainMenu");

        if (!Application.isMobilePlatform)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // Enter skips the wait by leaving only 0.01 seconds, so the menu loads within a
                // frame or two.
                timeOnScreen = 0.01f;
            }
        }
    }

    IEnumerator DeathStaticAnimation(float delay)
    {
        int currentFrame = 0;

        deathStatic.texture = staticFrames[currentFrame];

        while (currentFrame < (staticFrames.Length - 1))
        {
            yield return new WaitForSeconds(delay);
            currentFrame++;

            deathStatic.texture = staticFrames[currentFrame];
        }

        currentFrame = staticFrames.Length - 1;
        deathStatic.texture = staticFrames[currentFrame];

        yield return new WaitForSeconds(delay);
        StartCoroutine(DeathStaticAnimation(0.03f));
    }
}
