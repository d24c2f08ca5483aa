using System.Collections.Generic;
using MellaRix;
using UnityEngine;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Collects the polygons of one FBX model and builds them into the scene: a body (part)
    /// component under the model's component holding one node with one LOD group, and one mesh
    /// per material. Polygons are fanned into
    /// triangles; corners that share vertex, normal and UV share one mesh vertex.
    /// </summary>
    public class FBXObjectBuilder
    {
        /// <summary>The model (object) name.</summary>
        public string _name;

        private readonly FBXDataReader _reader;
        private readonly ISceneFactory _factory;
        private readonly long _id;
        private readonly ComponentsContainer _container;
        private readonly Dictionary<long, MeshData> _meshes = new Dictionary<long, MeshData>();

        /// <summary>Vertices, normals, UVs and triangles of one material.</summary>
        private class MeshData
        {
            public readonly List<float[]> Vertices = new List<float[]>();
            public readonly List<float[]> Normals = new List<float[]>();
            public readonly List<float[]> UVs = new List<float[]>();
            public readonly List<int> Triangles = new List<int>();
            public readonly Dictionary<(float[], float[], float[]), int> Lookup = new Dictionary<(float[], float[], float[]), int>();
            public bool HasUV = true;
        }

        public FBXObjectBuilder(string name, FBXDataReader reader, ISceneFactory factory, long id, ComponentsContainer container)
        {
            _name = name;
            _reader = reader;
            _factory = factory;
            _id = id;
            _container = container;
        }

        /// <summary>Number of polygons pushed so far.</summary>
        public int PushedFaceCount { get; private set; }

        /// <summary>
        /// Adds one polygon of the material: per corner the vertex index, the normal index and
        /// the UV index into the given lists. An index out of range (or a normal that points away
        /// from the polygon) is replaced by the polygon's own normal, a missing UV by none.
        /// </summary>
        public void PushFace(long materialID, List<int> vertexIndices, List<int> normalIndices, List<int> uvIndices,
            List<float[]> vertices, List<float[]> normals, List<float[]> uvs)
        {
            if (vertexIndices.Count < 3)
                return;
            if (!_meshes.TryGetValue(materialID, out var mesh))
            {
                mesh = new MeshData();
                _meshes.Add(materialID, mesh);
            }

            var faceNormal = FaceNormal(vertexIndices, vertices);
            var corners = new int[vertexIndices.Count];
            for (var i = 0; i < corners.Length; i++)
            {
                var vi = vertexIndices[i];
                if (vi < 0 || vi >= vertices.Count)
                    return;
                var position = vertices[vi];

                var ni = i < normalIndices.Count ? normalIndices[i] : -1;
                var normal = ni >= 0 && ni < normals.Count && Dot(normals[ni], faceNormal) > 0.5f ? normals[ni] : faceNormal;

                var ui = i < uvIndices.Count ? uvIndices[i] : -1;
                float[] uv = null;
                if (uvs != null && ui >= 0 && ui < uvs.Count)
                    uv = uvs[ui];
                else
                    mesh.HasUV = false;

                var key = (position, normal, uv);
                if (!mesh.Lookup.TryGetValue(key, out var index))
                {
                    index = mesh.Vertices.Count;
                    mesh.Vertices.Add(position);
                    mesh.Normals.Add(normal);
                    mesh.UVs.Add(uv ?? new float[2]);
                    mesh.Lookup.Add(key, index);
                }
                corners[i] = index;
            }

            for (var i = 1; i + 1 < corners.Length; i++)
            {
                mesh.Triangles.Add(corners[0]);
                mesh.Triangles.Add(corners[i]);
                mesh.Triangles.Add(corners[i + 1]);
            }
            PushedFaceCount++;
        }

        /// <summary>Creates the body, its node and LOD group and one mesh per material in the scene factory.</summary>
        public void Build()
        {
            if (_meshes.Count == 0)
                return;
            var componentId = _container != null && _container.IntID != 0 ? _container.IntID : _reader._rootComponentID;
            var bodyId = _factory.AddComponent(_name, CADImport.ComponentType.Part, true, componentId);
            var nodeId = _factory.AddNode(_name, new[] { bodyId });
            var lodGroupId = _factory.AddLODGroup(nodeId);

            foreach (var entry in _meshes)
            {
                var mesh = entry.Value;
                if (mesh.Triangles.Count == 0)
                    continue;
                _reader.Materials.TryGetValue(entry.Key, out var material);
                material = material ?? _reader.DefaultMaterial;

                var textureId = -1;
                var texture = material?.Texture;
                if (texture != null && mesh.HasUV)
                    textureId = _factory.AddTexture(texture.Width, texture.Height, texture.FileData, texture.FileType, null, null);

                _factory.AddMesh(mesh.Vertices.ToArray(), mesh.Triangles.ToArray(), mesh.Normals.ToArray(),
                    mesh.HasUV ? mesh.UVs.ToArray() : null, material?.Color ?? new[] { 255, 255, 255, 255 }, textureId, true, lodGroupId);
            }
        }

        private static float[] FaceNormal(List<int> indices, List<float[]> vertices)
        {
            // Newell's method, valid for any planar or slightly bent polygon.
            var n = Vector3.zero;
            for (var i = 0; i < indices.Count; i++)
            {
                int a = indices[i], b = indices[(i + 1) % indices.Count];
                if (a < 0 || b < 0 || a >= vertices.Count || b >= vertices.Count)
                    continue;
                float[] p = vertices[a], q = vertices[b];
                n.x += (p[1] - q[1]) * (p[2] + q[2]);
                n.y += (p[2] - q[2]) * (p[0] + q[0]);
                n.z += (p[0] - q[0]) * (p[1] + q[1]);
            }
            n = n.sqrMagnitude > 0 ? n.normalized : Vector3.up;
            return new[] { n.x, n.y, n.z };
        }

        private static float Dot(float[] a, float[] b)
        {
            return a.Length < 3 ? 0 : a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        }

        public override string ToString()
        {
            return $"FBXObjectBuilder {_id} \"{_name}\": {PushedFaceCount} faces, {_meshes.Count} materials";
        }
    }
}
