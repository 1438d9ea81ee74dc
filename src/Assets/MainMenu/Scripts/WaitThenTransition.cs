/*
 * On start, waits waitTime seconds of scaled game time, then loads the scene named by sceneToLoad,
 * replacing the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitThenTransition : MonoBehaviour
{
    public float waitTime = 4f;
    public string sceneToLoad = "MenuScene";
    void Start()
    {
        StartCoroutine(WaitThenChange());
    }

    IEnumerator WaitThenChange()
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(sceneToLoad);   
    }
}
