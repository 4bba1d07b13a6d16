// Stand-in for the engine (UnityEngine.SceneManagement): scenes are built by the builders the host registered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> order = new List<string>();
        static string active;


        public static Scene GetActiveScene() { return new Scene { name = active, buildIndex = active == null ? -1 : order.IndexOf(active) }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(order[sceneBuildIndex]); }
        /// <summary>
        /// The mode is ignored here: an additive load still destroys the current scene's root
        /// objects, whereas in Unity it keeps them and adds the new scene.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Runtime.Log("Error", "Scene '" + sceneName + "' couldn't be loaded because it has not been registered with EngineHost.RegisterScene");
                return;
            }
            // like Unity, the load happens at the end of the (next) frame; EngineHost.LoadScene loads at once
            Runtime.pendingScene = sceneName;
        }

        internal static void LoadNow(string sceneName)
        {
            foreach (var g in Runtime.SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
                Runtime.DestroyNow(g);
            Runtime.FlushDestroy();
            active = sceneName;
            Runtime.BuildScene(builders[sceneName]);
        }

        internal static void Reset() { builders.Clear(); order.Clear(); active = null; }
    }
}
