/*
 * Plays the AudioSource's clip 20 seconds after Start and then again at random gaps, forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomBobAfterTime : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip clip;

    private void Start()
    {
        StartCoroutine(RandomTiming());    
    }

    private IEnumerator RandomTiming(bool firstTime=true)
    {
        if(firstTime)
        {
            yield return new WaitForSeconds(20f);
        }
        else
        {
            // Integer Range excludes the max, so gaps are 5 to 14 whole seconds.
            int seconds = Random.Range(5, 15);
            yield return new WaitForSeconds(seconds);
        }
        audioSource.Play();
        // Each coroutine starts the next one and then ends, so only one wait is pending at a time.
        StartCoroutine(RandomTiming(false));
    }
}
