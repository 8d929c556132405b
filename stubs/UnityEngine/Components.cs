// Stand-in for the Unity engine's built-in components: physics (Collider, BoxCollider, Rigidbody),
// audio (AudioSource keeps what it played, plays on awake), Animator (bool parameters and one clip
// whose events fire after their time), rendering (Camera, Canvas, Mesh, MeshFilter, Sprite,
// SpriteRenderer).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    struct Bounds
    {
        internal Vector3 min, max;

        internal bool Overlaps(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x &&
            min.y <= other.max.y && max.y >= other.min.y &&
            min.z <= other.max.z && max.z >= other.min.z;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        /// <summary>The world box around the collider's turned and scaled corners.</summary>
        internal Bounds WorldBounds()
        {
            var b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -size.x / 2 : size.x / 2, (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2);
                var p = transform.TransformPoint(corner);
                b.min = new Vector3(Math.Min(b.min.x, p.x), Math.Min(b.min.y, p.y), Math.Min(b.min.z, p.z));
                b.max = new Vector3(Math.Max(b.max.x, p.x), Math.Max(b.max.y, p.y), Math.Max(b.max.z, p.z));
            }
            return b;
        }
    }

    public class BoxCollider : Collider { }

    public enum ForceMode { Acceleration }

    /// <summary>Moves by its velocity each fixed step unless kinematic; no gravity, no contacts.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity = Vector3.zero;
        public Vector3 angularVelocity = Vector3.zero;

        /// <summary>An acceleration for one fixed step, whatever the body's mass.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.fixedDeltaTime;

        public void ResetInertiaTensor() { }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name) => new AudioClip { name = name };
    }

    /// <summary>Plays nothing; it keeps the names of what it played, for the host to print.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true;
        public readonly List<string> Played = new List<string>();

        /// <summary>A source set to play on awake starts its clip whenever it is switched on.</summary>
        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play() => Played.Add((clip != null ? clip.name : "") + " (play)");

        public void Stop() { }

        public void PlayOneShot(AudioClip oneShot) => Played.Add(oneShot != null ? oneShot.name : "");
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public object parameter;
    }

    public class AnimationClip : Object
    {
        public List<AnimationEvent> events = new List<AnimationEvent>();

        /// <summary>A clip of the given length whose event calls the method at its end.</summary>
        public static AnimationClip WithEndEvent(string name, float length, string functionName, object parameter = null)
        {
            var clip = new AnimationClip { name = name };
            clip.events.Add(new AnimationEvent { time = length, functionName = functionName, parameter = parameter });
            return clip;
        }
    }

    /// <summary>Keeps its bool parameters; its clip plays from the start each time it is enabled
    /// and sends each event to the scripts of its object once the clip reaches the event's time.</summary>
    public class Animator : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] List<string> trueBools = new List<string>();
        float clipTime;
        int nextEvent;

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value) trueBools.Add(name);
        }

        void OnEnable()
        {
            clipTime = 0;
            nextEvent = 0;
        }

        internal void Advance(float delta)
        {
            if (clip == null) return;
            clipTime += delta;
            var events = clip.events.OrderBy(e => e.time).ToList();
            while (nextEvent < events.Count && events[nextEvent].time <= clipTime + 1e-4f && gameObject.activeInHierarchy && enabled)
            {
                var e = events[nextEvent++];
                Engine.SendMessage(gameObject, e.functionName, e.parameter);
            }
        }
    }

    public class Camera : Behaviour { }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class Mesh : Object
    {
        public static Mesh Create(string name) => new Mesh { name = name };
    }

    public class Material : Object { }

    public class Sprite : Object
    {
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
