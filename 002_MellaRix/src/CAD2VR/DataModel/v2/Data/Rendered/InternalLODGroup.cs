using System.Collections.Generic;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    /// <summary>
    /// All meshes of the same LOD level. Will be merged in import files
    /// </summary>
    [ProtoContract]
    public class InternalLODGroup : IData
    {


        /// <summary>
        /// The meshes on this level (will be merged together when imported)
        /// </summary>
        [ProtoMember(3)]
        public List<InternalMesh> Meshes { get; set; }

        /// <summary>
        /// Assembly ID of the group if it was imported (-1 if it originated in this class)
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// Leaves AssemblyID at 0, not -1.
        /// </summary>
        public InternalLODGroup()
        {
            Meshes = new List<InternalMesh>();
        }

        /// <summary>
        /// Keeps the list passed in, so later changes to that list show up in the group.
        /// </summary>
        public InternalLODGroup(int AssemblyID, List<InternalMesh> meshes)
        {
            this.AssemblyID = AssemblyID;
            this.Meshes = meshes;
        }
    }
}
