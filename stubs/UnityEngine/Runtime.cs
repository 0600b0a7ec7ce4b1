// Stand-in for the Unity engine, not the engine itself: physics, input, animators, saved
// preferences and the application's settings.
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Collider : Component { }

    /// <summary>An axis-aligned box, its size times localScale, round the position.</summary>
    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
    }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    public static class Physics {
        /// <summary>The nearest box of an active object that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
            hit = new RaycastHit { distance = maxDistance };
            foreach (GameObject o in SceneManager.objects.Where(o => o.activeInHierarchy)) {
                BoxCollider box = o.GetComponent<BoxCollider>();
                if (box == null) continue;
                float near = 0, far = hit.distance;
                float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] center = { o.transform.position.x, o.transform.position.y, o.transform.position.z };
                float[] half = { box.size.x * o.transform.localScale.x / 2, box.size.y * o.transform.localScale.y / 2, box.size.z * o.transform.localScale.z / 2 };
                for (int i = 0; i < 3; i++) {
                    float t1 = (center[i] - half[i] - origin[i]) / direction[i], t2 = (center[i] + half[i] - origin[i]) / direction[i];
                    near = Math.Max(near, float.IsNaN(t1) ? near : Math.Min(t1, t2));
                    far = Math.Min(far, float.IsNaN(t1) ? far : Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance)
                    hit = new RaycastHit { collider = box, distance = near };
            }
            return hit.collider != null;
        }
    }

    public struct Touch {
        public Vector2 position, deltaPosition;
    }

    /// <summary>The host sets the pointer for each frame.</summary>
    public static class Input {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld;
        public static Touch[] touches = { };
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// The button number is ignored and every button reads the same flag, whereas Unity tells
        /// buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetMouseButton(int button) => mouseHeld;
    }

    /// <summary>Keeps the last trigger set since the last Rebind; no state machine runs.</summary>
    public class Animator : Component {
        public string trigger { get; private set; }
        public void SetTrigger(string name) => trigger = name;
        public void Rebind() => trigger = null;
    }

    /// <summary>Kept in a file in persistentDataPath, so values last from one launch to the next.</summary>
    public static class PlayerPrefs {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        public static int GetInt(string key) {
            string line = File.Exists(FilePath) ? File.ReadLines(FilePath).LastOrDefault(l => l.StartsWith(key + "=")) : null;
            return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
        }
        public static void SetInt(string key, int value) => File.AppendAllLines(FilePath, new[] { key + "=" + value });
    }

    public static class Application {
        private static string _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
        /// <summary>
        /// This value is only stored; frames run when the host calls Engine.Frame, while Unity
        /// paces its frames by this value.
        /// </summary>
        public static int targetFrameRate;
        public static string persistentDataPath {
            get => Directory.CreateDirectory(_persistentDataPath).FullName;
            set => _persistentDataPath = value;
        }
    }
}
