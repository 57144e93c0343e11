// Stand-in for the Unity engine, which cannot run here: only the members the scripts call. The host
// (example/) runs frames with GameObject.RunFrame and builds loaded scenes in SceneManager.sceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// This destroys at once and only takes a GameObject, since a Component would fail the
        /// cast; Unity delays destruction to the end of the frame and also destroys components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.components.ForEach(component => component.Call("OnDestroy"));
            gameObject.active = false;
            GameObject.all.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).scene = null;
        }
    }

    public class GameObject : Object
    {
        // The live objects, in the order they were made.
        public static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal string scene = SceneManager.loading;
        internal bool active = true;

        // Adds each component in order; each gets Awake, then OnEnable, at once.
        public GameObject(string name, params Type[] components)
        {
            all.Add(this);
            foreach (Type type in components)
            {
                Component component = (Component)Activator.CreateInstance(type);
                component.gameObject = this;
                this.components.Add(component);
                component.Call("Awake");
                component.Call("OnEnable");
            }
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public void SetActive(bool value)
        {
            if (value && !active)
            {
                active = true;
                components.ForEach(component => component.Call("OnEnable"));
            }
            active = value;
        }

        // Calls the method of that name, of any access, on each component of an active object.
        public void SendMessage(string methodName, object value)
        {
            if (!active)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, Component.anyAccess);
                // A message that no component receives is silently dropped here, while Unity's
                // default SendMessage logs an error.
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        // One frame: Start once before a behaviour's first frame, then Update.
        public static void RunFrame(KeyCode released = KeyCode.None)
        {
            Input.released = released;
            for (int i = 0; i < all.Count; i++)
            {
                GameObject gameObject = all[i];
                foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToArray())
                {
                    if (gameObject.active && behaviour.enabled)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            behaviour.Call("Start");
                        }
                        behaviour.Call("Update");
                    }
                }
            }
            Input.released = KeyCode.None;
        }
    }

    public class Component : Object
    {
        internal const BindingFlags anyAccess = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public GameObject gameObject { get; internal set; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string methodName) => GetType().GetMethod(methodName, anyAccess)?.Invoke(this, null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its end; WWW has finished by the time it is yielded.
        public void StartCoroutine(string methodName)
        {
            // Unity would instead resume the routine on later frames, so its Start would return
            // before the XML is read.
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, anyAccess).Invoke(this, null);
            while (routine.MoveNext()) { }
        }

        public static void print(object message) => Debug.Log(message);
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// This value is fixed, while Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath { get; set; } = Path.GetTempPath();

        /// <summary>
        /// This only prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => strings[key] = value;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode released;

        public static bool GetKeyUp(KeyCode key) => key == released;
    }

    public static class Time { public static float timeScale = 1f; }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class Texture { }

    public class Texture2D : Texture
    {
        public byte[] bytes;

        public Texture2D(int width, int height) { }

        /// <summary>
        /// The bytes are kept without decoding, whereas Unity decodes the image data and returns
        /// whether that worked.
        /// </summary>
        public void LoadImage(byte[] data) => bytes = data;
    }

    // Downloads an http(s) or file URL at once.
    public class WWW
    {
        public string error;
        public byte[] bytes;
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : new HttpClient().GetByteArrayAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() { }
    }

    // Signs in at once, and prints what is shown or reported.
    public static class Social
    {
        public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ShowLeaderboardUI() => Debug.Log("Leaderboard shown");

        public static void ShowAchievementsUI() => Debug.Log("Achievements shown");

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Score " + score + " reported to " + board);
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour { public Texture texture; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        // The host's hook that builds the objects of the scene being loaded.
        public static Action<string> sceneBuilder;
        internal static string loading;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The mode is ignored, so even Single keeps every scene, unlike Unity.
            loading = sceneName;
            sceneBuilder(sceneName);
            loading = null;
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            // This destroys the objects at once, where Unity unloads in the background and returns
            // an AsyncOperation.
            GameObject.all.Where(gameObject => gameObject.scene == sceneName).ToList().ForEach(Object.Destroy);
        }
    }
}

namespace UnityEngine.Networking { }
