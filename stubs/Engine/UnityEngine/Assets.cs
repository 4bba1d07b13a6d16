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
        public byte[] bytes { get { return data; } }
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
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D() { }
        public bool LoadImage(byte[] data) { if (data == null || data.Length == 0) return false; var t = FromBytes(data); width = t.width; height = t.height; return true; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public Color GetPixel(int x, int y) { return Color.white; }
        public void SetPixel(int x, int y, Color c) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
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
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { name = "white" }; } }
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; } = new Rect(0, 0, 4, 4);
        public Vector2 pivot { get; internal set; } = new Vector2(2, 2);
        public float pixelsPerUnit { get; internal set; } = 100f;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Contains(Vector3 p) { var a = min; var b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        public int samples { get { return (int)(length * frequency); } }
        public int frequency { get { return 44100; } }
        public int channels { get { return 2; } }
        public bool LoadAudioData() { return true; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static Shader Find(string name) { return new Shader { name = name }; }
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
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; } = 3000;
        public void SetFloat(string name, float value) { props[Shader.PropertyToID(name)] = value; }
        public void SetFloat(int id, float value) { props[id] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { return props.TryGetValue(id, out var v) && v is float f ? f : 0f; }
        public void SetInt(string name, int value) { props[Shader.PropertyToID(name)] = (float)value; }
        public void SetColor(string name, Color value) { props[Shader.PropertyToID(name)] = value; }
        public void SetColor(int id, Color value) { props[id] = value; }
        public Color GetColor(string name) { return props.TryGetValue(Shader.PropertyToID(name), out var v) && v is Color c ? c : Color.white; }
        public void SetVector(string name, Vector4 value) { props[Shader.PropertyToID(name)] = value; }
        public void SetVector(int id, Vector4 value) { props[id] = value; }
        public Vector4 GetVector(string name) { return props.TryGetValue(Shader.PropertyToID(name), out var v) && v is Vector4 c ? c : Vector4.zero; }
        public void SetTexture(string name, Texture value) { props[Shader.PropertyToID(name)] = value; }
        public void SetTexture(int id, Texture value) { props[id] = value; }
        public Texture GetTexture(string name) { return props.TryGetValue(Shader.PropertyToID(name), out var v) ? v as Texture : null; }
        public bool HasProperty(string name) { return props.ContainsKey(Shader.PropertyToID(name)); }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }

    public class Font : Object { }
    public class Mesh : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    [Serializable]
    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(names, layerName);
            return i >= 0 ? i : -1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
