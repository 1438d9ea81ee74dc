// Stands in for Unity's UI, events and event system: Text, Image, Button, UnityEvent, and a click as a pointer would give it.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public static class EventSystem
    {
        public static void Click(GameObject target)
        {
            var button = target.GetComponent<UI.Button>();
            if (button == null)
            {
                target.components.OfType<MonoBehaviour>().ToList().ForEach(b => PlayerLoop.Call(b, "OnMouseDown"));
            }
            else if (button.interactable && Groups(target.transform).All(g => g.interactable))
            {
                // A disabled Button still fires here, unlike Unity, which ignores clicks on a
                // Button that is not enabled.
                button.onClick.Invoke();
            }
        }

        private static System.Collections.Generic.IEnumerable<CanvasGroup> Groups(Transform t)
        {
            return t == null ? Enumerable.Empty<CanvasGroup>() : Groups(t.parent).Concat(t.gameObject.components.OfType<CanvasGroup>());
        }
    }
}
