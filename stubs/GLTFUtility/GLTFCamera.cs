// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: cameras and animations, read as data
// only (the import places no cameras and plays no animations).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Siccity.GLTFUtility
{
    /// <summary>A camera: perspective or orthographic projection.</summary>
    public class GLTFCamera
    {
        [JsonProperty("name")] public string name;
        [JsonProperty("type", Required = Required.Always)] public string type;
        [JsonProperty("perspective")] public Perspective perspective;
        [JsonProperty("orthographic")] public Orthographic orthographic;

        public class Perspective
        {
            [JsonProperty("aspectRatio")] public float? aspectRatio;
            [JsonProperty("yfov", Required = Required.Always)] public float yfov;
            [JsonProperty("zfar")] public float? zfar;
            [JsonProperty("znear", Required = Required.Always)] public float znear;
        }

        public class Orthographic
        {
            [JsonProperty("xmag")] public float xmag;
            [JsonProperty("ymag")] public float ymag;
            [JsonProperty("zfar")] public float zfar;
            [JsonProperty("znear")] public float znear;
        }
    }

    /// <summary>An animation: channels (target node and path) fed by samplers (input/output accessors).</summary>
    public class GLTFAnimation
    {
        [JsonProperty("name")] public string name;
        [JsonProperty("channels")] public List<JObject> channels;
        [JsonProperty("samplers")] public List<JObject> samplers;
    }
}
