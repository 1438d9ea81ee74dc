/*
 * Plays the game scene's opening before playback. With the Colorful AnalogTV, Noise and TVVignette
 * effects off, it shows the start screen and the tape deck, plays the insert sound and shrinks the
 * tape to 95% over 1.5 seconds. It then hides the tape and waits out the clip, hides the start
 * screen, starts playback through the TapeActionController on the same object and turns the
 * effects on.
 */
using System.Collections;
using System.Collections.Generic;
using Colorful;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public AnalogTV tvEffect;
    public Noise noiseEffect;
    public TVVignette vignetteEffect;

    public GameObject tapeDeck;
    public Transform tape;
    public CanvasGroup startScreenGroup;
    private TapeActionController tapeController;

    private AudioSource audioSource;
    public AudioClip startTape;

    private void Awake()
    {
        // Effects stay off for the whole intro and come on only after playback starts.
        SetEffectState(false);

        audioSource = GetComponent<AudioSource>();
        tapeController = GetComponent<TapeActionController>();
        tapeDeck.SetActive(false);
        
        StartCoroutine(StartScene());
    }

    private void SetEffectState(bool isEnabled)
    {
        tvEffect.enabled = isEnabled;
        noiseEffect.enabled = isEnabled;
        vignetteEffect.enabled = isEnabled;
    }

    private IEnumerator StartScene()
    {
        startScreenGroup.alpha = 1;
        tapeDeck.SetActive(true);
        
        // ANIMATE THE TAPE?
        yield return new WaitForSeconds(0.5f);
        audioSource.PlayOneShot(startTape);
        Vector3 tapeScale = tape.localScale;
        Vector3 endScale = tapeScale * 0.95f;
        float duration = 1.5f;
        float timer = 0;
        while(timer < duration)
        {
            timer += Time.deltaTime;
            tape.localScale = Vector3.Lerp(tapeScale, endScale, timer / duration);
            yield return null;
        }

        tape.gameObject.SetActive(false);
        // Counted from the clip's start, this ends half a second after the clip: a 3 s clip gives
        // 1.5 + (3 - 1.5 + 0.5) = 3.5 s. A clip shorter than 1 s gives a negative wait, which
        // resumes on the next frame.
        yield return new WaitForSeconds(startTape.length - duration + 0.5f);
        startScreenGroup.alpha = 0;
        // The waits before this call give TapeActionController.Start time to build its character
        // list, which StartTape uses.
        tapeController.StartTape();
        SetEffectState(true);
    }
}
