// Stand-in for Unity: the frame loop, time, input, coroutines, destroying and scene loading. The host
// (the example or a test) holds keys in Input.held and calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        private class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static double clock;
        private static int frameCount;
        private static bool inFrame;
        private static string sceneToLoad;
        private static List<Routine> routines = new List<Routine>();
        private static List<(Object obj, double at)> doomed = new List<(Object, double)>();

        /// <summary>
        /// One frame of 1/60 s: Start, FixedUpdate and the physics step every 0.02 s of scaled time,
        /// Update, coroutines, animators, LateUpdate, then destroys and a scene load.
        /// </summary>
        public static void Frame() {
            inFrame = true;
            try { Steps(); } finally { inFrame = false; }
            if (sceneToLoad != null) { Load(sceneToLoad); }
        }

        private static void Steps() {
            frameCount++;
            // Every frame advances a fixed 1/60 s before scaling, unlike Unity, whose frame time
            // follows the real frame rate.
            Time.deltaTime = 1f / 60f * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour script in Running()) {
                if (!script.started && Runs(script)) { script.started = true; Send(script, "Start"); }
            }
            while (Time.fixedTime + Time.fixedDeltaTime <= clock + 1E-06) {
                Time.fixedTime += Time.fixedDeltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics2D.Step();
                Time.deltaTime = frameDelta;
            }
            Call("Update");
            foreach (Routine routine in routines.ToList()) {
                // As in Unity, a coroutine ends with its object's deactivation.
                if (!routine.owner.gameObject.activeInHierarchy) { routines.Remove(routine); } else if (routine.frame < frameCount && clock >= routine.wake - 1E-06) { Step(routine); }
            }
            foreach (Animator animator in Object.FindObjectsOfType<Animator>()) {
                if (animator.enabled) { animator.Tick(); }
            }
            Call("LateUpdate");
            foreach (var entry in doomed.Where(d => clock >= d.at - 1E-06).ToList()) {
                doomed.Remove(entry);
                Remove(entry.obj);
            }
            Input.before = new HashSet<KeyCode>(Input.held);
        }

        /// <summary>
        /// Sets a serialized field by name, as Unity's loader does from the scene file.
        /// </summary>
        public static T Set<T>(T target, params (string field, object value)[] fields) {
            foreach (var (field, value) in fields) {
                target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            }
            return target;
        }

        internal static IEnumerable<GameObject> All() { return roots.ToList().SelectMany(root => root.Hierarchy()); }

        private static List<MonoBehaviour> Running() { return Object.FindObjectsOfType<MonoBehaviour>().ToList(); }

        private static bool Runs(MonoBehaviour script) { return script && script.enabled && script.gameObject.activeInHierarchy; }

        private static void Call(string method) {
            foreach (MonoBehaviour script in Running()) {
                if (script.started && Runs(script)) { Send(script, method); }
            }
        }

        internal static void Send(object target, string method, params object[] args) {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds counts scaled time.
        private static void Step(Routine routine) {
            routine.frame = frameCount;
            if (!routine.body.MoveNext()) { routines.Remove(routine); return; }
            routine.wake = routine.body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        internal static void Destroy(Object obj, float t) { doomed.Add((obj, clock + t)); }

        /// <summary>
        /// No OnDestroy message is sent to the scripts destroyed here, unlike Unity, which calls
        /// OnDestroy on them.
        /// </summary>
        private static void Remove(Object obj) {
            if (obj is Component component) { component.gameObject.components.Remove(component); component.destroyed = true; return; }
            var go = (GameObject)obj;
            if (go.destroyed) { return; }
            go.transform.parent?.children.Remove(go.transform);
            roots.Remove(go);
            foreach (GameObject part in go.Hierarchy()) {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static void LoadScene(string name) {
            if (inFrame) { sceneToLoad = name; } else { Load(name); }
        }

        private static void Load(string name) {
            sceneToLoad = null;
            roots.ToList().ForEach(Remove);
            routines.Clear();
            doomed.Clear();
            SceneManager.Build(name);
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float time { get { return (float)Engine.clock; } }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, DownArrow, LeftControl, LeftAlt }

    /// <summary>
    /// The arrows make the axes, left Ctrl is Fire1 and left Alt is Fire2, as in Unity's defaults.
    /// </summary>
    public static class Input {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

        /// <summary>
        /// Gives -1, 0 or 1 at once, unlike Unity's keyboard axes, which ramp by sensitivity and
        /// gravity. Any name other than Horizontal reads the up and down arrows, where Unity throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) {
            return axisName == "Horizontal" ? Axis(KeyCode.LeftArrow, KeyCode.RightArrow) : Axis(KeyCode.DownArrow, KeyCode.UpArrow);
        }

        private static float Axis(KeyCode negative, KeyCode positive) {
            return (held.Contains(positive) ? 1f : 0f) - (held.Contains(negative) ? 1f : 0f);
        }

        /// <summary>
        /// Any name other than Fire1 reads left Alt, where Unity throws for a button that is not
        /// set up.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains(buttonName == "Fire1" ? KeyCode.LeftControl : KeyCode.LeftAlt); }

        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
    }

    public static class Debug {
        /// <summary>
        /// Writes to standard output, while Unity writes to its console and log file.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application {
        public static event Action quitting;

        public static void Quit() { quitting?.Invoke(); }
    }

    public static class Screen {
        /// <summary>
        /// A fixed 1920 by 1080, unlike Unity, which reports the real window or screen size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        /// <summary>
        /// The host's builders, by scene name: each makes that scene's objects.
        /// </summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene active;

        public static Scene GetActiveScene() { return active; }

        // Unity loads at the end of the frame; outside a frame the host is loading, so at once.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        internal static void Build(string sceneName) {
            active.name = sceneName;
            builders[sceneName]();
        }
    }
}
