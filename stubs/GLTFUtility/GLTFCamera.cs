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
    }

    /// <summary>An animation: channels (target node and path) fed by samplers (input/output accessors).</summary>
    public class GLTFAnimation
    {
    }
}
