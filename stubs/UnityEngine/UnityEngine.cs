// A stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts
// and the example call, and the engine's frame loop (Awake, Start, Update, Time).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unlike Unity, which copies the original's components and children, this stub makes
            // an empty object with only the "(Clone)" name and the parent.
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T[] GetComponentsInChildren<T>() => components.OfType<T>()
            .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        /// <summary>
        /// A plain world-space field here, so moving a parent does not carry its children along as
        /// Unity does.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    // Moves its transform; no collisions.
    public class CharacterController : Component
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => this * (1 / magnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        private N.Quaternion q;
        public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

        public static Quaternion LookRotation(Vector3 forward) => new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(
            N.Matrix4x4.CreateWorld(N.Vector3.Zero, new N.Vector3(-forward.x, -forward.y, -forward.z), N.Vector3.UnitY)) };

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed for every frame in this stub, while Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 64;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    // The engine's player: runs frames over the scripts on these objects and their descendants.
    public static class FrameLoop
    {
        public static void Run(int frames, params GameObject[] roots)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.time += Time.deltaTime;
                var scripts = roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).ToList();
                // Awake runs on the first frame that reaches the script, not when the component is
                // added as in Unity.
                foreach (var s in scripts.Where(s => !s.awoken)) { s.awoken = true; Call(s, "Awake"); }
                foreach (var s in scripts.Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
                foreach (var s in scripts) Call(s, "Update");
            }
        }

        private static void Call(MonoBehaviour script, string method) => script.GetType()
            .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
    }
}
