using System.Collections.Generic;
using CAD2VR.FBXImport;

namespace CAD2VR.FBXExport
{
    /// <summary>
    /// The FBX objects gathered from the scene for an export, keyed by their FBX ids, and the
    /// connections between them.
    /// </summary>
    public class CollectionModelData
    {
        /// <summary>The connections (child id, parent id) between the objects.</summary>
        public List<ConnectionsProperties> ComponentsContainer { get; set; } = new List<ConnectionsProperties>();

        public Dictionary<long, GeometryProperties> Geometry { get; set; } = new Dictionary<long, GeometryProperties>();

        public Dictionary<long, ModelProperties> Models { get; set; } = new Dictionary<long, ModelProperties>();

        public Dictionary<long, MaterialProperties> MaterialProperties { get; set; } = new Dictionary<long, MaterialProperties>();

        public Dictionary<long, TextureProperties> TextureProperties { get; set; } = new Dictionary<long, TextureProperties>();
    }
}
