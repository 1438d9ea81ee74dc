/*
 * Flashes a UI button's image between white and red every half second while the button is
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHighlight : MonoBehaviour
{
    private Image buttonImage;
    private Button button;
    /// <summary>
    /// Starting at 3 delays the first flash by three seconds of interactable time; the timer
    /// pauses, keeping its value, while the button is disabled.
    /// </summary>
    private float timer = 3f;
    private float duration = 0.5f;

    private void Start()
    {
        buttonImage = GetComponent<Image>();
        button = GetComponent<Button>();
    }
    private void Update()
    {
        if(button.interactable)
        {
            if(timer <= 0)
            {
                buttonImage.color = buttonImage.color == Color.white ? Color.red : Color.white;
                timer = duration;
            }
            timer -= Time.deltaTime;
        }
    }
}
