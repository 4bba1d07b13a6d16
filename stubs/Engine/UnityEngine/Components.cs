// Stand-in for the engine's built-in components, kept as plain state: renderers, animator, particles, audio, physics bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get { return mat ?? (mat = new Material { name = "Default-Material" }); } set { mat = value; } }
        public Material sharedMaterial { get { return material; } set { mat = value; } }
        public Material[] materials { get { return new[] { material }; } set { mat = value != null && value.Length > 0 ? value[0] : null; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public int positionCount { get; set; }
        public void SetPosition(int index, Vector3 position) { }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public float speed { get; set; } = 1f;
        public string lastPlayed { get; private set; }
        public void SetTrigger(string name) { triggers.Add(name); lastPlayed = name; }
        public void SetTrigger(int id) { }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public void Play(string stateName) { lastPlayed = stateName; }
        public void Play(string stateName, int layer) { lastPlayed = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
        public void Rebind() { }
        public void Update(float deltaTime) { }
        public static int StringToHash(string name) { return name.GetHashCode(); }
    }

    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool Play() { isPlaying = clip != null; return isPlaying; }
        public bool Play(string animation) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        public void Stop(string name) { isPlaying = false; }
        public bool IsPlaying(string name) { return isPlaying; }
        public void CrossFade(string animation) { isPlaying = true; }
        public System.Collections.IEnumerator GetEnumerator() { yield break; }
    }


    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public MinMaxGradient(Color c) { color = c; colorMin = c; colorMax = c; }
            public MinMaxGradient(Color min, Color max) { color = max; colorMin = min; colorMax = max; }
            public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
        }
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float c) { constant = c; constantMin = c; constantMax = c; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get { return ps.startColorValue; } set { ps.startColorValue = value; } }
            public MinMaxCurve startRotation { get { return ps.startRotationValue; } set { ps.startRotationValue = value; } }
            public MinMaxCurve startSize { get { return ps.startSizeValue; } set { ps.startSizeValue = value; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeedValue; } set { ps.startSpeedValue = value; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetimeValue; } set { ps.startLifetimeValue = value; } }
            public float duration { get { return ps.durationValue; } set { ps.durationValue = value; } }
            public bool loop { get { return ps.loopValue; } set { ps.loopValue = value; } }
            public float simulationSpeed { get { return ps.simSpeed; } set { ps.simSpeed = value; } }
            public int maxParticles { get; set; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rate; } set { ps.rate = value; } }
        }

        internal MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        internal MinMaxCurve startRotationValue, startSizeValue = new MinMaxCurve(1f), startSpeedValue = new MinMaxCurve(5f), startLifetimeValue = new MinMaxCurve(5f), rate = new MinMaxCurve(10f);
        internal float durationValue = 5f, simSpeed = 1f;
        internal bool loopValue = true, emissionEnabled = true;
        bool playing;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }
        public bool isEmitting { get { return playing; } }
        public int particleCount { get { return 0; } }
        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
        public void Pause() { playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
        public bool IsAlive() { return playing; }
        public bool IsAlive(bool withChildren) { return playing; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // ---- physics as plain state ----
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
        public void AddForce(Vector3 force, ForceMode mode) { AddForce(force); }
        public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
        public void AddTorque(Vector3 torque, ForceMode mode) { AddTorque(torque); }
        public void AddRelativeTorque(Vector3 torque) { AddRelativeTorque(torque, ForceMode.Force); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var t = transform.TransformDirection(torque) * Time.deltaTime;
            var v = angularVelocity + t;
            angularVelocity = v.magnitude > maxAngularVelocity ? v.normalized * maxAngularVelocity : v;
        }
    }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyType2D bodyType { get; set; }
        public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime; }
        public void AddTorque(float torque) { angularVelocity += torque * Time.deltaTime; }
        public void AddTorque(float torque, ForceMode2D mode) { angularVelocity += torque; }
        public void MovePosition(Vector2 p) { transform.position = p; }
        public void MoveRotation(float angle) { transform.rotation = Quaternion.Euler(0, 0, angle); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
        public bool OverlapPoint(Vector2 point) { return bounds.Contains(point); }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
    public class PolygonCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return gameObject?.transform; } }
    }
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return gameObject?.transform; } }
    }
}
