// Stand-in for the engine (UnityEngine.AssetBundle). A bundle here is plain UTF-8 text, one asset name a line;
// loading an asset gives a blank placeholder named after it (null when the bundle does not hold that name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly List<string> assets = new List<string>();
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        bool unloaded;

        /// <summary>
        /// Here any non-null bytes are taken as a bundle, whereas Unity gives null when the data is
        /// not an asset bundle.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null) return null;
            var b = new AssetBundle();
            foreach (var line in Encoding.UTF8.GetString(binary).Split('\n'))
            {
                var n = line.Trim().TrimStart('\uFEFF');
                if (n.Length > 0) b.assets.Add(n);
            }
            return b;
        }

        // an asset is found by its full name or its file name, with or without extension, any case
        string Match(string name)
        {
            if (unloaded || name == null) return null;
            foreach (var a in assets)
            {
                var file = a.Split('/').Last();
                if (string.Equals(a, name, StringComparison.OrdinalIgnoreCase) || string.Equals(file, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) return a;
            }
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            var a = Match(name);
            if (a == null) return null;
            string key = type.FullName + ":" + a;
            if (loaded.TryGetValue(key, out var hit)) return hit;
            string shortName = Path.GetFileNameWithoutExtension(a.Split('/').Last());
            Object o;
            if (type == typeof(Object) || type.IsAbstract) type = ByExtension(Path.GetExtension(a).ToLowerInvariant());
            if (type == typeof(GameObject))
            {
                Runtime.templateDepth++;
                try { o = new GameObject(shortName); } finally { Runtime.templateDepth--; }
                ((GameObject)o).isTemplate = true;
            }
            else { o = (Object)Activator.CreateInstance(type, true); o.name = shortName; }
            loaded[key] = o;
            return o;
        }
        static Type ByExtension(string ext)
        {
            switch (ext)
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
                case ".txt": case ".json": case ".bytes": case ".csv": case ".xml": return typeof(TextAsset);
                case ".prefab": return typeof(GameObject);
                case ".mp3": case ".wav": case ".ogg": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                default: return typeof(Object);
            }
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects) foreach (var o in loaded.Values) o.destroyed = true;
            loaded.Clear();
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
