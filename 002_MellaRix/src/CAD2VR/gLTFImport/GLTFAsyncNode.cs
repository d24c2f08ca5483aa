/*
 * Keeps the glTF node hierarchy as plain records for building the scene model. ImportTask makes
 * one record per file node, in file order, with its name, local matrix, child indices and the mesh
 * data taken from the mesh stage's result. A second pass then fills in each record's Parent from
 * the children lists. customNodes and Materials hand the result and the mesh stage's materials to
 * GLTFInternalNode.
 */
using System.Collections;
using System.Collections.Generic;
using Siccity.GLTFUtility;
using Siccity.GLTFUtility.Importer;
using UnityEngine;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// A node of the glTF scene graph as the deferred import keeps it: name, parent, local matrix
    /// (in the file's right-handed axes) and mesh data.
    /// </summary>
    public class GLTFAsyncNode
    {
        public string Name;
        public int Index;
        /// <summary>
        /// Null for a root node. Set only by the second pass of ImportTask.
        /// </summary>
        public int? Parent;
        /// <summary>
        /// Indices into the same node array, as in the file; they are not checked here.
        /// </summary>
        public int[] Children;
        public Matrix4x4 LocalMatrix = Matrix4x4.identity;
        /// <summary>
        /// Null when the node has no mesh or its mesh index is out of range.
        /// </summary>
        public GLTFMesh.MeshData Mesh;

        /// <summary>The local matrix of a glTF node: its matrix, or translation * rotation * scale.</summary>
        public static Matrix4x4 GetLocalMatrix(GLTFNode node)
        {
            // A matrix is used only when it has all 16 values; anything else falls back to
            // translation, rotation and scale.
            if (node.matrix != null && node.matrix.Length == 16)
            {
                var m = new Matrix4x4();
                for (var i = 0; i < 16; i++)
                    m[i % 4, i / 4] = node.matrix[i];
                return m;
            }
            // Each part that is missing or the wrong length takes its neutral value: zero
            // translation, identity rotation, unit scale.
            var t = node.translation != null && node.translation.Length == 3 ? new Vector3(node.translation[0], node.translation[1], node.translation[2]) : Vector3.zero;
            var r = node.rotation != null && node.rotation.Length == 4 ? new Quaternion(node.rotation[0], node.rotation[1], node.rotation[2], node.rotation[3]) : Quaternion.identity;
            var s = node.scale != null && node.scale.Length == 3 ? new Vector3(node.scale[0], node.scale[1], node.scale[2]) : Vector3.one;
            // TRS gives T*R*S, so a vertex is scaled first, then rotated, then moved.
            return Matrix4x4.TRS(t, r, s);
        }

        /// <summary>Links the nodes with their meshes and parents (off the main thread).</summary>
        public class ImportTask : ImportTask<GLTFAsyncNode[]>
        {
            private readonly GLTFAsyncMesh.ImportTask _meshTask;

            public ImportTask(List<GLTFNode> nodes, GLTFAsyncMesh.ImportTask meshTask, GLTFSkin.ImportTask skinTask, List<GLTFCamera> cameras) : base(meshTask, skinTask)
            {
                _meshTask = meshTask;
                task = new System.Threading.Tasks.Task(() =>
                {
                    var count = nodes?.Count ?? 0;
                    Result = new GLTFAsyncNode[count];
                    // Read inside the task body, so the mesh stage must have run before this one.
                    var meshes = meshTask.Result;
                    for (var i = 0; i < count; i++)
                    {
                        var node = nodes[i];
                        // Unnamed nodes are named after their index; the third node becomes
                        // "Node2".
                        Result[i] = new GLTFAsyncNode
                        {
                            Name = string.IsNullOrEmpty(node.name) ? "Node" + i : node.name,
                            Index = i,
                            Children = node.children,
                            LocalMatrix = GetLocalMatrix(node),
                            Mesh = node.mesh.HasValue && meshes != null && node.mesh.Value >= 0 && node.mesh.Value < meshes.Length ? meshes[node.mesh.Value] : null
                        };
                    }
                    // Parents are set in a separate pass because a child may come before its
                    // parent in the file. A child listed under two parents keeps the later parent,
                    // and out-of-range child indices are skipped.
                    foreach (var node in Result)
                    {
                        if (node.Children == null)
                            continue;
                        foreach (var child in node.Children)
                        {
                            if (child >= 0 && child < count)
                                Result[child].Parent = node.Index;
                        }
                    }
                });
            }

            /// <summary>The nodes, in file order.</summary>
            public List<GLTFAsyncNode> customNodes => Result == null ? new List<GLTFAsyncNode>() : new List<GLTFAsyncNode>(Result);

            /// <summary>The materials that the nodes' meshes refer to by index.</summary>
            public GLTFAsyncMaterial.ImportResult[] Materials => _meshTask.MaterialTask?.Result ?? new GLTFAsyncMaterial.ImportResult[0];

            /// <summary>
            /// Nothing is left for the main thread, so this only reports full progress and marks
            /// completion.
            /// </summary>
            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                onProgress?.Invoke(1f);
                IsCompleted = true;
                yield break;
            }
        }
    }
}
