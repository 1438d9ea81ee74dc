/*
 * Plays clickClip once on this object's AudioSource each time the attached Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayClip : MonoBehaviour
{
    private Button thisButton;
    public AudioClip clickClip;
    private void Start()
    {
        thisButton = GetComponent<Button>();
        thisButton.onClick.AddListener(PlaySound);    
    }

    private void PlaySound()
    {
        // play the clip
        GetComponent<AudioSource>().PlayOneShot(clickClip);
    }
}
