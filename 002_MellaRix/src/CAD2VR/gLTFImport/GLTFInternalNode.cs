using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CAD2VR.CADImport.Conversion;
using MellaRix;
using MellaRix.Configuration;
using UnityEngine;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// The result of one glTF import (nodes with their mesh data and the materials), kept for the
    /// importer that made it, and built into the scene model: one component per node, and per
    /// mesh node a body part with a scene node holding one mesh per primitive. Node transforms are baked into the
    /// vertices (the components stay at the origin), as the other mesh importers do.
    /// </summary>
    public class GLTFInternalNode
    {
        private static readonly ConditionalWeakTable<GLTFCustomImporter, GLTFInternalNode> _results = new ConditionalWeakTable<GLTFCustomImporter, GLTFInternalNode>();

        private readonly List<GLTFAsyncNode> _nodes;
        private readonly GLTFAsyncMaterial.ImportResult[] _materials;
        private readonly Dictionary<int, int> _textureIds = new Dictionary<int, int>();

        public GLTFInternalNode(GLTFCustomImporter importer, List<GLTFAsyncNode> nodes, GLTFAsyncMaterial.ImportResult[] materials)
        {
            _nodes = nodes ?? new List<GLTFAsyncNode>();
            _materials = materials ?? new GLTFAsyncMaterial.ImportResult[0];
            if (importer != null)
            {
                _results.Remove(importer);
                _results.Add(importer, this);
            }
        }

        /// <summary>The result of the importer's last import, or null.</summary>
        public static GLTFInternalNode For(GLTFCustomImporter importer)
        {
            return importer != null && _results.TryGetValue(importer, out var result) ? result : null;
        }

        /// <summary>Adds the scene as a new assembly tree named after the file; returns the tree id.</summary>
        public int Build(ISceneFactory factory, string name)
        {
            var config = ConfigManager.Instance.Import.Format(FileFormat.FormatID.glTF);
            var treeId = factory.AddAssemblyTree(name, DefaultRotationConverter.GetDefaultRotation(config.UpAxis), config.Unit);
            var rootId = AddComponent(factory, name, treeId);
            _textureIds.Clear();
            foreach (var node in _nodes)
            {
                if (!node.Parent.HasValue)
                    BuildNode(factory, node, Matrix4x4.identity, rootId, 0);
            }
            return treeId;
        }

        private void BuildNode(ISceneFactory factory, GLTFAsyncNode node, Matrix4x4 parentWorld, int parentId, int depth)
        {
            if (depth > 256)
                return;
            var world = parentWorld * node.LocalMatrix;
            var componentId = AddComponent(factory, node.Name, parentId);
            if (node.Mesh != null)
                AddMeshes(factory, node, world, componentId);
            if (node.Children == null)
                return;
            foreach (var child in node.Children)
            {
                if (child >= 0 && child < _nodes.Count)
                    BuildNode(factory, _nodes[child], world, componentId, depth + 1);
            }
        }

        private static int AddComponent(ISceneFactory factory, string name, int parentId)
        {
            return factory.AddComponent(name, new float[3], new float[] { 0, 0, 0, 1 }, new float[] { 1, 1, 1 }, new[] { -1, -1, -1, -1 }, 0, true, parentId);
        }

        /// <summary>
        /// One mesh per primitive: the mesh data (in Unity's axes) are turned back to the file's
        /// right-handed axes, moved by the node's world matrix, and reduced to the vertices used.
        /// </summary>
        private void AddMeshes(ISceneFactory factory, GLTFAsyncNode node, Matrix4x4 world, int componentId)
        {
            var data = node.Mesh;
            if (data.vertices.Count == 0 || data.submeshes.Count == 0)
                return;
            var name = string.IsNullOrEmpty(data.name) ? node.Name : data.name;
            var bodyId = factory.AddComponent(name, CADImport.ComponentType.Part, true, componentId);
            var nodeId = factory.AddNode(name, new[] { bodyId });
            var lodGroupId = factory.AddLODGroup(nodeId);
            var normalMatrix = world.inverse.transpose;

            for (var s = 0; s < data.submeshes.Count; s++)
            {
                var source = data.submeshes[s];
                var map = new Dictionary<int, int>();
                var vertices = new List<float[]>();
                var normals = new List<float[]>();
                var uvs = new List<float[]>();
                var triangles = new int[source.Length - source.Length % 3];
                for (var i = 0; i < triangles.Length; i++)
                {
                    // Back to the file's winding (the data hold Unity's flipped one).
                    var corner = i % 3 == 0 ? i : i % 3 == 1 ? i + 1 : i - 1;
                    var index = source[corner];
                    if (!map.TryGetValue(index, out var newIndex))
                    {
                        newIndex = vertices.Count;
                        map.Add(index, newIndex);
                        var v = data.vertices[index];
                        var p = world.MultiplyPoint3x4(new Vector3(-v.x, v.y, v.z));
                        vertices.Add(new[] { p.x, p.y, p.z });
                        var n = index < data.normals.Count ? data.normals[index] : Vector3.zero;
                        var wn = normalMatrix.MultiplyVector(new Vector3(-n.x, n.y, n.z)).normalized;
                        normals.Add(new[] { wn.x, wn.y, wn.z });
                        var uv = index < data.uv0.Count ? data.uv0[index] : Vector2.zero;
                        uvs.Add(new[] { uv.x, uv.y });
                    }
                    triangles[i] = newIndex;
                }
                if (triangles.Length == 0)
                    continue;

                var materialIndex = s < data.materials.Count ? data.materials[s] : null;
                var material = materialIndex.HasValue && materialIndex.Value >= 0 && materialIndex.Value < _materials.Length ? _materials[materialIndex.Value] : null;
                var textureId = material != null && material.HasTexture ? GetTextureId(factory, materialIndex.Value, material) : -1;
                var hasNormals = normals.Exists(n => n[0] != 0 || n[1] != 0 || n[2] != 0);
                factory.AddMesh(vertices.ToArray(), triangles, hasNormals ? normals.ToArray() : null, uvs.ToArray(),
                    material?.Color ?? new[] { 255, 255, 255, 255 }, textureId, true, lodGroupId);
            }
        }

        private int GetTextureId(ISceneFactory factory, int materialIndex, GLTFAsyncMaterial.ImportResult material)
        {
            if (!_textureIds.TryGetValue(materialIndex, out var id))
            {
                id = factory.AddTexture(material.TextureWidth, material.TextureHeight, material.TextureData, material.TextureType, null, null);
                _textureIds.Add(materialIndex, id);
            }
            return id;
        }
    }
}
