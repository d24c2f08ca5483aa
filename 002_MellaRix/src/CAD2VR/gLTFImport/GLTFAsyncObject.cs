/*
 * Describes the top-level glTF JSON document for Newtonsoft.Json deserialization. It mirrors
 * GLTFUtility's root object, but meshes, textures and materials use async-specific types.
 */
using Newtonsoft.Json;
using Siccity.GLTFUtility;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.gLTFImport
{
    public class GLTFAsyncObject
    {
        public int? scene;
        /// <summary>
        /// Deserialization throws if the JSON has no "asset" property.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public GLTFAsset asset;
        public List<GLTFScene> scenes;
        public List<GLTFNode> nodes;
        public List<GLTFAsyncMesh> meshes;
        public List<GLTFAnimation> animations;
        public List<GLTFBuffer> buffers;
        public List<GLTFBufferView> bufferViews;
        public List<GLTFAccessor> accessors;
        public List<GLTFSkin> skins;
        public List<GLTFAsyncTexture> textures;
        public List<GLTFImage> images;
        public List<GLTFAsyncMaterial> materials;
        public List<GLTFCamera> cameras;
        public List<string> extensionsUsed;
        public List<string> extensionsRequired;
    }
}
