// Stand-in for the Unity engine's player loop (UnityEngine): scene loading, the frame loop, coroutines, the clock and input.
// A scene is built by a method registered in Application.scenes under its name; the first one registered is level 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static readonly OrderedDictionary<string, Action> scenes = new OrderedDictionary<string, Action>();
        public static bool quit;
        private static string loading;
        private static bool starting;
        private static int frame;
        private static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static List<(IEnumerator routine, float until, int frame)> waiting = new List<(IEnumerator, float, int)>();

        /// <summary>
        /// The scene is loaded at the start of the next Frame and nothing is returned, unlike
        /// Unity, which returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(string name)
        {
            loading = name;
        }

        public static void LoadLevel(int index)
        {
            loading = scenes.GetAt(index).Key;
        }

        /// <summary>
        /// Only logs and sets the quit flag here, whereas Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("quit");
            quit = true;
        }

        // One frame: the scene asked for is loaded first, then Start, FixedUpdate, Update, coroutines and LateUpdate.
        public static void Frame()
        {
            if (loading != null)
                Load();
            if (starting)
                scripts.ForEach(s => Call(s, "Start"));
            starting = false;
            scripts.ForEach(s => Call(s, "FixedUpdate"));
            scripts.ForEach(s => Call(s, "Update"));
            foreach (var w in waiting.ToArray())
                if (w.frame < frame && Time.time >= w.until)
                {
                    waiting.Remove(w);
                    Run(w.routine);
                }
            scripts.ForEach(s => Call(s, "LateUpdate"));
            frame++;
            Time.time += Time.deltaTime;
        }

        private static void Load()
        {
            Debug.Log("scene " + loading);
            GameObject.scene.Clear();
            waiting.Clear();
            Time.levelLoadTime = Time.time;
            scenes[loading]();
            loading = null;
            scripts = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            scripts.ForEach(s => Call(s, "Awake"));
            starting = true;
        }

        // Calls a script's method by name, as Unity does; one that returns IEnumerator is started as a coroutine.
        internal static bool Call(object script, string method)
        {
            // GetMethod finds only public methods, unlike Unity, which also calls private Awake,
            // Start, Update and other message methods.
            var m = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (m != null && m.Invoke(script, null) is IEnumerator routine)
                Run(routine);
            return m != null;
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time;
        internal static float levelLoadTime;

        /// <summary>
        /// A fixed step here, so each Frame advances Time.time by 0.02 at timeScale 1, unlike
        /// Unity, where it is the measured frame time.
        /// </summary>
        public static float deltaTime
        {
            get { return fixedDeltaTime * timeScale; }
        }

        public static float timeSinceLevelLoad
        {
            get { return time - levelLoadTime; }
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(Enum.Parse<KeyCode>(name, true));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + message);
        }
    }
}
