/*
 * Coordinates one day of playback and the decision after it. Start finds the end screen and every
 * character and marks one at random as special. StartTape advances the day, disables the end
 * button and starts every character's route. Update polls until all of them report finished, then
 * enables the button. Clicking it plays chatter, shows the end screen and makes the characters
 * clickable; GoGoGo changes the audio once one is picked, and ANewDayDawns reloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TapeActionController : MonoBehaviour
{
    public static TapeActionController instance;

    public Text dayDisplay;
    public Button showEndOfGame;
    private EndOfGameScreen endOfGameScreen;
    private List<BobController> allBobs;
    private bool isTapeRunning;
    private AudioSource audioSource;
    public AudioClip chatter;
    public AudioClip goClip;
    public AudioClip ding;
    public AudioClip ambient;


    private void Awake()
    {
        instance = this;
        dayDisplay.enabled = false;
        audioSource = GetComponent<AudioSource>();
    }

    private void OnDestroy()
    {
        instance = null;
    }
    
    void Start()
    {
        endOfGameScreen = FindObjectOfType<EndOfGameScreen>();
        allBobs = FindObjectsOfType<BobController>().ToList();
        // Integer Range excludes the count, so any index can be drawn; the scene needs at least
        // one character.
        int specialBobIndex = UnityEngine.Random.Range(0, allBobs.Count);
        allBobs[specialBobIndex].MakeSpecial();
        showEndOfGame.onClick.AddListener(EndOfTape);
    }

    private void UpdateDayCountUI()
    {
        dayDisplay.enabled = true;
        dayDisplay.text = $"Day {DayTracker.TOTAL_DAY_COUNT}";
    }

    public void StartTape()
    {
        StartCoroutine(StartupSounds());
        // Incremented before the label update, so the first playback after the count resets shows
        // Day 1.
        DayTracker.TOTAL_DAY_COUNT += 1;
        UpdateDayCountUI();
        // AllowClick(false) shows each shadow, but StartTapeProcess just after hides it again and
        // stops the highlight coroutine.
        UpdateInteractionStates(false);
        // play the tape
        allBobs.ForEach(other =>
        {
            other.StartTapeProcess();
        });
        isTapeRunning = true;
    }

    private IEnumerator StartupSounds()
    {
        audioSource.PlayOneShot(ding);
        // The ambient clip starts once the ding has finished.
        yield return new WaitForSeconds(ding.length);
        audioSource.PlayOneShot(ambient);
    }

    private void UpdateInteractionStates(bool isDecisionTime)
    {
        showEndOfGame.interactable = isDecisionTime;
        // Only the off state goes to the characters; at decision time just the button is enabled,
        // and the characters become clickable in EndOfTape.
        if(!isDecisionTime)
        {
            allBobs.ForEach(bob =>
            {
                bob.AllowClick(false);
            });
        }
    }

    public void EndOfTape()
    {
        audioSource.PlayOneShot(chatter);
        endOfGameScreen.Activate();
        allBobs.ForEach(bob =>
        {
            bob.AllowClick(true);
        });
    }
    public void GoGoGo()
    {
        // Stop cuts the ambient and chatter one-shots before the go clip plays.
        audioSource.Stop();
        audioSource.PlayOneShot(goClip);
    }
    private void Update()
    {
        if(isTapeRunning)
        {
            // check all bobs to see if they are done
            int finishedCount = allBobs.FindAll(bob => bob.IsFinished()).Count;
            
            if(finishedCount == allBobs.Count)
            {
                // Cleared first, so the end button is enabled and the message logged only once per
                // playback.
                isTapeRunning = false;
                UpdateInteractionStates(true);
                Debug.Log("TAPE DONE");
            }
        }
    }

    public void ANewDayDawns()
    {
        // Reloading the scene picks a new special character and new routes, while the persistent
        // DayTracker keeps the day count.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
