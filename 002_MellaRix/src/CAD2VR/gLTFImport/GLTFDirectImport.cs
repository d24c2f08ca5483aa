/*
 * Reads a .gltf or .glb file and runs every glTF import stage synchronously on the calling thread.
 * Each stage is given the stages before it and reads their results, so the stages run in
 * dependency order: buffers, views, accessors, images, textures, materials, meshes, skins, then
 * nodes. Progress is reported at 25, 75 and 100. The node result is registered for the importer
 * through GLTFInternalNode, and then Finish is raised.
 */
using System.IO;
using Siccity.GLTFUtility;
using UnityEngine;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// Imports a .gltf (with embedded or data-URI buffers) or a .glb in one go on the calling
    /// thread: the same import stages as the deferred import, run one after the other, then the
    /// result is kept for the importer and its Finish callback is raised.
    /// </summary>
    public class GLTFDirectImport : GLTFBase
    {
        public GLTFDirectImport(GLTFCustomImporter importer, MonoBehaviour owner, string filePath, Siccity.GLTFUtility.ImportSettings importSettings, GLTFType type)
        {
            _importer = importer;
            _owner = owner;
            _filePath = filePath;
            // Null settings are replaced so that Run can call shaderOverrides on them.
            _importSettings = importSettings ?? new Siccity.GLTFUtility.ImportSettings();
            _type = type;
        }

        protected override bool ImportGLTF()
        {
            // A text .gltf has no binary chunk, so the buffer stage gets null bytes and offset 0
            // and loads buffers from their URIs.
            _json = File.ReadAllText(_filePath);
            _bytes = null;
            _binChunkStart = 0L;
            return Run();
        }

        protected override bool ImportGLB()
        {
            _bytes = File.ReadAllBytes(_filePath);
            // Splits the binary file into its JSON text and the offset of its binary chunk; null
            // JSON means the file is not a valid glTF binary.
            _json = GLTFLoader.ReadGLB(_bytes, out _binChunkStart);
            if (_json == null)
                throw new InvalidDataException("The file is not a glTF 2.0 binary: " + _filePath);
            return Run();
        }

        private bool Run()
        {
            var gltf = GetGLTFAsyncObject(_json);
            CheckExtensions(gltf);
            // The trailing slash lets the image stage join relative image paths straight onto the
            // file's folder.
            var folderPath = Path.GetDirectoryName(Path.GetFullPath(_filePath)) + "/";
            _importSettings.shaderOverrides.CacheDefaultShaders();

            var bufferTask = new GLTFBuffer.ImportTask(gltf.buffers, _filePath, _bytes, _binChunkStart);
            bufferTask.RunSynchronously();
            var bufferViewTask = new GLTFBufferView.ImportTask(gltf.bufferViews, bufferTask);
            bufferViewTask.RunSynchronously();
            var accessorTask = new GLTFAccessor.ImportTask(gltf.accessors, bufferViewTask);
            accessorTask.RunSynchronously();
            var imageTask = new GLTFImage.ImportTask(gltf.images, folderPath, bufferViewTask);
            imageTask.RunSynchronously();
            _importer.CurrentProgress = 25;
            var textureTask = new GLTFAsyncTexture.ImportTask(gltf.textures, imageTask);
            textureTask.RunSynchronously();
            var materialTask = new GLTFAsyncMaterial.ImportTask(gltf.materials, textureTask, _importSettings);
            materialTask.RunSynchronously();
            var meshTask = new GLTFAsyncMesh.ImportTask(gltf.meshes, accessorTask, bufferViewTask, materialTask, _importSettings);
            meshTask.RunSynchronously();
            _importer.CurrentProgress = 75;
            var skinTask = new GLTFSkin.ImportTask(gltf.skins, accessorTask);
            skinTask.RunSynchronously();
            var nodeTask = new GLTFAsyncNode.ImportTask(gltf.nodes, meshTask, skinTask, gltf.cameras);
            nodeTask.RunSynchronously();

            // The constructor registers the result against the importer, so the reference is not
            // kept here; GLTFInternalNode.For finds it later.
            new GLTFInternalNode(_importer, nodeTask.customNodes, nodeTask.Materials);
            // Runs only after every stage has finished reading buffer data.
            foreach (var buffer in bufferTask.Result)
                buffer.Dispose();
            _importer.CurrentProgress = 100;
            // Raised last, once the result is registered and progress is at 100.
            _importer.Finish();
            return true;
        }
    }
}
