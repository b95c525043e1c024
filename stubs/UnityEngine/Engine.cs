// Stand-in for the engine's player loop, scenes, input, time, prefs, resources and logging, driven by a host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's handle on the loop: load a screen, run frames, pause and quit.</summary>
    public static class Engine
    {
        /// <summary>
        /// A host program runs the game without a window: it registers screen builders in
        /// SceneManager.scenes, loads one, then calls Frame with a time step while it feeds Input
        /// and reads PlayerPrefs, Application and Debug output. Behaviour messages are found and
        /// called by reflection in roughly Unity's order, but trigger checks run once a frame
        /// before Start and Update rather than on a fixed physics step.
        /// </summary>
        public static List<GameObject> objects = new List<GameObject>();
        internal static string sceneName = string.Empty;
        /// <summary>A screen that LoadScene asked for; it is built at the start of the next frame.</summary>
        public static string pendingScene;

        public static List<GameObject> ActiveObjects()
        {
            return objects.Where(o => o.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        /// <summary>Builds the screen registered under the name, then wakes its active objects.</summary>
        public static void Load(string scene)
        {
            objects.Clear();
            pendingScene = null;
            Physics.overlaps.Clear();
            sceneName = scene;
            SceneManager.scenes[scene]();
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && o.activeSelf).ToList())
                Activate(root);
        }

        internal static void Activate(GameObject o)
        {
            foreach (Component c in o.components.ToList())
            {
                if (!o.activeInHierarchy) return;
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b != null && b.enabled && o.activeInHierarchy) Send(b, "OnEnable");
                if (c is Animator) ((Animator)c).Restart();
            }
            foreach (Transform child in o.transform.children.ToList())
                if (child.gameObject.activeSelf && o.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject o)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>()) b.coroutines.Clear();
            foreach (Transform child in o.transform.children) Deactivate(child.gameObject);
        }

        /// <summary>One frame: pending screen, triggers, Start, Update, coroutines, animators, LateUpdate.</summary>
        public static void Frame(float deltaTime)
        {
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
            Time.deltaTime = deltaTime * Time.timeScale;
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (IEnumerator routine in b.coroutines.ToList())
                {
                    WWW www = routine.Current as WWW;
                    if (www != null) www.Wait();
                    if (b.coroutines.Contains(routine) && !routine.MoveNext()) b.coroutines.Remove(routine);
                }
            }
            foreach (Animator animator in ActiveObjects().SelectMany(o => o.GetComponents<Animator>()).Where(a => a.enabled).ToList())
                animator.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "LateUpdate");
            Input.EndFrame();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
        }

        /// <summary>Animation events and messages go to every behaviour of the object that has the method.</summary>
        public static void SendMessage(GameObject o, string method, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, method, args);
        }

        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                Console.Error.WriteLine(b.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Escape }

    /// <summary>Mouse button 0 and keys are fed by the host and hold for the next frame only.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool down, up;
        static readonly List<KeyCode> keys = new List<KeyCode>();

        public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); down = true; }
        public static void Release() { up = true; }
        public static void Key(KeyCode key) { keys.Add(key); }

        /// <summary>
        /// Only button 0 is modelled, so unlike Unity, buttons 1 and 2 always report false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void EndFrame() { down = false; up = false; keys.Clear(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280, whereas Unity reports the real display size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
    }

    public enum SystemLanguage { English, Russian }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static SystemLanguage systemLanguage =
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        /// <summary>
        /// Always reports a local network, whereas Unity reports the device's real state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier = "com.squeeze.ball";
        /// <summary>The host's handler for OpenURL and Quit.</summary>
        public static Action<string> host = Console.WriteLine;

        /// <summary>
        /// Unlike Unity, neither call opens a browser or ends the process; both only pass a line to
        /// host.
        /// </summary>
        public static void OpenURL(string url) { host("OpenURL " + url); }
        public static void Quit() { host("Quit"); }
    }

    /// <summary>Kept in a JSON file so that values last between runs.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(path);
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue)
        {
            int result;
            return Values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float result;
            return Values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.ContainsKey(key) ? values[key] : defaultValue;
        }
    }

    /// <summary>Loads blank placeholder files from the Resources folder; a path with no file gives null.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object, new()
        {
            // Unity loads the real asset; here only a .png file's existence is checked, and a
            // blank T named after the file is returned.
            if (!File.Exists(Path.Combine(root, path + ".png"))) return null;
            return new T { name = Path.GetFileName(path) };
        }
    }

    public static class Debug
    {
        public static string path = "Player.log";
        static StreamWriter log;

        public static void Log(object message)
        {
            if (log == null) log = new StreamWriter(path, true) { AutoFlush = true };
            log.WriteLine(message);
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
        /// <summary>The host registers a builder for each screen name.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
