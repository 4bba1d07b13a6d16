// Stand-in for the engine (UnityEngine.Resources): text assets from the Resources folder, prefabs as the host
// registered them or from view files or after a game component's name, blank placeholders for art and audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };

        internal static void Reset() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out var hit) && hit != null) return hit;
            Object result = LoadUncached(path, type);
            if (result != null) cache[key] = result;
            return result;
        }

        static Object LoadUncached(string path, Type type)
        {
            string last = path.Split('/').Last();
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var file = TextFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = last };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = LoadPrefab(path);
                if (prefab == null) return null;
                if (type == typeof(GameObject) || type == typeof(Object)) return prefab;
                return prefab.GetComponent(type);
            }
            // Unlike Unity, whose Load gives null when nothing exists at the path, any other
            // concrete type gets a blank placeholder here whatever the path, and an abstract type
            // gets null.
            if (type.IsAbstract) return null;
            // art, audio, materials...: a blank placeholder named after the asset
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = last;
            return asset;
        }

        static string TextFile(string path)
        {
            foreach (var ext in textExtensions)
            {
                var f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        // a prefab (template): a view file, else a game component of the last path segment's name
        internal static GameObject LoadPrefab(string path)
        {
            string key = "prefab:" + path;
            if (cache.TryGetValue(key, out var hit)) return (GameObject)hit;
            GameObject go = null;
            Runtime.templateDepth++;
            try
            {
                var view = Path.Combine(root, path + ".view");
                if (File.Exists(view)) go = ViewFile.Build(view);
                else
                {
                    // Unlike Unity, which returns null for a path with no prefab asset, a game
                    // component named like the last segment yields a new template carrying that
                    // component.
                    string last = path.Split('/').Last();
                    var t = TypeFinder.GameComponent(last);
                    if (t != null) { go = new GameObject(last); go.AddComponent(t); }
                }
            }
            finally { Runtime.templateDepth--; }
            if (go == null) return null;
            go.isTemplate = true;
            foreach (var g in go.Walk(true)) g.inScene = false;
            RefFiller.Fill(go, false);
            cache[key] = go;
            return go;
        }


        /// <summary>
        /// Nothing is freed here and the operation is already complete when returned, whereas Unity
        /// unloads unreferenced assets and completes the operation later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // looks game types up by name in all loaded assemblies
    internal static class TypeFinder
    {
        static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();

        static bool loaded;
        // the game's assembly may not be loaded yet when the host builds its first view
        static void EnsureLoaded()
        {
            if (loaded) return;
            loaded = true;
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().ToArray())
            {
                if (asm.IsDynamic || asm.GetName().Name.StartsWith("System") || asm.GetName().Name.StartsWith("Microsoft")) continue;
                foreach (var r in asm.GetReferencedAssemblies())
                {
                    if (seen.Contains(r.Name) || r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft")) continue;
                    seen.Add(r.Name);
                    try { System.Reflection.Assembly.Load(r); } catch (Exception) { }
                }
            }
        }

        internal static Type Component(string name)
        {
            if (cache.TryGetValue(name, out var t)) return t;
            EnsureLoaded();
            Type found = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == typeof(Object).Assembly ? 1 : 0))
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                found = types.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(UnityEngine.Component).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition);
                if (found != null) break;
            }
            cache[name] = found;
            return found;
        }
        // a component of the game (not of the stand-in)
        internal static Type GameComponent(string name)
        {
            var t = Component(name);
            return t != null && t.Assembly != typeof(Object).Assembly ? t : null;
        }
        internal static void Reset() { cache.Clear(); loaded = false; }
    }
}
