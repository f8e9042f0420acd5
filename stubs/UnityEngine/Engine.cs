// Stand-in of the Unity engine (UnityEngine): the engine's own work (scene loading, prefab cloning, the frame
// loop) and its static services: Time, Input, Application, PlayerPrefs, Debug.
// The members of Engine are host-facing: the example (the host) calls them; the game's scripts never do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static int ScreenWidth = 800;
        public static int ScreenHeight = 480;
        public static float FrameTime = 1f / 30f;

        // What the host feeds in before each frame.
        public static Vector3 MousePosition;
        public static bool MouseButton;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        public static bool QuitRequested;
        public static string LoadedLevel = "";

        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        internal static bool MouseDown;
        internal static string LevelToLoad;

        private static bool LastMouseButton;
        private static float GameTime;
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> ToDestroy = new List<GameObject>();
        private static readonly List<ClipEvent> ClipEvents = new List<ClipEvent>();
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        private class ClipEvent
        {
            public Animator Owner;
            public string Bool;
            public string Message;
            public float Due;
        }

        public static void RegisterScene(string name, Action build)
        {
            Scenes[name] = build;
        }

        // An asset, not a scene object: never found by tag, never woken or updated, kept across loads.
        public static void MakePrefab(GameObject root)
        {
            SceneObjects.Remove(root);
            foreach (Transform child in root.transform.Children)
                MakePrefab(child.gameObject);
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return SceneObjects.ToArray(); }
        }

        internal static void Register(GameObject go)
        {
            SceneObjects.Add(go);
        }

        // Destroys the current scene, runs the builder registered under the name, then wakes the new scene.
        public static void LoadScene(string name)
        {
            LevelToLoad = null;
            foreach (GameObject go in SceneObjects.ToArray())
                DestroyNow(go);
            ToDestroy.Clear();
            ClipEvents.Clear();
            LoadedLevel = name;
            Scenes[name]();
            foreach (GameObject go in SceneObjects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.Components.ToArray())
                        Wake(c as MonoBehaviour);
        }

        // One frame: Start, Update, clip events that are due, destruction, then a level load asked for.
        public static void Frame()
        {
            MouseDown = MouseButton && !LastMouseButton;
            LastMouseButton = MouseButton;
            GameTime += Time.deltaTime;

            // Scripts created by a Start start in the same frame.
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour script in LiveScripts())
                    if (!script.Started && Runs(script))
                    {
                        script.Started = started = true;
                        Call(script, "Start");
                    }
            }
            foreach (MonoBehaviour script in LiveScripts())
                if (script.Started && Runs(script))
                    Call(script, "Update");

            foreach (ClipEvent e in ClipEvents.ToArray())
                if (e.Due <= GameTime)
                {
                    ClipEvents.Remove(e);
                    if (!e.Owner.IsGone)
                        e.Owner.gameObject.SendMessage(e.Message);
                }

            foreach (GameObject go in ToDestroy.ToArray())
                DestroyNow(go);
            ToDestroy.Clear();

            if (LevelToLoad != null)
                LoadScene(LevelToLoad);
        }

        private static bool Runs(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects.ToArray())
                foreach (Component c in go.Components)
                    if (c is MonoBehaviour)
                        scripts.Add((MonoBehaviour)c);
            return scripts;
        }

        internal static void DestroyLater(GameObject go)
        {
            ToDestroy.Add(go);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.Destroyed)
                return;
            foreach (Component c in go.Components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && script.Awoken)
                    Call(script, "OnDestroy");
            }
            go.Destroyed = true;
            SceneObjects.Remove(go);
            foreach (Transform child in go.transform.Children.ToArray())
                DestroyNow(child.gameObject);
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (script == null || script.Awoken)
                return;
            script.Awoken = true;
            Call(script, "Awake");
        }

        // Calls a method of the script by name, public or not, declared on its class or a base class.
        // As in Unity, an exception is logged and the frame goes on.
        internal static void Call(MonoBehaviour script, string methodName)
        {
            Type type = script.GetType();
            string key = type.FullName + ":" + methodName;
            MethodInfo method;
            if (!Methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Exception in " + type.Name + "." + methodName + ": " + e.InnerException);
            }
        }

        internal static void ScheduleClipEvent(Animator owner, string boolName, float seconds, string message)
        {
            ClipEvents.Add(new ClipEvent { Owner = owner, Bool = boolName, Message = message, Due = GameTime + seconds });
        }

        internal static void CancelClipEvents(Animator owner, string boolName)
        {
            ClipEvents.RemoveAll(e => e.Owner == (object)owner && e.Bool == boolName);
        }

        // Instantiate: the whole hierarchy, scripts' public fields copied with references inside it pointed
        // at the clones, then Awake on the clone's scripts.
        internal static GameObject Clone(GameObject source, Vector3 position)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<KeyValuePair<MonoBehaviour, MonoBehaviour>> scripts = new List<KeyValuePair<MonoBehaviour, MonoBehaviour>>();
            GameObject root = CopyTree(source, null, map, scripts);
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            // Only public fields are copied, and only arrays get a new instance. A List or plain
            // serializable object stays shared with the source here, whereas Unity's Instantiate
            // gives the clone its own copy and also copies private fields marked SerializeField.
            foreach (KeyValuePair<MonoBehaviour, MonoBehaviour> pair in scripts)
            {
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                pair.Value.enabled = pair.Key.enabled;
            }
            if (root.activeInHierarchy)
                foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>())
                    Wake(script);
            return root;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<MonoBehaviour, MonoBehaviour>> scripts)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.ActiveSelf = source.ActiveSelf;
            copy.transform.SetParentKeepLocal(parent);
            copy.transform.LocalPosition = source.transform.LocalPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.Components)
            {
                if (c is Transform)
                    continue;
                MonoBehaviour script = c as MonoBehaviour;
                Component part = script != null ? (Component)Activator.CreateInstance(c.GetType()) : c.CopyPart();
                copy.Attach(part);
                map[c] = part;
                if (script != null)
                    scripts.Add(new KeyValuePair<MonoBehaviour, MonoBehaviour>(script, (MonoBehaviour)part));
            }
            foreach (Transform child in source.transform.Children)
                CopyTree(child.gameObject, copy.transform, map, scripts);
            return copy;
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            object mapped;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            Array array = value as Array;
            if (array == null)
                return value;
            Array copy = (Array)array.Clone();
            if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// deltaTime is the fixed FrameTime times timeScale in this stub, unlike Unity, where it is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
        /// <summary>
        /// touches is always empty in this stub, unlike Unity, which reports the touches on the
        /// screen.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }

        /// <summary>
        /// Only button 0 can be pressed in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Engine.MouseButton; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.MouseDown; }
        public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        WP8Player
    }

    public static class Application
    {
        /// <summary>
        /// platform is fixed at LinuxPlayer in this stub, whereas Unity returns the platform the
        /// game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string loadedLevelName { get { return Engine.LoadedLevel; } }

        // The level loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.LevelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            // OpenURL only prints the address in this stub; Unity opens it in the system's
            // browser.
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // Quit only sets a flag that the host must act on; Unity closes the player.
            Engine.QuitRequested = true;
        }
    }

    // Kept in memory and written to the file the host names, so that a restart reads them back.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Values = new Dictionary<string, int>();
        private static string FilePath;

        // Host-facing: names the file and reads what it holds.
        public static void Open(string path)
        {
            FilePath = path;
            Values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] kv = line.Split('=');
                    Values[kv[0]] = int.Parse(kv[1]);
                }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the file at once in this stub; Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        private static void Save()
        {
            if (FilePath == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values)
                lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
