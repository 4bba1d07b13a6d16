// Stand-in for the engine: the object registry, the life cycle and the frame loop the host drives (see EngineHost).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects (not templates)
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        internal static int templateDepth;      // >0 while a prefab is being built: new objects become template parts
        internal static int deferDepth;         // >0 while a scene is being built: life cycle waits for the end
        internal static bool inFrame;
        internal static string pendingScene;

        internal static void Register(GameObject go)
        {
            if (templateDepth > 0) { go.inScene = false; return; }
            go.inScene = true;
            objects.Add(go);
        }
        internal static void RegisterTree(GameObject root)
        {
            foreach (var g in root.Walk(true).ToList())
                if (!g.inScene) { g.inScene = true; objects.Add(g); }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && !g.IsInTemplate()) yield return g;
        }

        // brings every MonoBehaviour under go in line with its object's activity: Awake, OnEnable, OnDisable
        internal static void Refresh(GameObject root)
        {
            if (deferDepth > 0 || root == null || !root.inScene || root.destroyed) return;
            foreach (var go in root.Walk(true).ToList())
            {
                foreach (var c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed || mb.ending) continue;
                    if (go.activeInHierarchy && !mb.awoken)
                    {
                        mb.awoken = true;
                        Messages.Call(mb, "Awake");
                    }
                    if (go.activeInHierarchy && mb.enabledFlag && !mb.onEnableCalled && !mb.destroyed)
                    {
                        mb.onEnableCalled = true;
                        Messages.Call(mb, "OnEnable");
                    }
                    if ((!go.activeInHierarchy || !mb.enabledFlag) && mb.onEnableCalled)
                    {
                        mb.onEnableCalled = false;
                        Messages.Call(mb, "OnDisable");
                    }
                    if (!go.activeInHierarchy) Coroutines.StopAll(mb);
                }
            }
        }

        // a scene build: objects made by the builder get their references filled and then Awake/OnEnable
        // only once the whole builder has run, as objects loaded with a scene do
        internal static readonly List<GameObject> pendingFill = new List<GameObject>();
        internal static int sceneBuildDepth;
        internal static void BuildScene(Action build)
        {
            deferDepth++;
            sceneBuildDepth++;
            try { build(); }
            catch (Exception e) { EngineHost.ReportError(e); }
            finally { deferDepth--; sceneBuildDepth--; }
            if (sceneBuildDepth > 0) return;
            var fill = pendingFill.ToList();
            pendingFill.Clear();
            foreach (var g in fill) if (!g.destroyed) RefFiller.Fill(g, true);
            if (deferDepth > 0) return;
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null) Refresh(g);
        }

        internal static void DestroyLater(Object obj, float t)
        {
            timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || obj.ending) return;
            obj.ending = true;
            // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
            // destroy a Transform, logs an error and leaves the object in place.
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) EndComponent(c);
                go.destroyed = true;
                go.transform.parentTr?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform) { obj.ending = false; DestroyNow(((Transform)obj).gameObject); }
            else if (obj is Component comp)
            {
                EndComponent(comp);
                comp.gameObject?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
        // OnDisable and OnDestroy run while the object still compares non-null, as in Unity
        static void EndComponent(Component c)
        {
            if (c.destroyed) return;
            c.ending = true;
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableCalled) { mb.onEnableCalled = false; Messages.Call(mb, "OnDisable"); }
                Coroutines.StopAll(mb);
                Coroutines.CancelInvoke(mb, null);
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                Coroutines.StopAll(mb);
            }
            c.destroyed = true;
        }

        // ---- the frame ----
        internal static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                Networking.UnityWebRequest.Poll();

                var all = Behaviours();
                foreach (var mb in all)
                    if (!mb.started && Live(mb)) { mb.started = true; var r = Messages.Call(mb, "Start"); if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e); }
                // This frame has no FixedUpdate step, whereas Unity calls FixedUpdate on its fixed
                // physics timestep ahead of Update.
                foreach (var mb in all)
                    if (mb.started && Live(mb)) Messages.Call(mb, "Update");
                Coroutines.RunInvokes();
                Coroutines.Run(false);
                foreach (var mb in all)
                    if (mb.started && Live(mb)) Messages.Call(mb, "LateUpdate");
                Coroutines.Run(true);

                for (int i = timedDestroy.Count - 1; i >= 0; i--)
                    if (timedDestroy[i].Key <= Time.time) { pendingDestroy.Add(timedDestroy[i].Value); timedDestroy.RemoveAt(i); }
                FlushDestroy();
                if (pendingScene != null)
                {
                    var s = pendingScene;
                    pendingScene = null;
                    SceneManagement.SceneManager.LoadNow(s);
                }
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
        }
        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }
        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.go != null && mb.go.activeInHierarchy; }
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
            }
            return list;
        }

        internal static void Reset()
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            FlushDestroy();
            objects.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            pendingScene = null;
            templateDepth = 0;
            deferDepth = 0;
            sceneBuildDepth = 0;
            pendingFill.Clear();
            Coroutines.Clear();
        }

        internal static void Log(string kind, object message)
        {
            // Output appears only when ENGINE_LOG is 1, so errors such as an unregistered scene
            // stay silent by default, whereas Unity always shows them in its console.
            if (Environment.GetEnvironmentVariable("ENGINE_LOG") == "1") Console.Error.WriteLine("[" + kind + "] " + message);
        }
    }

    // finds and calls the engine messages (Awake, Start, Update...) by reflection, private ones included
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (cache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
                if (m != null) break;
            }
            cache[key] = m;
            return m;
        }

        internal static object Call(MonoBehaviour mb, string name) { return Call(mb, name, null); }
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg == null ? null : Find(mb.GetType(), name, 0));
            if (m == null) return null;
            return Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        internal static void Send(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0);
            if (m == null) return;
            Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { EngineHost.ReportError(e.InnerException ?? e); return null; }
        }
    }
}
