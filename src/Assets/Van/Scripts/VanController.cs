/*
 * Drives a van across the scene to pick up a target and then shows the ID card on the end-of-game
 * screen. ActivateVan starts a coroutine that moves the van to its mirrored x position and hides
 * the target once within 5 units. It pauses for the door sound, then drives on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VanController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it holds the most recently awakened van, or null
    /// once that van is destroyed.
    /// </summary>
    public static VanController instance;
    public float moveSpeed = 100;

    public AudioClip vanDoor;
    bool hasGrabbedBob = false;
    EndOfGameScreen endOfGameScreen;
    AudioSource audioSource;

    private void Awake()
    {
        instance = this;    
        endOfGameScreen = FindObjectOfType<EndOfGameScreen>();
        audioSource = GetComponent<AudioSource>();
    }
    private void OnDestroy()
    {
        instance = null;
    }

    public void ActivateVan(BobController targetBob)
    {
        hasGrabbedBob = false;
        StartCoroutine(GoGetBob(transform.position, targetBob.transform));
    }

    IEnumerator GoGetBob(Vector3 startingPosition, Transform theBob)
    {
        Vector3 endPosition = startingPosition;
        // Mirrors x about zero: a van starting at x = -60 drives to x = 60, with y and z
        // unchanged.
        endPosition.x *= -1f;
        transform.position = startingPosition;
        audioSource.Play();
        while (transform.position != endPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, endPosition , moveSpeed * Time.deltaTime);

            if (!hasGrabbedBob)
            {
                float distance = Mathf.Abs(transform.position.x - theBob.position.x);
                if (distance < 5)
                {
                    hasGrabbedBob = true;
                    theBob.gameObject.SetActive(false);
                    audioSource.Stop();
                    audioSource.PlayOneShot(vanDoor);
                    // The van stays still while the door clip plays, because the loop does not
                    // resume until this wait ends.
                    yield return new WaitForSeconds(vanDoor.length);
                    audioSource.Play();
                }
            }
            yield return null;
        }
        audioSource.Stop();
        endOfGameScreen.ShowIDCard();
    }
}
