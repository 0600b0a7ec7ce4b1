// Stand-in for the outline-mesh script that the outline demo came with, written from its caller:
// a thin quad on each outline edge of a mesh, for a shader that widens it by _Width.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MeshProcessor {
    /// <summary>
    /// An outline edge is used by one triangle only, or its triangles face different ways.
    /// Vertices are joined by position first, so a flat face's inner diagonal is no outline.
    /// Each edge gives its two end points twice (uv.x 0 or 1 for the side) and two triangles.
    /// </summary>
    public static Mesh processForOutlineMesh(Mesh source) {
        Dictionary<(float, float, float), int> joined = new Dictionary<(float, float, float), int>();
        int[] index = source.vertices.Select(p => joined.TryGetValue((p.x, p.y, p.z), out int j) ? j : joined[(p.x, p.y, p.z)] = joined.Count).ToArray();
        Dictionary<(int, int), (Vector3 a, Vector3 b, List<Vector3> normals)> edges = new Dictionary<(int, int), (Vector3, Vector3, List<Vector3>)>();
        int[] t = source.triangles;
        Vector3[] v = source.vertices;
        for (int i = 0; i < t.Length; i += 3) {
            Vector3 normal = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);
            normal = normal * (1 / normal.magnitude);
            for (int k = 0; k < 3; k++) {
                int a = t[i + k], b = t[i + (k + 1) % 3];
                (int, int) key = (System.Math.Min(index[a], index[b]), System.Math.Max(index[a], index[b]));
                if (!edges.ContainsKey(key)) edges[key] = (v[a], v[b], new List<Vector3>());
                edges[key].normals.Add(normal);
            }
        }
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uv = new List<Vector2>();
        List<int> triangles = new List<int>();
        foreach (var (a, b, normals) in edges.Values) {
            if (normals.Count > 1 && normals.All(n => Vector3.Dot(n, normals[0]) > 0.999f)) continue;
            int first = vertices.Count;
            vertices.AddRange(new[] { a, a, b, b });
            uv.AddRange(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) });
            triangles.AddRange(new[] { first, first + 1, first + 2, first + 2, first + 1, first + 3 });
        }
        return new Mesh { vertices = vertices.ToArray(), uv = uv.ToArray(), triangles = triangles.ToArray() };
    }
}
