// Stand-in helper for the plug-in stand-ins (ads, store): runs an action on a later frame, from a hidden
// DontDestroyOnLoad object made on first use. If the host resets the world, what was pending is dropped.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PluginFrames
    {
        static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
        static PluginFramesRunner runner;

        // the action runs in the Update of the next frame (not in the frame it was queued in)
        internal static void Later(Action a)
        {
            if (runner == null)
            {
                var go = new GameObject("[PluginStandIns]");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<PluginFramesRunner>();
            }
            pending.Add(new KeyValuePair<int, Action>(Time.frameCount, a));
        }

        internal static void RunDue()
        {
            int now = Time.frameCount;
            var due = pending.FindAll(p => p.Key < now);
            pending.RemoveAll(p => p.Key < now);
            foreach (var p in due)
            {
                try { p.Value(); }
                catch (Exception e) { EngineHost.ReportError(e); }
            }
        }

        internal static void RunnerDestroyed(PluginFramesRunner r)
        {
            if (runner != r) return;
            runner = null;
            pending.Clear();
        }
    }

    internal sealed class PluginFramesRunner : MonoBehaviour
    {
        void Update() { PluginFrames.RunDue(); }
        void OnDestroy() { PluginFrames.RunnerDestroyed(this); }
    }
}
