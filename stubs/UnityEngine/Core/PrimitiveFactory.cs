// Stand-in for Unity's GameObject.CreatePrimitive (the engine is not rebuilt here): the primitive's mesh (Unity's sizes:
// unit cube, sphere of diameter 1, cylinder and capsule 2 high, plane 10 x 10, quad 1 x 1), a MeshRenderer with a
// default material and the collider Unity gives it.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class PrimitiveFactory
    {
        private const int Segments = 24;

        internal static GameObject Create(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // Each call builds its own mesh. In Unity, all primitives of one type share a single
            // built-in mesh asset, so here editing this sharedMesh changes only this one object.
            var mesh = new Mesh { name = type.ToString() };
            var verts = new List<Vector3>();
            var uvs = new List<Vector2>();
            var tris = new List<int>();
            switch (type)
            {
                case PrimitiveType.Cube:
                    foreach (Vector3 n in new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back })
                    {
                        Vector3 u = Math.Abs(n.y) > 0.5f ? Vector3.right : Vector3.Cross(Vector3.up, n);
                        Face(verts, uvs, tris, n * 0.5f, u * 0.5f, Vector3.Cross(u, n) * 0.5f);
                    }
                    break;
                case PrimitiveType.Quad:
                    Face(verts, uvs, tris, Vector3.zero, Vector3.left * 0.5f, Vector3.Cross(Vector3.left, Vector3.back) * 0.5f);
                    break;
                case PrimitiveType.Plane:
                    Grid(verts, uvs, tris, 10, 10, (s, t) => new Vector3(5f - 10f * s, 0f, 5f - 10f * t), p => Vector3.up);
                    break;
                case PrimitiveType.Sphere:
                    Grid(verts, uvs, tris, Segments, Segments / 2, (s, t) => Polar(s, t, 0.5f, 0f), p => p);
                    break;
                case PrimitiveType.Cylinder:
                    Grid(verts, uvs, tris, Segments, 1, (s, t) => Ring(s, 0.5f, t * 2f - 1f), p => new Vector3(p.x, 0f, p.z));
                    Grid(verts, uvs, tris, Segments, 1, (s, t) => Ring(s, 0.5f * t, 1f), p => Vector3.up);
                    Grid(verts, uvs, tris, Segments, 1, (s, t) => Ring(s, 0.5f * t, -1f), p => Vector3.down);
                    break;
                case PrimitiveType.Capsule:
                    Grid(verts, uvs, tris, Segments, Segments / 2, (s, t) => Polar(s, t, 0.5f, t < 0.5f ? -0.5f : 0.5f),
                        p => p - new Vector3(0f, Mathf.Clamp(p.y, -0.5f, 0.5f), 0f));
                    break;
            }
            mesh.vertices = verts.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = tris.ToArray();
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            // Each primitive gets a new material here. In Unity, every primitive shares the one
            // Default-Material asset, so here a change to sharedMaterial does not spread to other
            // primitives.
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
            switch (type)
            {
                case PrimitiveType.Cube:
                    go.AddComponent<BoxCollider>();
                    break;
                case PrimitiveType.Sphere:
                    go.AddComponent<SphereCollider>();
                    break;
                case PrimitiveType.Capsule:
                case PrimitiveType.Cylinder:
                    go.AddComponent<CapsuleCollider>();
                    break;
                default:
                    go.AddComponent<MeshCollider>().sharedMesh = mesh;
                    break;
            }
            return go;
        }

        private static Vector3 Polar(float s, float t, float r, float yOffset)
        {
            float lat = (t - 0.5f) * Mathf.PI, lon = s * 2f * Mathf.PI;
            return new Vector3(Mathf.Cos(lat) * Mathf.Cos(lon) * r, Mathf.Sin(lat) * r + yOffset, Mathf.Cos(lat) * Mathf.Sin(lon) * r);
        }

        private static Vector3 Ring(float s, float r, float y)
            => new Vector3(Mathf.Cos(s * 2f * Mathf.PI) * r, y, Mathf.Sin(s * 2f * Mathf.PI) * r);

        /// <summary>One square face with centre c and half-axes u, v (front side towards u x v reversed, i.e. the normal).</summary>
        private static void Face(List<Vector3> verts, List<Vector2> uvs, List<int> tris, Vector3 c, Vector3 u, Vector3 v)
        {
            int b = verts.Count;
            verts.AddRange(new[] { c - u - v, c - u + v, c + u + v, c + u - v });
            uvs.AddRange(new[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) });
            tris.AddRange(new[] { b, b + 1, b + 2, b, b + 2, b + 3 });
        }

        /// <summary>A (cols x rows) grid of points; each triangle is turned to face along outward(point).</summary>
        private static void Grid(List<Vector3> verts, List<Vector2> uvs, List<int> tris, int cols, int rows,
                                 Func<float, float, Vector3> point, Func<Vector3, Vector3> outward)
        {
            int b = verts.Count;
            for (int j = 0; j <= rows; j++)
                for (int i = 0; i <= cols; i++)
                {
                    verts.Add(point((float)i / cols, (float)j / rows));
                    uvs.Add(new Vector2((float)i / cols, (float)j / rows));
                }
            for (int j = 0; j < rows; j++)
                for (int i = 0; i < cols; i++)
                {
                    int a = b + j * (cols + 1) + i, c = a + cols + 1;
                    Tri(verts, tris, a, a + 1, c + 1, outward);
                    Tri(verts, tris, a, c + 1, c, outward);
                }
        }

        private static void Tri(List<Vector3> verts, List<int> tris, int a, int b, int c, Func<Vector3, Vector3> outward)
        {
            Vector3 n = Vector3.Cross(verts[b] - verts[a], verts[c] - verts[a]);
            if (n.sqrMagnitude < 1e-12f) return;
            Vector3 o = outward((verts[a] + verts[b] + verts[c]) / 3f);
            if (Vector3.Dot(n, o) < 0f) tris.AddRange(new[] { a, c, b });
            else tris.AddRange(new[] { a, b, c });
        }
    }
}
