using System.Collections;
using System.Collections.Generic;
using Siccity.GLTFUtility;
using Siccity.GLTFUtility.Importer;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// A glTF mesh for the deferred import: its primitives are read from the accessors off the
    /// main thread into vertex data; no Unity mesh is made, the scene model is built from the data.
    /// </summary>
    public class GLTFAsyncMesh : GLTFMesh
    {
        /// <summary>Reads every mesh's vertex data (one entry per glTF mesh).</summary>
        public class ImportTask : ImportTask<MeshData[]>
        {
            public ImportTask(List<GLTFAsyncMesh> meshes, GLTFAccessor.ImportTask accessorTask, GLTFBufferView.ImportTask bufferViewTask,
                GLTFAsyncMaterial.ImportTask materialTask, Siccity.GLTFUtility.ImportSettings importSettings)
                : base(accessorTask, bufferViewTask, materialTask)
            {
                MaterialTask = materialTask;
                task = new System.Threading.Tasks.Task(() =>
                {
                    var count = meshes?.Count ?? 0;
                    Result = new MeshData[count];
                    for (var i = 0; i < count; i++)
                        Result[i] = new MeshData(meshes[i], accessorTask.Result);
                });
            }

            /// <summary>The materials the meshes' primitives refer to.</summary>
            public GLTFAsyncMaterial.ImportTask MaterialTask { get; }

            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                onProgress?.Invoke(1f);
                IsCompleted = true;
                yield break;
            }
        }
    }
}
