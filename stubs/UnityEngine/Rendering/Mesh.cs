// Stand-in for Unity's UnityEngine.Mesh (the engine is not rebuilt here): the mesh data held as arrays,
// sub-meshes as index lists, with normals and bounds recalculated for real and CombineMeshes done on the data.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    /// <summary>Width of the mesh indices.</summary>
    public enum IndexFormat { UInt16, UInt32 }
}

namespace UnityEngine
{
    /// <summary>What the indices of a sub-mesh describe.</summary>
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    /// <summary>One mesh and its transform for Mesh.CombineMeshes.</summary>
    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>Mesh data: vertices, attributes and sub-meshes.</summary>
    public sealed class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private Vector4[] _tangents = new Vector4[0];
        private Vector2[] _uv = new Vector2[0];
        private Vector2[] _uv2 = new Vector2[0];
        private Color[] _colors = new Color[0];
        private List<int[]> _indices = new List<int[]> { new int[0] };
        private List<MeshTopology> _topologies = new List<MeshTopology> { MeshTopology.Triangles };

        public Mesh() { }

        public IndexFormat indexFormat { get; set; } = IndexFormat.UInt16;
        public Bounds bounds { get; set; }
        public int vertexCount => _vertices.Length;

        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set => _vertices = Copy(value); }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = Copy(value); }
        public Vector4[] tangents { get => (Vector4[])_tangents.Clone(); set => _tangents = Copy(value); }
        public Vector2[] uv { get => (Vector2[])_uv.Clone(); set => _uv = Copy(value); }
        public Vector2[] uv2 { get => (Vector2[])_uv2.Clone(); set => _uv2 = Copy(value); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = Copy(value); }

        /// <summary>All triangle indices of all sub-meshes.</summary>
        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                for (int i = 0; i < _indices.Count; i++)
                {
                    if (_topologies[i] == MeshTopology.Triangles)
                    {
                        all.AddRange(_indices[i]);
                    }
                }
                return all.ToArray();
            }
            set
            {
                subMeshCount = 1;
                SetTriangles(value, 0);
            }
        }

        public int subMeshCount
        {
            get => _indices.Count;
            set
            {
                value = Math.Max(value, 0);
                while (_indices.Count > value)
                {
                    _indices.RemoveAt(_indices.Count - 1);
                    _topologies.RemoveAt(_topologies.Count - 1);
                }
                while (_indices.Count < value)
                {
                    _indices.Add(new int[0]);
                    _topologies.Add(MeshTopology.Triangles);
                }
            }
        }

        public void Clear(bool keepVertexLayout = true)
        {
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _tangents = new Vector4[0];
            _uv = new Vector2[0];
            _uv2 = new Vector2[0];
            _colors = new Color[0];
            _indices = new List<int[]> { new int[0] };
            _topologies = new List<MeshTopology> { MeshTopology.Triangles };
            bounds = default;
        }

        public void SetVertices(List<Vector3> inVertices) => _vertices = inVertices?.ToArray() ?? new Vector3[0];
        public void SetVertices(Vector3[] inVertices) => vertices = inVertices;
        public void SetNormals(List<Vector3> inNormals) => _normals = inNormals?.ToArray() ?? new Vector3[0];
        public void SetNormals(Vector3[] inNormals) => normals = inNormals;
        public void SetTangents(List<Vector4> inTangents) => _tangents = inTangents?.ToArray() ?? new Vector4[0];
        public void SetColors(List<Color> inColors) => _colors = inColors?.ToArray() ?? new Color[0];

        public void SetUVs(int channel, List<Vector2> uvs) => SetUVs(channel, uvs?.ToArray());

        /// <summary>
        /// Only channels 0 and 1 are stored here, and any other channel is silently ignored. Unity
        /// accepts channels 0 to 7, which fill uv through uv8.
        /// </summary>
        public void SetUVs(int channel, Vector2[] uvs)
        {
            if (channel == 0)
            {
                uv = uvs;
            }
            else if (channel == 1)
            {
                uv2 = uvs;
            }
        }

        public void GetVertices(List<Vector3> target) { target.Clear(); target.AddRange(_vertices); }
        public void GetNormals(List<Vector3> target) { target.Clear(); target.AddRange(_normals); }

        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds = true, int baseVertex = 0)
            => SetIndices(triangles, MeshTopology.Triangles, submesh, calculateBounds, baseVertex);

        public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds = true, int baseVertex = 0)
            => SetIndices(triangles?.ToArray(), MeshTopology.Triangles, submesh, calculateBounds, baseVertex);

        /// <summary>
        /// Indices are not checked against the vertex count here, so indices that point past the
        /// last vertex are stored as given. Unity rejects triangles that reference vertices the
        /// mesh does not have.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds = true, int baseVertex = 0)
        {
            if (submesh < 0 || submesh >= _indices.Count)
            {
                throw new IndexOutOfRangeException("Mesh.SetIndices: sub-mesh index out of range");
            }
            var copy = indices == null ? new int[0] : (int[])indices.Clone();
            if (baseVertex != 0)
            {
                for (int i = 0; i < copy.Length; i++)
                {
                    copy[i] += baseVertex;
                }
            }
            _indices[submesh] = copy;
            _topologies[submesh] = topology;
            if (calculateBounds)
            {
                RecalculateBounds();
            }
        }

        public int[] GetTriangles(int submesh) => _topologies[submesh] == MeshTopology.Triangles ? (int[])_indices[submesh].Clone() : new int[0];

        /// <summary>Bounds of the vertices (all of them, as Unity does).</summary>
        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = default;
                return;
            }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var v in _vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>Area-weighted vertex normals from the triangles.</summary>
        public void RecalculateNormals()
        {
            var n = new Vector3[_vertices.Length];
            for (int s = 0; s < _indices.Count; s++)
            {
                if (_topologies[s] != MeshTopology.Triangles)
                {
                    continue;
                }
                var tri = _indices[s];
                for (int i = 0; i + 2 < tri.Length; i += 3)
                {
                    int a = tri[i], b = tri[i + 1], c = tri[i + 2];
                    var face = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                    n[a] += face;
                    n[b] += face;
                    n[c] += face;
                }
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            _normals = n;
        }

        /// <summary>Joins the meshes (vertices moved by each transform) into this one.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var v = new List<Vector3>();
            var nrm = new List<Vector3>();
            var uvs = new List<Vector2>();
            var cols = new List<Color>();
            var subs = new List<int[]>();
            bool hasN = true, hasUv = true, hasC = true;
            foreach (var ci in combine)
            {
                if (ci.mesh == null)
                {
                    continue;
                }
                hasN &= ci.mesh._normals.Length == ci.mesh._vertices.Length;
                hasUv &= ci.mesh._uv.Length == ci.mesh._vertices.Length;
                hasC &= ci.mesh._colors.Length == ci.mesh._vertices.Length;
            }
            foreach (var ci in combine)
            {
                var m = ci.mesh;
                if (m == null)
                {
                    continue;
                }
                int offset = v.Count;
                foreach (var p in m._vertices)
                {
                    v.Add(useMatrices ? ci.transform.MultiplyPoint3x4(p) : p);
                }
                if (hasN)
                {
                    foreach (var p in m._normals)
                    {
                        nrm.Add(useMatrices ? ci.transform.MultiplyVector(p).normalized : p);
                    }
                }
                if (hasUv)
                {
                    uvs.AddRange(m._uv);
                }
                if (hasC)
                {
                    cols.AddRange(m._colors);
                }
                int sub = Math.Min(Math.Max(ci.subMeshIndex, 0), m._indices.Count - 1);
                var src = m._indices[sub];
                var idx = new int[src.Length];
                for (int i = 0; i < idx.Length; i++)
                {
                    idx[i] = src[i] + offset;
                }
                subs.Add(idx);
            }
            // Clear empties the tangents and uv2 of this mesh, and nothing below refills them, so
            // the combined mesh has neither. Unity carries those attributes over from the source
            // meshes.
            Clear();
            _vertices = v.ToArray();
            _normals = hasN ? nrm.ToArray() : new Vector3[0];
            _uv = hasUv ? uvs.ToArray() : new Vector2[0];
            _colors = hasC ? cols.ToArray() : new Color[0];
            if (v.Count > 65535)
            {
                indexFormat = IndexFormat.UInt32;
            }
            if (mergeSubMeshes)
            {
                var all = new List<int>();
                subs.ForEach(all.AddRange);
                _indices[0] = all.ToArray();
            }
            else
            {
                subMeshCount = Math.Max(subs.Count, 1);
                for (int i = 0; i < subs.Count; i++)
                {
                    _indices[i] = subs[i];
                }
            }
            RecalculateBounds();
        }

        /// <summary>A copy of all the data.</summary>
        internal Mesh Copy()
        {
            return new Mesh
            {
                _vertices = _vertices, _normals = _normals, _tangents = _tangents, _uv = _uv, _uv2 = _uv2, _colors = _colors,
                _indices = new List<int[]>(_indices), _topologies = new List<MeshTopology>(_topologies),
                indexFormat = indexFormat, bounds = bounds
            };
        }
        /// <summary>
        /// Nothing is uploaded, and markNoLongerReadable is ignored, so the mesh data stays
        /// readable. In Unity, passing true frees the CPU copy, and scripts can no longer read the
        /// mesh data.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable) { }

        private static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
    }
}
