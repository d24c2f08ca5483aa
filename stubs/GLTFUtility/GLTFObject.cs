// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: the JSON root and the file format enum.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Siccity.GLTFUtility
{
    /// <summary>How a file is read: by extension, as JSON text (.gltf) or as binary (.glb).</summary>
    public enum Format
    {
        AUTO,
        GLTF,
        GLB
    }

    /// <summary>Root of a glTF 2.0 document, as deserialized by Newtonsoft.Json.</summary>
    public class GLTFObject
    {
        [JsonProperty("scene")] public int? scene;
        [JsonProperty("scenes")] public List<GLTFScene> scenes;
        [JsonProperty("nodes")] public List<GLTFNode> nodes;
        [JsonProperty("meshes")] public List<GLTFMesh> meshes;
        [JsonProperty("buffers")] public List<GLTFBuffer> buffers;
        [JsonProperty("bufferViews")] public List<GLTFBufferView> bufferViews;
        [JsonProperty("accessors")] public List<GLTFAccessor> accessors;
        [JsonProperty("skins")] public List<GLTFSkin> skins;
        [JsonProperty("textures")] public List<GLTFTexture> textures;
        [JsonProperty("images")] public List<GLTFImage> images;
        [JsonProperty("materials")] public List<GLTFMaterial> materials;
        [JsonProperty("cameras")] public List<GLTFCamera> cameras;
        [JsonProperty("extensionsRequired")] public List<string> extensionsRequired;
    }

    /// <summary>The "asset" block: version and generator.</summary>
    public class GLTFAsset
    {
    }

    /// <summary>A scene: the indices of its root nodes.</summary>
    public class GLTFScene
    {
        [JsonProperty("nodes")] public List<int> nodes;
    }
}
