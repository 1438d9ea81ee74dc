/*
 * Plays the splash sequence, then loads the menu. The jamLogo fades in over 2 s; after 1 s the
 * clip plays, and 0.4 s later the chalkLogo pops from 110% to full size in 0.09 s. After 2.5 s the
 * clip plays twice, 0.3 s apart, the credits appear, and MenuScene loads 4.4 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroSequence : MonoBehaviour
{
    public CanvasGroup creditsCanvasGroup;
    public Image jamLogo;
    public Image chalkLogo;

    private AudioSource source;

    public AudioClip clip;
    private void Start()
    {
        creditsCanvasGroup.alpha = 0;
        source = GetComponent<AudioSource>();
        // Hidden until the pop, so the logo appears only once the sound has started.
        chalkLogo.enabled = false;
        StartCoroutine(Intro());
    }

    private IEnumerator Intro()
    {
        float fadeIn = 2f;
        float timer = 0;
        jamLogo.color = Color.clear;
        while(timer < fadeIn)
        {
            timer += Time.deltaTime;
            jamLogo.color = Color.Lerp(Color.clear, Color.white, timer / fadeIn);
            yield return null;
        }
        jamLogo.color = Color.white;
        
        yield return new WaitForSeconds(1f);
        Vector3 bigScale = Vector3.one * 1.1f;
        // Scaled up before it is enabled, so its first visible frame is already at 110%.
        chalkLogo.transform.localScale = bigScale;
        source.PlayOneShot(clip);
        yield return new WaitForSeconds(0.4f);
        chalkLogo.enabled = true;
        timer = 0;
        float popTime = 0.09f;
        while(timer < popTime)
        {
            // Lerp runs before the timer advances, so the first frame shows the full 110%; the
            // loop can stop just short of 1, which the snap after the loop corrects.
            chalkLogo.transform.localScale = Vector3.Lerp(bigScale, Vector3.one, timer / popTime);
            timer += Time.deltaTime;
            yield return null;
        }
        chalkLogo.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(2.5f);

        source.PlayOneShot(clip);

        yield return new WaitForSeconds(0.3f);

        source.PlayOneShot(clip);

        creditsCanvasGroup.alpha = 1f;

        // Together with the next wait, the credits show for 4.4 s before the menu loads.
        yield return new WaitForSeconds(0.4f);

        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("MenuScene");
    }
}
