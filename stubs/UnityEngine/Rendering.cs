// Stand-in for the Unity engine, not the engine itself: materials, meshes, cameras and textures.
// Its renderer is a plain one: a camera fills its target with a blank background and draws no
// geometry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public enum PrimitiveType { Cube }
    public enum TextureFormat { RGB24 }

    public class Material : Object {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) {
            name = source.name;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.GetValueOrDefault(property);
    }

    public class Renderer : Component {
        private Material[] _materials = { };
        private bool instanced;
        // Reading gives the renderer's own copies, made on the first read after a set, as Unity
        // instances them.
        public Material[] materials {
            get {
                if (!instanced) _materials = _materials.Select(m => new Material(m)).ToArray();
                instanced = true;
                return _materials;
            }
            set { _materials = value; instanced = false; }
        }
        public Material material { get => materials[0]; set => materials = new[] { value }; }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class Mesh : Object {
        public Vector3[] vertices = { };
        public int[] triangles = { };
        public Vector2[] uv = { };

        /// <summary>A unit cube: four vertices and two triangles a face.</summary>
        internal static Mesh Cube() {
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            for (int face = 0; face < 6; face++) {
                int axis = face % 3, first = face * 4;
                float side = face < 3 ? 0.5f : -0.5f;
                for (int corner = 0; corner < 4; corner++) {
                    float[] p = new float[3];
                    p[axis] = side;
                    p[(axis + 1) % 3] = (corner & 1) - 0.5f;
                    p[(axis + 2) % 3] = (corner >> 1) - 0.5f;
                    vertices.Add(new Vector3(p[0], p[1], p[2]));
                }
                triangles.AddRange(side > 0
                    ? new[] { first, first + 1, first + 2, first + 2, first + 1, first + 3 }
                    : new[] { first, first + 2, first + 1, first + 1, first + 2, first + 3 });
            }
            return new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
        }
    }

    public static class Screen {
        /// <summary>
        /// These are settable fields that the host fills; in Unity they are read-only properties
        /// that give the real screen.
        /// </summary>
        public static int width = 800, height = 600;
    }

    public class Camera : Component {
        public float fieldOfView = 60;
        public RenderTexture targetTexture;

        /// <summary>
        /// Takes the first active object with any Camera; Unity picks an enabled camera tagged
        /// MainCamera, whatever its order.
        /// </summary>
        public static Camera main => SceneManager.objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Ray ScreenPointToRay(Vector3 position) {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
            Vector3 direction = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height,
                (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.TransformDirection(direction));
        }

        public void Render() => Array.Fill(targetTexture.pixels, (byte)255);
    }

    public class RenderTexture : Object {
        public static RenderTexture active;
        public readonly int width, height;
        internal readonly byte[] pixels;
        /// <summary>
        /// depth is ignored in this stub; Unity gives the texture a depth buffer with that many
        /// bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth) {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }
    }

    public class Texture2D : Object {
        public readonly int width, height;
        private readonly byte[] pixels;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }
        /// <summary>Copies a block of RenderTexture.active to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY) {
            RenderTexture from = RenderTexture.active;
            for (int row = 0; row < (int)source.height; row++)
                Array.Copy(from.pixels, (((int)source.y + row) * from.width + (int)source.x) * 3,
                    pixels, ((destY + row) * width + destX) * 3, (int)source.width * 3);
        }
        public byte[] EncodeToJPG() {
            MemoryStream stream = new MemoryStream();
            new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, stream, 75);
            return stream.ToArray();
        }
    }

    public class WaitForEndOfFrame { }
}
