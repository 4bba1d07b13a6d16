// Stand-in for the engine's asset types: text assets, and blank sprites, textures, audio clips, materials, shaders.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 4;
        public virtual int height { get; set; } = 4;
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Here format and mipChain are ignored, whereas Unity's texture keeps both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() { }
        // a blank texture; a PNG's size is read from its header
        internal static Texture2D FromBytes(byte[] b)
        {
            var t = new Texture2D(4, 4);
            if (b != null && b.Length > 24 && b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47)
            {
                t.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                t.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
            }
            return t;
        }
    }
    public class RenderTexture : Texture
    {
        /// <summary>
        /// Here the depth argument is ignored, whereas Unity keeps it as the texture's depth-buffer
        /// bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; } = new Rect(0, 0, 4, 4);
        public Vector2 pivot { get; internal set; } = new Vector2(2, 2);
        public float pixelsPerUnit { get; internal set; } = 100f;
    }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
    }

    public class AudioClip : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) { id = ids.Count + 1; ids[name] = id; }
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        internal Material() { }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) { props[Shader.PropertyToID(name)] = value; }
        public void SetFloat(int id, float value) { props[id] = value; }
    }

    public class Font : Object { }
    public class Mesh : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    [Serializable]
    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only the built-in layer names in the names table are known here, so a layer the project
        /// defines gives -1, whereas Unity finds it in the project's layer settings.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(names, layerName);
            return i >= 0 ? i : -1;
        }
    }
}
