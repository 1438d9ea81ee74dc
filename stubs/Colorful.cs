// Stands in for Colorful's image effects: plain behaviours that GameController switches on and off.
using UnityEngine;

namespace Colorful
{
    /// <summary>
    /// Empty here, unlike Colorful's effects, which render.
    /// </summary>
    public class BaseEffect : MonoBehaviour
    {
    }

    public class AnalogTV : BaseEffect
    {
    }

    public class Noise : BaseEffect
    {
    }

    public class TVVignette : BaseEffect
    {
    }
}
