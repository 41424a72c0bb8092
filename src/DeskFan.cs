/*
 * Loops a sprite animation on a desk fan, showing each of fanSprites in turn for frameDelay
 * seconds and then starting over from the first, until ShutOffFan stops it along with the attached
 * audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeskFan : MonoBehaviour
{
    public SpriteRenderer fanRenderer;
    public Sprite[] fanSprites;
    public float frameDelay = 0.1f;
    private void Start()
    {
        StartCoroutine(AnimateFan());
    }

    IEnumerator AnimateFan()
    {
        int currentFrame = 0;

        fanRenderer.sprite = fanSprites[currentFrame];

        while (currentFrame < fanSprites.Length - 1)
        {
            yield return new WaitForSeconds(frameDelay);
            currentFrame++;

            fanRenderer.sprite = fanSprites[currentFrame];
        }

        currentFrame = fanSprites.Length - 1;
        fanRenderer.sprite = fanSprites[currentFrame];

        yield return new WaitForSeconds(frameDelay);
        // A new coroutine restarts the cycle and this one then ends, so only one runs at a time.
        StartCoroutine(AnimateFan());
    }

    public void ShutOffFan()
    {
        StopAllCoroutines();
        GetComponent<AudioSource>().Stop();
        enabled = false;
    }
}
