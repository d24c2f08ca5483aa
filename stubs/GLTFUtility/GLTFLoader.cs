// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: a synchronous import of a whole
// .gltf or .glb into a GameObject, running the same staged tasks as the app's asynchronous importer.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace Siccity.GLTFUtility
{
    /// <summary>Imports a glTF file into a GameObject on the calling (main) thread.</summary>
    public static class GLTFLoader
    {
        /// <summary>Loads a .gltf (with its .bin files and images) or a .glb; null on a bad file.</summary>
        public static GameObject LoadFromFile(string filePath, ImportSettings importSettings = null, Format format = Format.AUTO)
        {
            if (format == Format.AUTO)
            {
                format = Path.GetExtension(filePath).Equals(".glb", StringComparison.OrdinalIgnoreCase) ? Format.GLB : Format.GLTF;
            }
            if (format == Format.GLTF)
            {
                return Load(JsonConvert.DeserializeObject<GLTFObject>(File.ReadAllText(filePath)), filePath, null, 0L, importSettings);
            }
            byte[] bytes = File.ReadAllBytes(filePath);
            string json = ReadGLB(bytes, out long binChunkStart);
            if (json == null) return null;
            return Load(JsonConvert.DeserializeObject<GLTFObject>(json), filePath, bytes, binChunkStart, importSettings);
        }

        /// <summary>The JSON chunk of a .glb, and in <paramref name="binChunkStart"/> the offset of the BIN
        /// chunk's header (0 when there is none); null when the bytes are not glTF 2.0 binary.</summary>
        public static string ReadGLB(byte[] bytes, out long binChunkStart)
        {
            binChunkStart = 0L;
            if (bytes.Length < 20 || Encoding.ASCII.GetString(bytes, 0, 4) != "glTF" || BitConverter.ToUInt32(bytes, 4) != 2)
            {
                Debug.LogWarning("GLTFUtility: not a glTF 2.0 binary file");
                return null;
            }
            int jsonLength = BitConverter.ToInt32(bytes, 12);
            if (20L + jsonLength + 8 <= bytes.Length) binChunkStart = 20L + jsonLength;
            return Encoding.UTF8.GetString(bytes, 20, Math.Min(jsonLength, bytes.Length - 20));
        }

        /// <summary>Imports a parsed document. <paramref name="filePath"/> locates external files; for a .glb,
        /// <paramref name="bytes"/> is the whole file (or null to re-read it) and <paramref name="binChunkStart"/>
        /// the offset of its BIN chunk. Returns a root named after the file holding the scene's root nodes.</summary>
        public static GameObject Load(GLTFObject gltf, string filePath, byte[] bytes, long binChunkStart, ImportSettings importSettings = null)
        {
            importSettings = importSettings ?? new ImportSettings();
            importSettings.shaderOverrides.CacheDefaultShaders();
            string folderPath = filePath != null ? Path.GetDirectoryName(Path.GetFullPath(filePath)) + "/" : null;

            GLTFBuffer.ImportTask bufferTask = new GLTFBuffer.ImportTask(gltf.buffers, filePath, bytes, binChunkStart);
            bufferTask.RunSynchronously();
            GLTFBufferView.ImportTask bufferViewTask = new GLTFBufferView.ImportTask(gltf.bufferViews, bufferTask);
            bufferViewTask.RunSynchronously();
            GLTFAccessor.ImportTask accessorTask = new GLTFAccessor.ImportTask(gltf.accessors, bufferViewTask);
            accessorTask.RunSynchronously();
            GLTFImage.ImportTask imageTask = new GLTFImage.ImportTask(gltf.images, folderPath, bufferViewTask);
            imageTask.RunSynchronously();
            GLTFTexture.ImportTask textureTask = new GLTFTexture.ImportTask(gltf.textures, imageTask);
            textureTask.RunSynchronously();
            GLTFMaterial.ImportTask materialTask = new GLTFMaterial.ImportTask(gltf.materials, textureTask, importSettings);
            materialTask.RunSynchronously();
            GLTFMesh.ImportTask meshTask = new GLTFMesh.ImportTask(gltf.meshes, accessorTask, bufferViewTask, materialTask, importSettings);
            meshTask.RunSynchronously();
            GLTFSkin.ImportTask skinTask = new GLTFSkin.ImportTask(gltf.skins, accessorTask);
            skinTask.RunSynchronously();
            GLTFNode.ImportTask nodeTask = new GLTFNode.ImportTask(gltf.nodes, meshTask, skinTask, gltf.cameras);
            nodeTask.RunSynchronously();
            foreach (GLTFBuffer.ImportResult buffer in bufferTask.Result) buffer.Dispose();

            GameObject root = new GameObject(filePath != null ? Path.GetFileNameWithoutExtension(filePath) : "glTF");
            GLTFScene scene = gltf.scenes != null && gltf.scenes.Count > 0 ? gltf.scenes[Math.Min(gltf.scene ?? 0, gltf.scenes.Count - 1)] : null;
            for (int i = 0; i < nodeTask.Result.Length; i++)
            {
                GLTFNode.ImportResult node = nodeTask.Result[i];
                if (!node.IsRoot) continue;
                if (scene == null || (scene.nodes != null && scene.nodes.Contains(i))) node.transform.SetParent(root.transform, false);
                else UnityEngine.Object.DestroyImmediate(node.transform.gameObject);
            }
            return root;
        }
    }
}
