/*
 * Keeps the day count across scene loads: the first instance persists and becomes inst, and
 * destroying it clears inst and resets the count to zero.
 */
using UnityEngine;

public class DayTracker : MonoBehaviour
{
    public static DayTracker inst = null;
    /// <summary>
    /// Static, so the count survives scene reloads; TapeActionController increments it each
    /// playback.
    /// </summary>
    public static int TOTAL_DAY_COUNT;

    private void Awake()
    {
        if (inst == null)
        {
            DontDestroyOnLoad(gameObject);
            inst = this;
        }
    }
    
    private void OnDestroy()
    {
        if(inst == this)
        {
            inst = null;
            // handle resetting all values?
            DayTracker.TOTAL_DAY_COUNT = 0;
        }
    }
}
