// Stands in for the Unity engine: the frame loop, time, input, quitting and stored preferences.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts frame by frame as Unity does; the host calls Frame.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeTime;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// A scene load waits, or objects of the scene have not started yet.
        /// </summary>
        public static bool loading => SceneManager.pendingIndex != null || Live().Any(c => !c.started && Enabled(c));

        /// <summary>
        /// Loading, or coroutines still run.
        /// </summary>
        public static bool busy => loading || routines.Any();

        /// <summary>
        /// A fresh world, as when the program starts.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            Input.buttonsDown.Clear();
            PlayerPrefs.values.Clear();
            SceneManager.Reset();
            Application.Reset();
        }

        /// <summary>
        /// One frame: Awake, Start, Update, coroutines, then a pending scene load.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (var component in Live().Where(c => !c.awoken))
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (var component in Live().Where(c => !c.started && Enabled(c)))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (var component in Live().Where(c => c.started && Enabled(c)))
            {
                Call(component, "Update");
            }
            foreach (var routine in routines.ToList().Where(r => r.frame < Time.frameCount && r.wakeTime <= Time.time))
            {
                Step(routine);
            }
            Input.buttonsDown.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Calls the most derived declaration of a method, private ones too, as Unity calls its messages.
        /// </summary>
        internal static void Call(Component component, string methodName)
        {
            for (var type = component.GetType(); type != null && !component.gameObject.destroyed; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void Destroy(GameObject gameObject)
        {
            foreach (var destroyed in objects.Where(o => IsUnder(o.transform, gameObject)).ToList())
            {
                destroyed.destroyed = true;
                objects.Remove(destroyed);
            }
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad.
        /// </summary>
        internal static void Unload()
        {
            foreach (var gameObject in objects.Where(o => !Root(o.transform).gameObject.kept).ToList())
            {
                Destroy(gameObject);
            }
        }

        // Runs a coroutine to its next yield; null waits a frame, WaitForSeconds that much game time
        private static void Step(Routine routine)
        {
            if (routine.owner.gameObject.destroyed || !routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = Time.frameCount;
            routine.wakeTime = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        // Components of active objects in the order they were made
        private static List<Component> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        private static bool Enabled(Component component)
        {
            return !(component is Behaviour behaviour) || behaviour.enabled;
        }

        private static bool IsUnder(Transform transform, GameObject gameObject)
        {
            return transform != null && (transform.gameObject == gameObject || IsUnder(transform.parent, gameObject));
        }

        private static Transform Root(Transform transform)
        {
            return transform.parent == null ? transform : Root(transform.parent);
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        /// <summary>
        /// The host presses a button for the next frame.
        /// </summary>
        public static void PressButton(string buttonName)
        {
            buttonsDown.Add(buttonName);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            quitting = null;
        }
    }

    /// <summary>
    /// Kept in memory while the program runs.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out var value) ? (string)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out var value) ? (int)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }
}
