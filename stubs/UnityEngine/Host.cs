// Stand-in for the Unity engine (UnityEngine): the player loop and the host's side of it (input, scenes, output).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> SceneBuilder;
        public static List<string> Lines = new List<string>();
        public static List<Exception> Errors = new List<Exception>();
        static float fixedTime;

        public static void Print(string line)
        {
            Console.WriteLine(line);
            Lines.Add(line);
        }

        public static void Reset()
        {
            foreach (GameObject go in Scene.objects.ToList())
            {
                Scene.DestroyNow(go);
            }
            Scene.objects.Clear();
            Scene.behaviours.Clear();
            Scene.pendingDestroy.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Time.realtimeSinceStartup = 0;
            fixedTime = 0;
            Input.next = new Input.State();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Application.Clear();
            Resources.cache.Clear();
            Screen.width = 1280;
            Screen.height = 720;
            Screen.dpi = 160;
            Random.rng = new System.Random(1);
            Lines.Clear();
            Errors.Clear();
            SceneBuilder = null;
        }

        // One frame: pending Starts, FixedUpdate steps of scaled time, Update, LateUpdate, OnGUI,
        // then the frame's destroys and a requested level load.
        public static void Frame(float seconds = 1 / 60f)
        {
            Input.BeginFrame();
            Time.realtimeSinceStartup += seconds;
            RunStarts();
            fixedTime += seconds * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            Time.deltaTime = seconds * Time.timeScale;
            Send("Update");
            Send("LateUpdate");
            Send("OnGUI");
            foreach (Object obj in Scene.pendingDestroy.ToList())
            {
                Scene.DestroyNow(obj);
            }
            Scene.pendingDestroy.Clear();
            Application.LoadPending();
            Input.Clear();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1 / 60f)
            {
                Frame();
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = Scene.behaviours.Where(b => !b.started && Runs(b)).ToList();
                if (pending.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour b in pending)
                {
                    if (!b.started && Runs(b))
                    {
                        b.started = true;
                        Scene.Call(b, "Start", null);
                    }
                }
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.alive && b.enabled && b.go.activeInHierarchy;
        }

        static void Send(string message)
        {
            Scene.behaviours.RemoveAll(b => !b.alive);
            foreach (MonoBehaviour b in Scene.behaviours.ToList())
            {
                if (b.started && Runs(b))
                {
                    Scene.Call(b, message, null);
                }
            }
        }

        // The live, active objects of the scene, in creation order.
        public static List<GameObject> Active()
        {
            return Scene.objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList();
        }

        // Input for the next frame.
        public static void Pointer(Vector3 screenPoint) { Input.next.mouse = screenPoint; }

        public static void Tap(Vector3 screenPoint)
        {
            Pointer(screenPoint);
            ButtonUp("Fire1");
            Touch(screenPoint, TouchPhase.Ended);
        }

        public static void Tap(GameObject target) { Tap(Camera.main.WorldToScreenPoint(target.transform.position)); }
        public static void ButtonUp(string button) { Input.next.up.Add(button); }
        public static void ButtonDown(string button) { Input.next.down.Add(button); }
        public static void Key(KeyCode key) { Input.next.keys.Add(key); }
        public static void Axis(string axis, float value) { Input.next.axes[axis] = value; }
        public static void Touch(Vector2 position, TouchPhase phase) { Input.next.touches.Add(new Touch { position = position, phase = phase }); }
        public static void Click(Vector2 guiPoint) { Input.next.click = guiPoint; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        /// <summary>
        /// This advances by each frame's given seconds in Host.Frame and not by the wall clock,
        /// unlike Unity, which reads the real time since startup.
        /// </summary>
        public static float realtimeSinceStartup;
        public static float fixedDeltaTime = 0.02f;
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

    public enum KeyCode
    {
        /// <summary>
        /// Only these two keys exist in this stub, so parsing any other key name fails. Unity's
        /// KeyCode names every key, with these same two values.
        /// </summary>
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        internal class State
        {
            internal Vector3 mouse;
            internal HashSet<string> up = new HashSet<string>();
            internal HashSet<string> down = new HashSet<string>();
            internal HashSet<KeyCode> keys = new HashSet<KeyCode>();
            internal Dictionary<string, float> axes = new Dictionary<string, float>();
            internal List<Touch> touches = new List<Touch>();
            internal Vector2? click;
        }

        internal static State next = new State();
        static State now = new State();

        internal static void BeginFrame()
        {
            now = next;
            next = new State();
            next.mouse = now.mouse;
        }

        internal static void Clear()
        {
            Vector3 mouse = now.mouse;
            now = new State();
            now.mouse = mouse;
        }

        internal static Vector2? click { get { return now.click; } }

        public static Vector3 mousePosition { get { return now.mouse; } }
        public static bool GetButtonUp(string buttonName) { return now.up.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return now.down.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return now.keys.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float v;
            return now.axes.TryGetValue(axisName, out v) ? v : 0;
        }

        public static int touchCount { get { return now.touches.Count; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= now.touches.Count)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return now.touches[index];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable fields that Host.Reset sets, unlike Unity, where Screen.width and
        /// height are read-only and come from the display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 160;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static string absoluteURL = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        static string pendingLevel;

        internal static void Clear()
        {
            loadedLevelName = "";
            pendingLevel = null;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static void LoadLevel(string name)
        {
            // This prints a line that Unity does not print, and it only records the level for
            // LoadPending at the end of the frame.
            Host.Print("LoadLevel " + name);
            pendingLevel = name;
        }

        // At the end of the frame: every root not kept goes, the rest hears of it, the host builds the scene.
        internal static void LoadPending()
        {
            if (pendingLevel == null)
            {
                return;
            }
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in Scene.objects.Where(o => o.transform.parent == null && !o.keep).ToList())
            {
                Scene.DestroyNow(go);
            }
            loadedLevelName = name;
            foreach (GameObject go in Scene.objects.ToList())
            {
                // The message carries 0 whatever the level, unlike Unity, which passes the loaded
                // level's build index.
                go.SendMessage("OnLevelWasLoaded", 0);
            }
            if (Host.SceneBuilder != null)
            {
                Host.SceneBuilder(name);
            }
        }

        /// <summary>
        /// This only prints the link, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values are held in memory only and are lost when the process ends, unlike Unity,
        /// which saves PlayerPrefs between runs.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    // Declares a resource: a static method that builds the asset, taking no argument or its path.
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class AssetAttribute : Attribute
    {
        public string path;

        public AssetAttribute(string path)
        {
            this.path = path;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            string key = path.ToLowerInvariant();
            Object asset;
            if (cache.TryGetValue(key, out asset))
            {
                return asset;
            }
            foreach (System.Reflection.MethodInfo m in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Resources).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)))
            {
                foreach (AssetAttribute a in m.GetCustomAttributes(typeof(AssetAttribute), false))
                {
                    if (a.path.ToLowerInvariant() == key)
                    {
                        Scene.buildingAsset++;
                        try
                        {
                            asset = (Object)m.Invoke(null, m.GetParameters().Length == 0 ? null : new object[] { a.path });
                        }
                        finally
                        {
                            Scene.buildingAsset--;
                        }
                        cache[key] = asset;
                        return asset;
                    }
                }
            }
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// This prints exactly as Log does, with nothing marking it as a warning, unlike Unity,
        /// which logs it at warning level.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            // This draws nothing. It is true only in a frame whose queued click falls inside the
            // rectangle, while Unity draws the button and reacts to real pointer input.
            return Input.click.HasValue && position.Contains(Input.click.Value);
        }

        /// <summary>
        /// Empty body: nothing is drawn, unlike Unity, which draws the texture in the rectangle.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
