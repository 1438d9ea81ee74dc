/*
 * Shows one random line from a text asset in upper case and flickers the panel image's alpha
 * between 0.8 and 1 at random intervals, forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BobScreen : MonoBehaviour
{
    public TextAsset textStrings;
    private Image image;
    private Text displayText;

    private void Start()
    {
        image = GetComponent<Image>();
        displayText = GetComponentInChildren<Text>();
        // Splitting on newline keeps any carriage returns, and a trailing newline adds an empty
        // entry that can be picked.
        var splitText = textStrings.text.Split('\n');
        var randomString = splitText[Random.Range(0, splitText.Length)];

        displayText.text = randomString.ToUpper();
        StartCoroutine(FlickerLight());
    }

    private IEnumerator FlickerLight()
    {
        // Captured once, so every flicker step changes only alpha and starts from the original
        // colour.
        Color baseColor = image.color;
        while (true)
        {
            Color newColor = baseColor;
            newColor.a = Random.Range(0.8f, 1.0f);
            image.color = newColor;
            yield return new WaitForSeconds(Random.Range(0.004f, 0.2f));
        }
    }
}
