// Stand-in for the engine's player loop (no Unity counterpart): scenes, frames, waking, destroying, input feed, reset.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Simulation
    {
        /// <summary>The fixed frame length in unscaled seconds.</summary>
        public const float Step = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> presses = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static string pendingLevel;
        internal static int frame, cloning;
        internal static double gameTime;
        internal static string levelName = "";

        /// <summary>True while a scene builder runs: what it makes wakes after it returns.</summary>
        public static bool Building { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every printed line (Debug.Log, opened addresses, ads, analytics).</summary>
        public static List<string> Printed { get; } = new List<string>();

        public static void Print(string line)
        {
            Console.WriteLine(line);
            Printed.Add(line);
        }

        /// <summary>Scene builders by name; the registration order gives the level index.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>Application.LoadLevel: the scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            if (scenes.ContainsKey(name)) pendingLevel = name;
            else Print("Scene " + name + " is not built");
        }

        /// <summary>Destroys all but DontDestroyOnLoad objects, builds the scene, wakes it and tells the survivors.</summary>
        public static void LoadNow(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) { Print("Scene " + name + " is not built"); return; }
            pendingLevel = null;
            foreach (GameObject go in GameObject.SceneObjects)
                if (go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            var survivors = GameObject.SceneObjects.ToList();
            levelName = name;
            Building = true;
            try { build(); }
            finally { Building = false; }
            foreach (GameObject go in GameObject.SceneObjects) WakeObject(go, false);
            int index = sceneOrder.IndexOf(name);
            foreach (GameObject go in survivors)
                if (go && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awake && !mb.destroyed) mb.Send("OnLevelWasLoaded", index);
        }

        /// <summary>Marks a root and its hierarchy as a template: not in the scene, never woken, updated or found.</summary>
        public static void MakePrefab(GameObject root) { root.prefabRoot = true; }

        /// <summary>Runs frames of Step seconds for that long (unscaled, so it ends while paused too).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(seconds > 0 ? 1 : 0, (int)Math.Round(seconds / Step));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>One frame: physics, Start, Update, coroutines, end-of-frame coroutines, destroys, level load.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            gameTime += Time.deltaTime;
            Time.realtimeSinceStartup += Step;
            Input.BeginFrame();
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Scripts())
                if (Running(mb) && !mb.started) { mb.started = true; mb.Send("Start"); }
            foreach (Action press in presses.ToArray())
            {
                try { press(); }
                catch (Exception e) { MonoBehaviour.LogException(e); }
            }
            presses.Clear();
            foreach (MonoBehaviour mb in Scripts())
                if (Running(mb) && mb.started) mb.Send("Update");
            foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(false)) c.Advance();
            foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(true)) c.Advance();
            coroutines.RemoveAll(c => c.done);
            var due = destroys.Where(d => d.Value <= gameTime).ToList();
            destroys.RemoveAll(d => d.Value <= gameTime);
            foreach (var d in due) DestroyNow(d.Key);
            if (pendingLevel != null) LoadNow(pendingLevel);
            Input.EndFrame();
        }

        static List<MonoBehaviour> Scripts()
        {
            return GameObject.SceneObjects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awake && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static bool Deferred { get { return Building || cloning > 0; } }

        /// <summary>Awake then OnEnable for a script not yet awake on an active scene object; OnEnable again when re-activated.</summary>
        internal static void Wake(MonoBehaviour mb, bool reenable)
        {
            GameObject go = mb.gameObject;
            if (Deferred || mb.destroyed || !go.activeInHierarchy || go.isPrefab) return;
            bool first = !mb.awake;
            if (first) { mb.awake = true; mb.Send("Awake"); }
            if ((first || reenable) && mb.enabled && go.activeInHierarchy) mb.Send("OnEnable");
        }

        static void WakeObject(GameObject go, bool reenable)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb, reenable);
        }

        internal static void WakeHierarchy(GameObject go, bool reenable)
        {
            if (Deferred || !go.activeInHierarchy || go.isPrefab) return;
            WakeObject(go, reenable);
            foreach (Transform child in go.transform.children.ToArray()) WakeHierarchy(child.gameObject, reenable);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, gameTime + delay));
        }

        /// <summary>A GameObject goes with its children and components; a component leaves its object.</summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj is Transform) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.AttachTo(null);
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        /// <summary>A press of a UI element, delivered in the next frame after Start and before Update, as the UI's events are.</summary>
        public static void Press(Action press) { presses.Add(press); }
        public static void SetMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
        public static void MouseDown() { Input.Press(true); }
        public static void MouseUp() { Input.Press(false); }

        /// <summary>Destroys every object (DontDestroyOnLoad ones and prefabs too) and clears time, input and prints; keeps the scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            presses.Clear();
            pendingLevel = null;
            frame = cloning = 0;
            gameTime = 0;
            levelName = "";
            Building = QuitRequested = false;
            Time.timeScale = 1f;
            Time.deltaTime = Step;
            Time.realtimeSinceStartup = 0f;
            Input.Clear();
            Screen.showCursor = true;
            Printed.Clear();
            MonoBehaviour.ClearLog();
            Physics.ResetState();
        }
    }
}
