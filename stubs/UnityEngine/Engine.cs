// Stand-in for the Unity engine, written for this project: the frame loop, coroutines and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Stand-in only: what the Unity player does each frame, called by the example and the tests.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<GameObject> pendingDestroy = new HashSet<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The objects of the scene, prefabs left out.</summary>
        public static IEnumerable<GameObject> sceneObjects => objects.Where(g => g.inScene).ToList();

        /// <summary>A fresh engine: no objects, no input, time at 0 and scale 1.</summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Physics.contacts.Clear();
            Input.Reset();
            Time.timeScale = 1;
            Time.time = 0;
            SceneManager.pending = null;
            Application.quit = false;
        }

        /// <summary>Plays frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0 && !Application.quit; i--) Step();
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    // Awake runs here at the next frame, for enabled and disabled scripts alike;
                    // Unity calls it as soon as the component is added to an active object.
                    Call(b, "Awake");
                }
                if (b.started || !b.enabled) continue;
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale != 0)
            {
                // FixedUpdate runs exactly once per frame here, before Update; Unity runs it on
                // its own fixed clock, zero or several times per frame.
                foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Call(b, "FixedUpdate");
                Physics.Step();
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!Alive(c.owner)) c.done = true;
                else if (c.wakeAt <= Time.time + 1e-5 && c.frame != frame) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Call(b, "LateUpdate");
            DestroyPending();
            Input.EndFrame();
            SceneManager.LoadPending();
            frame++;
        }

        static int frame;

        static List<MonoBehaviour> Live() => behaviours.Where(Alive).ToList();

        static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        internal static void DestroyPending()
        {
            foreach (GameObject g in pendingDestroy.ToList()) Remove(g);
            pendingDestroy.Clear();
        }

        static void Remove(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
            behaviours.RemoveAll(b => b.gameObject == g);
        }

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>Prints a script's exception, as Unity's console does.</summary>
        public static void Report(Exception e) => Console.WriteLine($"Exception: {e.GetType().Name}: {e.Message}");

        internal static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { Report(e); c.done = true; return; }
            c.frame = frame;
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled time since the engine was reset.</summary>
        internal static double time;
        /// <summary>
        /// A fixed 0.02 seconds times timeScale; Unity's deltaTime follows the real length of each
        /// frame.
        /// </summary>
        public static float deltaTime => Engine.frameTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Stand-in only: set by Quit; the example ends its run on it.</summary>
        public static bool quit;

        public static void Quit()
        {
            // Unlike Unity's player, which closes, this only prints and sets a flag.
            Console.WriteLine("Application.Quit");
            quit = true;
        }
    }
}
