/*
 * Gives importers a shared base with format dispatch and parsing helpers. Import routes a GLTFType
 * to one of four virtual methods, each of which returns true until a subclass overrides it. The
 * protected fields hold owner, settings, path, bytes, JSON and binary-chunk offset for those
 * subclasses. The helpers deserialize JSON into either root object type, pull the JSON chunk out
 * of a GLB stream, and warn about required extensions.
 */
using Siccity.GLTFUtility;
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Newtonsoft.Json;

namespace CAD2VR.gLTFImport
{
    public class GLTFBase
    {
        protected MonoBehaviour _owner;
        protected GLTFType _type;
        protected Siccity.GLTFUtility.ImportSettings _importSettings;
        protected string _filePath;
        protected byte[] _bytes;
        protected string _json;
        protected long _binChunkStart;
        protected GLTFObject _gltfObject;
        protected GLTFCustomImporter _importer;

        public bool Import(GLTFType type)
        {
            // Only the four listed values reach an importer; any other value falls through and
            // Import returns false.
            switch (type)
            {
                case GLTFType.GLTF:
                    return ImportGLTF();
                case GLTFType.GLB:
                    return ImportGLB();
                case GLTFType.GLTFAsync:
                    return ImportGLTFAsync();
                case GLTFType.GLBAsync:
                    return ImportGLBAsync();
                default:
                    break;
            }
            return false;
        }

        protected virtual bool ImportGLBAsync()
        {
            return true;
        }

        protected virtual bool ImportGLTFAsync()
        {
            return true;
        }

        protected virtual bool ImportGLB()
        {
            return true;
        }

        protected virtual bool ImportGLTF()
        {
            return true;
        }

        /// <summary>
        /// Used for the async variants, whose mesh, texture and material lists have async-specific
        /// element types.
        /// </summary>
        protected GLTFAsyncObject GetGLTFAsyncObject(string json)
        {
            return JsonConvert.DeserializeObject<GLTFAsyncObject>(json);
        }

        protected GLTFObject GetGLTFObject(string json)
        {
            return JsonConvert.DeserializeObject<GLTFObject>(json);
        }

        /// <summary>
        /// The GLB layout is a 12-byte header (magic, version, total length), then an 8-byte chunk
        /// header (length, type), then the JSON chunk. On a bad magic or version this logs a
        /// warning and returns null with binChunkStart set to 0.
        /// </summary>
        protected string GetGLBJson(Stream stream, out long binChunkStart)
        {
            // Read header (12 bytes)
            byte[] bytes = new byte[12];
            stream.Read(bytes, 0, 12);

            // Ensure that the first 4 bytes are 'glTF'
            if (Encoding.Default.GetString(bytes, 0, 4) != "glTF")
            {
                Debug.LogWarning("Input does not look like a .glb file");
                binChunkStart = 0;
                return null;
            }

            // Version (always equal to 2)
            uint version = BitConverter.ToUInt32(bytes, 4);
            if (version != 2)
            {
                Debug.LogWarning("Importer does not support gltf version " + version);
                binChunkStart = 0;
                return null;
            }

            // Read first chunk header (8 bytes)
            stream.Read(bytes, 0, 8);
            // Bytes 4–7 of the chunk header hold the chunk type and are not read; the first chunk
            // is assumed to be JSON.
            uint jsonChunkLength = BitConverter.ToUInt32(bytes, 0);

            // The chunk length is in bytes, so the chunk is read as bytes and decoded as UTF-8.
            byte[] chunkData = new byte[jsonChunkLength];
            stream.Read(chunkData, 0, (int)jsonChunkLength);
            string streamJson = Encoding.UTF8.GetString(chunkData);
            // This is the offset of the binary chunk's header, counting the 12-byte file header
            // and 8-byte chunk header. For example, a 1000-byte JSON chunk gives 1020.
            binChunkStart = jsonChunkLength + 12 + 8;

            // The stream is closed here, so the binary chunk must be read through another stream,
            // using binChunkStart.
            stream.Close();
            return streamJson;
        }

        /// <summary>
        /// Only logs; an unsupported required extension never stops the import. A null
        /// extensionsRequired list means nothing is checked.
        /// </summary>
        protected void CheckExtensions(GLTFAsyncObject gLTFObject)
        {
            string extension;
            if (gLTFObject.extensionsRequired != null)
            {
                for (int i = 0; i < gLTFObject.extensionsRequired.Count; i++)
                {
                    extension = gLTFObject.extensionsRequired[i];
                    switch (extension)
                    {
                        case "KHR_materials_pbrSpecularGlossiness":
                        case "KHR_draco_mesh_compression":
                            // Only extensions supported right now.
                            break;
                        default:
                            Debug.LogWarning("GLTFUtility: Required extension '" + gLTFObject.extensionsRequired[i] + "' not supported. Import process will proceed but results may vary.");
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Same check as the overload above, applied to GLTFUtility's own root object type.
        /// </summary>
        protected void CheckExtensions(GLTFObject gLTFObject)
        {
            string extension;
            if (gLTFObject.extensionsRequired != null)
            {
                for (int i = 0; i < gLTFObject.extensionsRequired.Count; i++)
                {
                    extension = gLTFObject.extensionsRequired[i];
                    switch (extension)
                    {
                        case "KHR_materials_pbrSpecularGlossiness":
                        case "KHR_draco_mesh_compression":
                            // Only extensions supported right now.
                            break;
                        default:
                            Debug.LogWarning("GLTFUtility: Required extension '" + gLTFObject.extensionsRequired[i] + "' not supported. Import process will proceed but results may vary.");
                            break;
                    }
                }
            }
        }
    }
}
