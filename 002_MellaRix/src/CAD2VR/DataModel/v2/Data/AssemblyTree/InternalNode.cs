using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CAD2VR.DataModel.v2.Data.Rendered;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.AssemblyTree
{
    /// <summary>
    /// A node of a scenegraph with a name and children as a building block of a construction tree
    /// </summary>
    [ProtoContract]
    public class InternalNode : IData
    {


        /// <summary>
        /// Assembly ID of the node if it was imported (-1 if it originated in this class)
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// ID of the part that holds the mesh
        /// </summary>
        [ProtoMember(5)]
        public int PartID { get; set; }

        /// <summary>
        /// Name of the node
        /// </summary>
        [ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Subnodes of this node
        /// </summary>
        [ProtoMember(3)]
        public InternalNode[] Children { get; set; }

        /// <summary>
        /// Meshes grouped by how far they are in the background (from very close to very far away)
        /// </summary>
        [ProtoMember(6)]
        public List<InternalLODGroup> LODGroups { get; set; }


        /// <summary>
        /// AssemblyID is left at 0, and PartID is -1 until a part ID is assigned.
        /// </summary>
        public InternalNode()
        {
            Children = new InternalNode[] { };
            LODGroups = new List<InternalLODGroup>();
            Name = "";
            PartID = -1;
        }

        /// <summary>
        /// Copies the array each time, so adding n children one by one costs O(n²).
        /// </summary>
        internal void AddChild(InternalNode node)
        {
            List<InternalNode> list = new List<InternalNode>(Children);
            list.Add(node);
            Children = list.ToArray();
        }

        /// <summary>
        /// Restores only the assembly ID, children and name. PartID and LODGroups keep their
        /// default values.
        /// </summary>
        protected InternalNode(SerializationInfo info, StreamingContext ctxt)
        {
            AssemblyID = (int)info.GetValue("aID", typeof(int));
            Children = (InternalNode[])info.GetValue("c", typeof(InternalNode[]));
            Name = (string)info.GetValue("n", typeof(string));
        }

        /// <summary>
        /// Returns all fields in serialized form
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only aID, c and n are written, matching the keys the serialization constructor
            // reads.
            info.AddValue("aID", AssemblyID);
            info.AddValue("c", Children.ToArray());
            info.AddValue("n", Name);
        }
    }
}
