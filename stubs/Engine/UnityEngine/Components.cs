// Stand-in for the engine's built-in components, kept as plain state: renderers, animator, particles, audio, physics bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        /// <summary>
        /// The first read creates one plain material named Default-Material and keeps it; Unity's
        /// getter instead returns a per-renderer copy of the shared material.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material { name = "Default-Material" }); } set { mat = value; } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public string lastPlayed { get; private set; }
        public void SetTrigger(string name) { triggers.Add(name); lastPlayed = name; }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        /// <summary>
        /// The hashed-id overload does nothing, while in Unity it sets the trigger just as the name
        /// overload does.
        /// </summary>
        public void SetTrigger(int id) { }
        public void Play(string stateName) { lastPlayed = stateName; }
        public void Play(string stateName, int layer) { lastPlayed = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
        public void Update(float deltaTime) { }
    }

    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = clip != null; return isPlaying; }
        /// <summary>
        /// Returns true and sets isPlaying for any name, even one with no clip, whereas Unity
        /// returns false when no animation has that name.
        /// </summary>
        public bool Play(string animation) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        public void Stop(string name) { isPlaying = false; }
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
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
        }

        internal MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        internal MinMaxCurve startRotationValue, startSizeValue = new MinMaxCurve(1f), startSpeedValue = new MinMaxCurve(5f), startLifetimeValue = new MinMaxCurve(5f), rate = new MinMaxCurve(10f);
        internal float durationValue = 5f, simSpeed = 1f;
        internal bool loopValue = true, emissionEnabled = true;
        bool playing;

        public MainModule main { get { return new MainModule(this); } }
        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
        public void Stop() { isPlaying = false; }
    }
    public class AudioListener : Behaviour
    {
    }

    // ---- physics as plain state ----
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // ForceMode, mass and inertia are ignored, unlike Unity: the world-space torque times
            // Time.deltaTime is added to angularVelocity at once, and the result's length is
            // capped, e.g. a sum of length 10 with maxAngularVelocity 7 is scaled to length 7.
            var t = transform.TransformDirection(torque) * Time.deltaTime;
            var v = angularVelocity + t;
            angularVelocity = v.magnitude > maxAngularVelocity ? v.normalized * maxAngularVelocity : v;
        }
    }
    public class Rigidbody2D : Component
    {
    }

    public class Collider : Behaviour
    {
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class Collider2D : Behaviour
    {
    }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
    public class PolygonCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }

}
