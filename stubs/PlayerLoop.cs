// Stands in for the Unity engine's player loop and scene loading, and prints lines in place of its screen and speakers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static TextWriter output = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;
        private static bool building;

        /// <summary>
        /// Time advances by a fixed step, 1/60 s by default, unlike Unity, where deltaTime is
        /// measured from real frame time.
        /// </summary>
        public static void Frame(float step = 1f / 60)
        {
            if (SceneManagement.SceneManager.pending != null)
            {
                Load(SceneManagement.SceneManager.pending);
            }
            frameCount++;
            Time.deltaTime = step;
            Time.time += step;
            foreach (var c in Live().Where(c => !c.started).ToList())
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (var c in Live().ToList())
            {
                Call(c, "Update");
            }
            foreach (var r in routines.ToList().Where(r => r.frame < frameCount && Time.time >= r.until))
            {
                if (routines.Contains(r))
                {
                    Advance(r);
                }
            }
            Input.down.Clear();
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !Application.hasQuit; i++)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
            Frame();
        }

        public static void Show()
        {
            foreach (var o in objects.Where(o => o.activeInHierarchy))
            {
                output.WriteLine(string.Join("; ", o.components.Select(Describe).Where(d => d != null).Prepend($"{o.name} {o.transform.position}")));
            }
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Destroy);
            routines.Clear();
            SceneManagement.SceneManager.pending = null;
            Application.hasQuit = false;
        }

        internal static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            // Any yield other than WaitForSeconds waits one frame here, unlike Unity, where
            // yielding a nested IEnumerator waits until it finishes.
            r.until = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static void Awaken(GameObject root)
        {
            if (building || !root.activeInHierarchy)
            {
                return;
            }
            foreach (var c in root.transform.Tree().SelectMany(t => t.gameObject.components).Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Call(c, "Awake");
            }
        }

        internal static void Call(Component c, string method)
        {
            var found = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // Exceptions from Start, Update and the rest propagate to the caller here, while Unity
            // logs an exception thrown in such a callback and carries on.
            found?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static IEnumerable<Component> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => c is not Behaviour b || b.enabled);
        }

        private static void Load(string scene)
        {
            SceneManagement.SceneManager.pending = null;
            foreach (var o in objects.Where(o => !Root(o).kept).ToList())
            {
                Destroy(o);
            }
            SceneManagement.SceneManager.active = scene;
            output.WriteLine($"scene {scene}");
            building = true;
            SceneManagement.SceneManager.builders[scene]();
            building = false;
            objects.ToList().ForEach(Awaken);
        }

        private static GameObject Root(GameObject o)
        {
            return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
        }

        private static void Destroy(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
            o.components.Where(c => c.awoken).ToList().ForEach(c => Call(c, "OnDestroy"));
        }

        private static string Describe(Component c)
        {
            string on = c is Behaviour b && !b.enabled ? "off " : "";
            return c switch
            {
                UI.Text t => $"{on}text \"{t.text}\"",
                UI.Image i => $"{on}image {i.color}{i.sprite?.name.Insert(0, " ")}",
                SpriteRenderer s => $"{on}sprite {s.color}{s.sprite?.name.Insert(0, " ")}{(s.flipX ? " flipped" : "")}",
                CanvasGroup g => $"alpha {g.alpha}",
                UI.Button button => button.interactable ? "clickable" : "not clickable",
                Animator a => $"{on}animator {a.lastTrigger}",
                AudioSource a => $"volume {a.volume:0.##}",
                Colorful.BaseEffect e => $"{on}{e.GetType().Name}",
                _ => null
            };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;
        internal static string active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
