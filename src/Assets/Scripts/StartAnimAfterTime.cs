/*
 * Turns on the given Animator after waitTime seconds, so an animator left disabled in the scene
 * starts late.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartAnimAfterTime : MonoBehaviour
{
    public float waitTime;
    public Animator animator;

    private void Start()
    {
        StartCoroutine(WaitThenStart());
    }

    private IEnumerator WaitThenStart()
    {
        yield return new WaitForSeconds(waitTime);
        animator.enabled = true;
    }
}
