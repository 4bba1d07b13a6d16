// Stand-in for the engine: the host-facing side (used by example/ and tests/ only, never by src/).
// Init, scene registration, building scene objects, the frame driver and input injection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float DefaultFrame = 1f / 30f;

        /// <summary>Exceptions thrown by game code inside messages and coroutines (logged with ENGINE_LOG=1, else only kept here).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static string ResourcesPath { get { return Resources.root; } }

        /// <summary>
        /// Resets everything: destroys all objects (OnDestroy runs, so game singletons clear), clears the scene
        /// registrations, the Resources cache, time (to 0, timeScale 1), input, Quit/OpenURL records,
        /// system language (English), errors; then points persistentDataPath at dataPath and loads PlayerPrefs from it.
        /// </summary>
        public static void Init(string dataPath, string resourcesPath = null)
        {
            Runtime.Reset();
            UnityWebRequest.Reset();
            SceneManager.Reset();
            Resources.Reset();
            TypeFinder.Reset();
            Time.Reset();
            Input.Reset();
            Errors.Clear();
            Application.quitRequested = false;
            Application.lastUrl = null;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Analytics.Analytics.sentEvents.Clear();
            Application.dataFolder = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(Application.dataFolder);
            Resources.root = resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            PlayerPrefs.LoadFile();
        }

        public static void RegisterScene(string name, Action build)
        {
            SceneManager.builders[name] = build;
            if (!SceneManager.order.Contains(name)) SceneManager.order.Add(name);
        }

        /// <summary>Loads a registered scene at once (the game's SceneManager.LoadScene waits for the end of the frame).</summary>
        public static void LoadScene(string name)
        {
            if (!SceneManager.builders.ContainsKey(name)) throw new ArgumentException("scene '" + name + "' is not registered");
            Runtime.pendingScene = null;
            SceneManager.LoadNow(name);
        }
        public static string ActiveSceneName { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// Builds a scene object: from Resources/Scene/&lt;name&gt;.view if there is one, else a GameObject with these
        /// components (components missing from a view's root are added to it); fills its references; runs Awake/OnEnable.
        /// Inside a scene builder the filling and Awake/OnEnable wait until the whole builder has run.
        /// </summary>
        public static GameObject Spawn(string name, params Type[] components)
        {
            GameObject go;
            Runtime.deferDepth++;
            try
            {
                var view = Path.Combine(Resources.root, "Scene", name + ".view");
                go = File.Exists(view) ? ViewFile.Build(view) : new GameObject(name);
                foreach (var t in components)
                    if (go.GetComponent(t) == null) go.AddComponent(t);
            }
            finally { Runtime.deferDepth--; }
            if (Runtime.templateDepth > 0) return go;
            if (Runtime.sceneBuildDepth > 0) { Runtime.pendingFill.Add(go); return go; }
            RefFiller.Fill(go, true);
            Runtime.Refresh(go);
            return go;
        }

        // ---- the frame driver ----
        public static void Step(float dt = DefaultFrame)
        {
            // Requests in flight are waited for (up to 5 s of real time), so what a frame sees never depends
            // on how busy this machine is.
            UnityWebRequest.WaitInFlight(TimeSpan.FromSeconds(5));
            Runtime.Frame(dt);
        }
        public static void RunFrames(int n, float dt = DefaultFrame) { for (int i = 0; i < n; i++) Step(dt); }
        public static void RunSeconds(float s, float dt = DefaultFrame)
        {
            float end = Time.unscaledTime + s - dt * 0.5f;
            while (Time.unscaledTime < end) Step(dt);
        }
        /// <summary>Steps frames until cond holds (checked before each frame); false if maxSeconds of frame time ran out.</summary>
        public static bool RunUntil(Func<bool> cond, float maxSeconds, float dt = DefaultFrame)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!cond())
            {
                if (Time.unscaledTime >= end) return false;
                Step(dt);
            }
            return true;
        }

        // ---- input for the next frame ----
        public static void PressKey(KeyCode key) { Input.nextDown.Add(key); }
        /// <summary>Mouse button 0 down at screenPos on the next frame (up the frame after) and one touch that begins there.</summary>
        public static void Tap(Vector2 screenPos)
        {
            Input.nextMouse = new Vector3(screenPos.x, screenPos.y, 0f);
            Input.nextMouseDown.Add(0);
            Input.nextTouches.Add(new Touch { fingerId = 0, position = screenPos, rawPosition = screenPos, phase = TouchPhase.Began, tapCount = 1 });
        }
        public static void SetSystemLanguage(SystemLanguage language) { Application.systemLanguage = language; }

        public static bool QuitRequested { get { return Application.quitRequested; } }
        public static string LastOpenedUrl { get { return Application.lastUrl; } }
        /// <summary>All live scene objects (DontDestroyOnLoad ones included, prefab templates not).</summary>
        public static IEnumerable<GameObject> AllObjects() { return Runtime.SceneObjects().ToList(); }

        internal static void ReportError(Exception e)
        {
            Errors.Add(e);
            Runtime.Log("Exception", e);
        }
    }
}
