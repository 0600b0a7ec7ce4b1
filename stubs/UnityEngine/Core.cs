// Stand-in for the Unity engine, not the engine itself: the objects, components and transforms
// that the scripts use, and the host's part of loading a scene and running frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using Q = System.Numerics.Quaternion;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum Space { World, Self }

    public class Object {
        public string name;
        internal bool destroyed;
        // As in Unity, an object of an unloaded scene compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object") {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }
        /// <summary>
        /// In this stub this only sets the flag; Unity also runs OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// The component is only added here; Unity runs a new behaviour's Awake at once on an
        /// active object, while this stub waits for the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public static GameObject CreatePrimitive(PrimitiveType type) {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = Mesh.Cube();
            go.AddComponent<MeshRenderer>().material = new Material { name = "Default-Material" };
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component {
        internal readonly HashSet<string> called = new HashSet<string>();
        public static void print(object message) => Console.WriteLine(message);
        /// <summary>
        /// Runs the whole routine at once and ignores what it yields, unlike Unity, which resumes
        /// it frame by frame and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            while (routine.MoveNext()) { }
        }
    }

    public class Transform : Component {
        private Vector3 _position;
        private readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        internal Q q = Q.Identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
        // Children move by the parent's offset; parents' rotation and scale are not composed.
        public Vector3 position {
            get => _position;
            set {
                Vector3 offset = value - _position;
                _position = value;
                foreach (Transform child in children) child.position += offset;
            }
        }
        public Quaternion rotation { get => new Quaternion { q = q }; set => q = value.q; }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
        // Unity's order: Z, then X, then Y, in degrees from 0 to 360.
        public Vector3 eulerAngles {
            get {
                float sx = 2 * (q.X * q.W - q.Y * q.Z);
                float x = MathF.Asin(Math.Clamp(sx, -1, 1)), y, z = 0;
                if (MathF.Abs(sx) < 0.99999f) {
                    y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                    z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                } else
                    y = MathF.Atan2(-2 * (q.X * q.Z - q.W * q.Y), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
            set => q = Axis(Vector3.up, value.y) * Axis(new Vector3(1, 0, 0), value.x) * Axis(new Vector3(0, 0, 1), value.z);
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) =>
            q = relativeTo == Space.World ? Axis(axis, angle) * q : q * Axis(axis, angle);
        public void Translate(Vector3 translation) => position += TransformDirection(translation);
        internal Vector3 TransformDirection(Vector3 v) =>
            Vector3.From(System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), q));

        private static Q Axis(Vector3 axis, float degrees) =>
            Q.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(new System.Numerics.Vector3(axis.x, axis.y, axis.z)), degrees * MathF.PI / 180);
        private static float Degrees(float radians) {
            // Rounds to three decimals before wrapping into 0 to 360; Unity does not round.
            float d = MathF.Round(radians * 180 / MathF.PI, 3) % 360;
            return d < 0 ? d + 360 : d;
        }
    }

    /// <summary>The host's part that Unity does: filling serialized fields and running frames.</summary>
    public static class Engine {
        /// <summary>Sets fields of a component by name, as loading a scene does: name, value, name, value...</summary>
        public static T Set<T>(T component, params object[] fieldsAndValues) where T : Component {
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                typeof(T).GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(component, fieldsAndValues[i + 1]);
            return component;
        }

        /// <summary>Awake once, then Start once, then Update, on active objects made before the frame.</summary>
        public static void Frame() {
            List<MonoBehaviour> behaviours = SceneManager.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (string step in new[] { "Awake", "Start", "Update" })
                foreach (MonoBehaviour b in behaviours)
                    if (b && b.gameObject.activeInHierarchy && (step == "Update" || b.called.Add(step)))
                        b.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
        }
    }
}
