/*
 * After initialWait seconds, lowers the attached AudioSource's volume linearly from 1 to 0 over
 * fadeTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOverTime : MonoBehaviour
{
    private AudioSource audioSource;
    public float initialWait;
    public float fadeTime;
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(Fade());
    }

    private IEnumerator Fade()
    {
        yield return new WaitForSeconds(initialWait);
        // volume from 1 to 0
        float timer = 0;
        while(timer < fadeTime)
        {
            timer += Time.deltaTime;
            // Example: fadeTime 2 and timer 0.5 give volume 0.75; the fade starts at 1 whatever
            // the volume was before.
            audioSource.volume = 1f - timer / fadeTime;
            yield return null;
        }
        // Sets exactly 0 because the last frame can overshoot; with fadeTime 0 the loop is skipped
        // entirely.
        audioSource.volume = 0f;
    }
}
