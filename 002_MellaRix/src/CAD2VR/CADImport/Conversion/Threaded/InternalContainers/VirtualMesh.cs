/*
 * Accumulates the vertices, optional normals and UVs, and flat triangle indices of one mesh, and
 * hands them out as fresh arrays. Normals and UVs are kept only while every vertex so far has
 * supplied one. The first vertex that arrives without one drops the whole list and clears the
 * matching Has flag for good. Colour, solidity and texture are carried alongside for the scene
 * factory.
 */
using System;
using System.Collections.Generic;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public class VirtualMesh
    {
        private List<float[]> _vertices;
        private List<float[]> _normals;
        private List<float[]> _uvs;
        private int[] _color;
        private List<int> _triangles;
        private bool _isSolid;
        private VirtualTexture _texture;

        /// <summary>
        /// Each read copies the list into a new array, so callers should read once and reuse the
        /// result.
        /// </summary>
        public float[][] Vertices => _vertices.ToArray();

        public int[] Tris => _triangles.ToArray();

        public float[][] Normals => _normals.ToArray();

        public float[][] UVs => _uvs.ToArray();

        public VirtualTexture Texture => _texture;

        public int[] Color => _color;

        public bool IsSolid
        {
            get => _isSolid;
            set => _isSolid = value;
        }

        public bool HasNormals { get; protected set; }

        public bool HasUVs { get; protected set; }

        public int VertexCount => _vertices.Count;

        public VirtualMesh(int[] color, bool isSolid, int capacity = 1024 * 64 - 1)
        {
            // 715827882 is int.MaxValue / 3, the largest capacity whose triple still fits in an
            // int; above that the capacity is clamped to int.MaxValue. The default of 65535
            // reserves 196605 entries.
            var verticesCapacity = 715827882 < capacity ? int.MaxValue : capacity * 3;
            _vertices = new List<float[]>(verticesCapacity);
            _normals = new List<float[]>(verticesCapacity);
            _uvs = new List<float[]>(verticesCapacity);
            _color = color;
            _triangles = new List<int>(capacity);
            _isSolid = isSolid;
        }

        public int AddVertex(float[] position, float[] normal = null, float[] uv = null)
        {
            _vertices.Add(position);
            // A normal is accepted only if every earlier vertex had one. For example, three
            // vertices with normals followed by a fourth without one clears the list; on the fifth
            // the count is 5 against 0 + 1, so normals stay off.
            if (normal != null && _vertices.Count == _normals.Count + 1)
            {
                HasNormals = true;
                _normals.Add(normal);
            }
            else
            {
                HasNormals = false;
                if (_normals.Count > 0)
                    _normals = new List<float[]>(0);
            }

            if (uv != null && _vertices.Count == _uvs.Count + 1)
            {
                HasUVs = true;
                _uvs.Add(uv);
            }
            else
            {
                HasUVs = false;
                if (_uvs.Count > 0)
                    _uvs = new List<float[]>();
            }

            // Returns the index of the vertex just added, ready for use in AddTriangle.
            return VertexCount - 1;
        }

        public void SetTexture(VirtualTexture texture)
        {
            _texture = texture;
        }

        public void AddTriangle(int[] triangle)
        {
            if (triangle == null)
                throw new ArgumentNullException("triangle");
            if (triangle.Length != 3)
                throw new ArgumentException("Parameter 'triangle' must have the length 3!");

            // Indices are stored flat, three per triangle, and are not checked against
            // VertexCount.
            for (var i = 0; i < 3; i++) _triangles.Add(triangle[i]);
        }
    }
}
