/*
 * Picks one random line from a text asset in Awake and writes that same line to every listed Text,
 * so all clue displays agree.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Clue : MonoBehaviour
{
    public TextAsset textStrings;
    public List<Text> clueTextTargets;

    private void Awake()
    {
        // pick a random value from the input textasset
        var splitText = textStrings.text.Split('\n');
        // Every entry can be picked, including an empty one after a trailing newline.
        var randomString = splitText[Random.Range(0, splitText.Length)];
        clueTextTargets.ForEach(element =>
        {
            element.text = randomString;
        });
    }
}
