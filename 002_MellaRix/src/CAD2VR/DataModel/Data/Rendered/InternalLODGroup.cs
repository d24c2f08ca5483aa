using ProtoBuf;
using System.Collections.Generic;
using MellaRix;
using CAD2VR.DataModel.Data.Rendered;
using System.Numerics;

namespace CAD2VR.DataModel.Data.Rendered
{
    /// <summary>
    /// Internal Level of Detail Group is a representation of a group of meshes 
    /// used to generate a representation of a model at different levels of detail from its most detailed version 
    /// to a less detailed version used for different cases.
    /// </summary>
    [ProtoContract()]
    public class InternalLODGroup : IData
    {
        /// <summary>
        /// Field number 2 is not used; keep the numbers as they are for saved files.
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// A list of meshes that are part of the level of detail group.
        /// </summary>
        [ProtoMember(3)]
        public List<InternalMesh> Meshes { get; set; }

        [ProtoMember(4)]
        public List<InternalPolyline> Polylines { get; set; }

        /// <summary>
        /// The parameterless constructor makes empty lists, so deserialized or new groups have no
        /// null lists.
        /// </summary>
        public InternalLODGroup()
        {
            this.Meshes = new List<InternalMesh>();
            this.Polylines = new List<InternalPolyline>();
        }

        /// <summary>
        /// The passed lists are stored as they are and may be null.
        /// </summary>
        public InternalLODGroup(int AssemblyID, List<InternalMesh> meshes, List<InternalPolyline> polylines)
        {
            this.AssemblyID = AssemblyID;
            this.Meshes = meshes;
            this.Polylines = polylines;
        }
    }
}
