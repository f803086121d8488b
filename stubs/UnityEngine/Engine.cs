// Stand-in for the Unity engine (not Unity itself): the frame loop, scene loading, time, input, screen, prefs and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // What Unity's player does each frame; the host drives it.
    public static class Engine
    {
        /// <summary>
        /// Every frame advances a fixed 0.02 s of game time here, unlike Unity, whose frames last
        /// as long as real time takes.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static List<GameObject> scene = new List<GameObject>();
        public static List<string> log = new List<string>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Reset()
        {
            scene.Clear(); log.Clear(); destroyQueue.Clear(); coroutines.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; AudioSettings.dspTime = 0;
            Application.quitting = false;
            SceneManager.pending = -1;
            Input.Clear();
        }

        // Takes a prefab out of the scene: an asset, kept across scene loads and found by no Find.
        public static GameObject MakeAsset(GameObject g) { scene.Remove(g); return g; }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            string key = b.GetType().FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // As in Unity, an exception in a script is logged and the frame goes on.
            try { if (m != null && m.GetParameters().Length == args.Length) m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed) list.Add((MonoBehaviour)c);
            return list;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Running())
                if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            // As in Unity, an exception in a coroutine is logged and ends that coroutine.
            try { if (!c.routine.MoveNext()) { c.done = true; return; } }
            catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); c.done = true; return; }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, null included, waits one frame; Unity's other
            // yield instructions, such as WaitForEndOfFrame, get no timing of their own here.
            c.resumeAt = Time.time + (w != null ? w.seconds : 0);
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            AudioSettings.dspTime += FrameTime;
            foreach (MonoBehaviour b in Running())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            Triggers();
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frame && Time.time >= c.resumeAt) { Advance(c); if (c.done) coroutines.Remove(c); }
            Each("LateUpdate");
            // Two GUI passes a frame, as Unity's event and repaint passes: a click is seen by the first one,
            // and the second one is what is drawn.
            for (int pass = 0; pass < 2; pass++) { GUI.BeginFrame(); Each("OnGUI"); GUI.clickText = null; }
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (Time.time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            if (SceneManager.pending >= 0 && SceneManager.pendingFrame < frame) LoadPending();
        }

        // The least of physics the scripts need: a trigger calls OnTriggerEnter on its object's behaviours when
        // another object's position comes into its box.
        static void Triggers()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject g in scene)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is Collider) all.Add((Collider)c);
            foreach (Collider t in all)
            {
                if (!t.isTrigger) continue;
                List<Collider> now = all.FindAll(o => !o.isTrigger && o.gameObject != t.gameObject && t.Contains(o.transform.position));
                foreach (Collider o in now)
                    if (!t.inside.Contains(o))
                        foreach (MonoBehaviour b in Running()) if (b.gameObject == t.gameObject) Call(b, "OnTriggerEnter", o);
                t.inside = now;
            }
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            o.destroyed = true;
            GameObject g = o as GameObject;
            if (!ReferenceEquals(g, null))
            {
                scene.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        static void LoadPending()
        {
            int level = SceneManager.pending;
            SceneManager.pending = -1;
            foreach (GameObject g in scene.ToArray())
                if (!g.keep) DestroyNow(g);
            List<GameObject> kept = new List<GameObject>(scene);
            SceneManager.sceneBuilder(level);
            foreach (GameObject g in kept)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, "OnLevelWasLoaded", level);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static bool quitting;
        /// <summary>
        /// Only sets a flag that the host polls, whereas Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { quitting = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// Only logged; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.log.Add(message == null ? "Null" : message.ToString()); }
    }

    /// <summary>
    /// Far fewer keys than Unity's KeyCode, so the host's key command rejects any other name.
    /// </summary>
    public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow, DownArrow, LeftArrow, RightArrow }

    // The host sets what is pressed for a frame; the scripts read it.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static bool mouseDown, mouseHeld, mouseUp;
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static void Clear() { keysDown.Clear(); keysHeld.Clear(); mouseDown = mouseHeld = mouseUp = false; }
    }

    // Prefs kept in a plain text file, one "kind key value" a line, so progress survives a restart.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split(' ');
                if (p.Length < 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                if (p[0] == "int") values[key] = int.Parse(v);
                else if (p[0] == "float") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add((kv.Value is int ? "int " : kv.Value is float ? "float " : "string ") + Uri.EscapeDataString(kv.Key) + " "
                    + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture)));
            // The whole file is rewritten on every Set, whereas Unity writes prefs to disk on Save
            // or on quit.
            File.WriteAllLines(file, lines);
        }

        static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers how each scene is built; as in Unity, the scene loads in the next frame.
        public static Action<int> sceneBuilder;
        internal static int pending = -1, pendingFrame;
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; pendingFrame = Engine.frame; }
    }
}
