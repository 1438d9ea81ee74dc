/*
 * Labels the attached Text with "BOB #" and a random number from 100 to 999 when the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelGenerator : MonoBehaviour
{
    private Text label;

    private void Awake()
    {
        label = GetComponent<Text>();
        int randomVal = Random.Range(100, 1000);
        label.text = $"BOB #{randomVal} ";
    }
}
