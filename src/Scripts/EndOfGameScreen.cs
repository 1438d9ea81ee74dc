/*
 * Runs the decision screen and its stamping sequence. Awake hides the screen and its three images.
 * Activate shows the screen and hides the normal buttons. ShowIDCard reveals the ID card, drops a
 * stamp from 120% to full size in time with the stamp sound, shows the decision icon and the
 * BobScreen panel, then starts the next day through TapeActionController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndOfGameScreen : MonoBehaviour
{
    public CanvasGroup normalButtonsGroup;

    public Image idCard;
    public Image decisionIcon;
    public Image stampImage;
    private CanvasGroup thisCanvasGroup;
    private AudioSource audioSource;
    public AudioClip showCard;
    public AudioClip stampCard;

    public BobScreen bobScreen;
    private void Awake()
    {
        thisCanvasGroup = GetComponent<CanvasGroup>();
        audioSource = GetComponent<AudioSource>();
        idCard.enabled = false;
        decisionIcon.enabled = false;
        stampImage.enabled = false;
        UpdateCanvasGroup(thisCanvasGroup, false);
    }

    public void Activate()
    {
        UpdateCanvasGroup(thisCanvasGroup, true);
        UpdateCanvasGroup(normalButtonsGroup, false);
    }

    public void UpdateCanvasGroup(CanvasGroup target, bool isActive)
    {
        // Alpha, interactable and blocksRaycasts change together, so a hidden group neither shows
        // nor catches clicks.
        target.alpha = isActive ? 1 : 0;
        target.interactable = isActive;
        target.blocksRaycasts = isActive;
    }

    public void ShowIDCard()
    {
        StartCoroutine(IdCardProcess());
    }

    private IEnumerator IdCardProcess()
    {
        idCard.enabled = true;
        audioSource.PlayOneShot(showCard);
        // wait a second
        yield return new WaitForSeconds(1f);
        Vector3 bigScale = new Vector3(1.2f, 1.2f, 1.2f);
        stampImage.transform.localScale = bigScale;
        stampImage.enabled = true;
        // Timing follows the stamp clip: for a 1 s clip the stamp waits 0.13 s and shrinks over
        // 0.1 s, landing about 0.23 s into the sound.
        float duration = stampCard.length * 0.1f;
        float timer = 0;
        audioSource.PlayOneShot(stampCard);
        yield return new WaitForSeconds(stampCard.length * 0.13f);
        while(timer < duration)
        {
            // Lerp runs before the timer advances, so the first frame shows the full 120%; the
            // stamp is hidden 0.05 s after the loop.
            stampImage.transform.localScale = Vector3.Lerp(bigScale, Vector3.one, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        decisionIcon.enabled = true;
        yield return new WaitForSeconds(0.05f);
        stampImage.enabled = false;
        yield return new WaitForSeconds(2f);
        // Activating the panel lets BobScreen.Start pick and show its line the first time the
        // panel is enabled.
        bobScreen.gameObject.SetActive(true);
        yield return new WaitForSeconds(4.5f);
        // Reloads the scene after a 4.5 s look at the panel; DayTracker's static count carries the
        // day number across.
        TapeActionController.instance.ANewDayDawns();
    }
}
