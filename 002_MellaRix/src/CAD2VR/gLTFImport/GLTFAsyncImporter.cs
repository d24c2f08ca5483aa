/*
 * Imports a glTF or GLB file without blocking Unity's main thread. The JSON is deserialized on a
 * worker task. A chain of import tasks then builds the scene: buffers, views, accessors, images,
 * textures, materials, meshes, skins and nodes. Each task runs its threaded part and then a
 * coroutine part once the tasks it depends on are ready. The owner MonoBehaviour drives every
 * coroutine, and progress goes to the importer as a percentage. When all tasks complete, the node
 * hierarchy is built, buffers are disposed and the importer's Finish is called.
 */
namespace CAD2VR.gLTFImport
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Siccity.GLTFUtility;
    using Siccity.GLTFUtility.Importer;
    using UnityEngine;

    public class GLTFAsyncImporter : GLTFBase
    {
        /// <summary>
        /// Only stores its arguments; no file is read until ImportGLBAsync or ImportGLTFAsync runs.
        /// </summary>
        public GLTFAsyncImporter(GLTFCustomImporter importer, MonoBehaviour owner, string filePath, ImportSettings importSettings, GLTFType type) : base()
        {
            this._owner = owner;
            this._filePath = filePath;
            this._importSettings = importSettings;
            this._type = type;
            this._importer = importer;
        }

        protected override bool ImportGLBAsync()
        {
            Stream stream = File.OpenRead(this._filePath);
            this._bytes = null;
            // GetGLBJson reads the JSON chunk from the stream and outputs the binary chunk's
            // offset. Because _bytes stays null, the buffer task loads binary data from the file
            // at that offset.
            this._json = this.GetGLBJson(stream, out this._binChunkStart);
            // Returns true at once; the import has only been started, and completion is signalled
            // later through the importer's Finish.
            this._owner.StartCoroutine(this.LoadAsync());
            return true;
        }
        protected override bool ImportGLTFAsync()
        {
            this._json = File.ReadAllText(this._filePath);
            this._gltfObject = this.GetGLTFObject(this._json);
            // A .gltf file has no embedded binary chunk, so the offset is zero.
            this._binChunkStart = 0L;
            this._bytes = null;
            this._owner.StartCoroutine(this.LoadAsync());
            return true;
        }

        private IEnumerator LoadAsync()
        {
            // The task is created unstarted and started explicitly; the coroutine then polls it
            // once per frame so the main thread keeps rendering.
            Task<GLTFAsyncObject> deserializeTask = new Task<GLTFAsyncObject>(() => //Deserialize all json on another thread
            {
                return this.GetGLTFAsyncObject(this._json);
            });
            deserializeTask.Start();
            while (!deserializeTask.IsCompleted)
            {
                yield return null;
            }//Wait for deserialize
            GLTFAsyncObject gLTFAsyncObject = deserializeTask.Result;
            CheckExtensions(gLTFAsyncObject);
            // Gives the directory with a trailing slash, used to resolve image paths; for example
            // "models/car.gltf" gives "models/".
            string folderPath = this._filePath != null ? Directory.GetParent(this._filePath).ToString() + "/" : null;
            // Done here on the main thread, before any material task is created or started.
            _importSettings.shaderOverrides.CacheDefaultShaders();

            //Create import tasks
            //Task structure for easy multithreading later (align single-depth tasks next to each other)
            List<ImportTask> importTasks = new List<ImportTask>();
            //Depth 0
            GLTFBuffer.ImportTask bufferTask = new GLTFBuffer.ImportTask(gLTFAsyncObject.buffers, this._filePath, this._bytes, this._binChunkStart);
            importTasks.Add(bufferTask);
            //Depth 1
            GLTFBufferView.ImportTask bufferViewTask = new GLTFBufferView.ImportTask(gLTFAsyncObject.bufferViews, bufferTask);
            importTasks.Add(bufferViewTask);
            GLTFAccessor.ImportTask accessorTask = new GLTFAccessor.ImportTask(gLTFAsyncObject.accessors, bufferViewTask);
            importTasks.Add(accessorTask);
            GLTFImage.ImportTask imageTask = new GLTFImage.ImportTask(gLTFAsyncObject.images, folderPath, bufferViewTask);
            importTasks.Add(imageTask);
            //Depth 2
            GLTFAsyncTexture.ImportTask textureTask = new GLTFAsyncTexture.ImportTask(gLTFAsyncObject.textures, imageTask);
            importTasks.Add(textureTask);
            //Depth 3
            GLTFAsyncMaterial.ImportTask materialTask = new GLTFAsyncMaterial.ImportTask(gLTFAsyncObject.materials, textureTask, this._importSettings);
            importTasks.Add(materialTask);
            //Depth 4
            GLTFAsyncMesh.ImportTask meshTask = new GLTFAsyncMesh.ImportTask(gLTFAsyncObject.meshes, accessorTask, bufferViewTask, materialTask, this._importSettings);
            importTasks.Add(meshTask);
            //Depth 5
            GLTFSkin.ImportTask skinTask = new GLTFSkin.ImportTask(gLTFAsyncObject.skins, accessorTask);
            importTasks.Add(skinTask);
            //Depth 6
            GLTFAsyncNode.ImportTask nodeTask = new GLTFAsyncNode.ImportTask(gLTFAsyncObject.nodes, meshTask, skinTask, gLTFAsyncObject.cameras);
            importTasks.Add(nodeTask);

            for (int i = 0; i < importTasks.Count; i++)
            {
                // All supervisors start together in list order. Each one waits until its own task
                // reports IsReady, so the constructor dependencies decide the real execution
                // order.
                TaskSupervisor(importTasks[i], onProgress).RunCoroutine();
            }//Start all supervisor coroutines now so everything starts in order

            // IsCompleted covers both the threaded part and the coroutine part of each task.
            while (!importTasks.All(x => x.IsCompleted))
            {
                yield return null;
            }//Wait for all tasks to finish

            // Assign gameobjects/components
            yield return null;
            // Builds the GameObjects and components from the finished node and material results.
            GLTFInternalNode node = new GLTFInternalNode(this._importer, nodeTask.customNodes, nodeTask.Materials);
            yield return null;

            // Clean up
            foreach (GLTFBuffer.ImportResult buffer in bufferTask.Result) { buffer.Dispose(); }


            // Runs after the buffers are disposed, so listeners see a completed import.
            this._importer.Finish(); // Call event
        }

        private void onProgress(float progress)
        {
            // Progress arrives as a fraction and is truncated to a whole percentage; for example,
            // 0.375 becomes 37.
            _importer.CurrentProgress = (int)(progress * 100);
        }

        /// <summary>
        /// Runs one task in three phases: it waits for readiness, runs and waits for the threaded
        /// task, then runs and waits for the coroutine part.
        /// </summary>
        private IEnumerator TaskSupervisor(ImportTask importTask, System.Action<float> onProgress = null)
        {
            while (!importTask.IsReady)
            {
                yield return null;
            }
            importTask.task.Start();
            while (!importTask.task.IsCompleted) // First do Task.Run()
            {
                yield return null;
            }
            // The coroutine part runs on the main thread and reports progress through the
            // callback.
            importTask.OnCoroutine(onProgress).RunCoroutine(); // Then do OnCoroutine()
            while (!importTask.IsCompleted)
            {
                yield return null;
            }

        }
    }
}
