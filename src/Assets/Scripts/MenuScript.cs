/*
 * Wires the menu buttons: each click plays the click sound and, after the clip's full length,
 * loads GameScene or quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip buttonClick;

    public Button menuButton;
    public Button exitButton;
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        menuButton.onClick.AddListener(StartGame);
        exitButton.onClick.AddListener(ExitGame);
    }

    public void ExitGame()
    {
        StartCoroutine(WaitThenQuit());
    }

    public void StartGame()
    {
        StartCoroutine(WaitThenStart());        
    }

    private IEnumerator WaitThenQuit()
    {
        audioSource.PlayOneShot(buttonClick);
        // Waiting the clip's length lets the click finish before quitting cuts it off.
        yield return new WaitForSeconds(buttonClick.length);
        Application.Quit();
    }

    private IEnumerator WaitThenStart()
    {
        audioSource.PlayOneShot(buttonClick);
        // Each click starts its own coroutine, so two clicks within the clip's length each load
        // the scene.
        yield return new WaitForSeconds(buttonClick.length);
        SceneManager.LoadScene("GameScene");    
    }
}
