// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: nodes, made into a GameObject
// hierarchy with their transforms (TRS or matrix) and mesh components.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Converters;
using Siccity.GLTFUtility.Importer;
using UnityEngine;

namespace Siccity.GLTFUtility
{
    /// <summary>A node of the scene graph: children, transform and what it shows.</summary>
    public class GLTFNode
    {
        [JsonProperty("name")] public string name;
        [JsonProperty("children")] public int[] children;
        [JsonProperty("mesh")] public int? mesh;
        /// <summary>Column-major 4x4 matrix; used when present instead of translation/rotation/scale.</summary>
        [JsonProperty("matrix")] public float[] matrix;
        [JsonProperty("translation")] public float[] translation;
        /// <summary>Unit quaternion x, y, z, w.</summary>
        [JsonProperty("rotation")] public float[] rotation;
        [JsonProperty("scale")] public float[] scale;

        /// <summary>Sets the local position, rotation and scale of <paramref name="transform"/>, in Unity's axes.</summary>
        public void ApplyTRS(Transform transform)
        {
            Vector3 position = Vector3.zero;
            Quaternion orientation = Quaternion.identity;
            Vector3 size = Vector3.one;
            if (matrix != null && matrix.Length == 16)
            {
                GLTFHandedness.DecomposeMatrix(matrix, out position, out orientation, out size);
            }
            else
            {
                if (translation != null && translation.Length == 3) position = GLTFHandedness.Position(translation[0], translation[1], translation[2]);
                if (rotation != null && rotation.Length == 4) orientation = GLTFHandedness.Rotation(rotation[0], rotation[1], rotation[2], rotation[3]);
                if (scale != null && scale.Length == 3) size = new Vector3(scale[0], scale[1], scale[2]);
            }
            transform.localPosition = position;
            transform.localRotation = orientation;
            transform.localScale = size;
        }

        /// <summary>The GameObject of one node.</summary>
        public class ImportResult
        {
            public int? parent;
            public int[] children;
            public Transform transform;

            public bool IsRoot => !parent.HasValue;
        }

        /// <summary>Creates one GameObject per node (main thread), parents them as the glTF children lists
        /// say, and gives mesh nodes a MeshFilter and MeshRenderer.</summary>
        public class ImportTask : ImportTask<ImportResult[]>
        {
            private readonly IReadOnlyList<GLTFNode> _nodes;
            private readonly GLTFMesh.ImportTask _meshTask;

            public ImportTask(IReadOnlyList<GLTFNode> nodes, GLTFMesh.ImportTask meshTask, GLTFSkin.ImportTask skinTask, IReadOnlyList<GLTFCamera> cameras) : base(meshTask, skinTask)
            {
                _nodes = nodes;
                _meshTask = meshTask;
                task = CreateTask(() => { });
            }

            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                int n = _nodes?.Count ?? 0;
                Result = new ImportResult[n];
                for (int i = 0; i < n; i++)
                {
                    GLTFNode node = _nodes[i];
                    GameObject go = new GameObject(string.IsNullOrEmpty(node.name) ? "Node" + i : node.name);
                    Result[i] = new ImportResult { children = node.children, transform = go.transform };
                }
                for (int i = 0; i < n; i++)
                {
                    if (_nodes[i].children == null) continue;
                    foreach (int child in _nodes[i].children)
                    {
                        if (child < 0 || child >= n) continue;
                        Result[child].parent = i;
                        Result[child].transform.SetParent(Result[i].transform, false);
                    }
                }
                for (int i = 0; i < n; i++)
                {
                    GLTFNode node = _nodes[i];
                    node.ApplyTRS(Result[i].transform);
                    GLTFMesh.ImportResult[] meshes = _meshTask?.Result;
                    if (node.mesh.HasValue && meshes != null && node.mesh.Value < meshes.Length)
                    {
                        GameObject go = Result[i].transform.gameObject;
                        go.AddComponent<MeshFilter>().sharedMesh = meshes[node.mesh.Value].mesh;
                        go.AddComponent<MeshRenderer>().sharedMaterials = meshes[node.mesh.Value].materials;
                    }
                    onProgress?.Invoke((i + 1f) / n);
                }
                IsCompleted = true;
                yield break;
            }
        }
    }
}
