using CAD2VR.DataModel.Data.Rendered;
using MellaRix;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CAD2VR.DataModel.Data.AssemblyTree
{
    /// <summary>
    /// Public representation of a node(a part or a subassembly) in the tree
    /// </summary>
    [ProtoContract]
    public class InternalNode : IData
    {
        /// <summary>
        /// ID of the assembly, this node came from
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// -1 if this node represents a subassembly
        /// </summary>
        [ProtoMember(5)]
        public int PartID { get; set; }

        /// <summary>
        /// Name of the node displayed in the tree
        /// </summary>
        [ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Array of child nodes of this node
        /// </summary>
        [ProtoMember(3)]
        public InternalNode[] Children { get; set; }

        /// <summary>
        /// List of LevelOfDetailGroups the node contains
        /// </summary>
        [ProtoMember(6)]
        public List<InternalLODGroup> LODGroups { get; set; }

        /// <summary>
        /// Null when the node has no markup transform.
        /// </summary>
        [ProtoMember(8)]
        public InternalPMI PMI;

        /// <summary>
        /// List of Texts that contains all texts of the node
        /// </summary>
        [ProtoMember(7)]
        public List<InternalText> Texts { get; set; }

        /// <summary>
        /// PartID -1 marks a subassembly until it is set to a part.
        /// </summary>
        public InternalNode()
        {
            Children = new InternalNode[0];
            LODGroups = new List<InternalLODGroup>();
            Texts = new List<InternalText>();
            Name = "";
            PartID = -1;
            PMI = null;
        }

        /// <summary>
        /// Creates a new array on every add; duplicates are not checked, unlike
        /// InternalComponent.AddChild.
        /// </summary>
        internal void AddChild(InternalNode node)
        {
            List<InternalNode> children = new List<InternalNode>(Children);
            children.Add(node);
            Children = children.ToArray();
        }

        internal bool RemoveChild(InternalNode node)
        {
            bool found = false;
            if (Children.Contains(node)) {
                List<InternalNode> children = new List<InternalNode>();
                for (int i = 0; i < Children.Length; i++) {
                    if (Children[i] != node) {
                        children.Add(Children[i]);
                    } else {
                        found = true;
                    }
                }
                Children = children.ToArray();
            }
            return found;
        }

        /// <summary>
        /// Matches direct children only and compares by AssemblyID, so any child from the same
        /// assembly counts.
        /// </summary>
        public bool Contain(InternalNode node)
        {
            bool contain = false;
            foreach (InternalNode child in Children) {
                if (child.AssemblyID == node.AssemblyID) {
                    contain = true;
                }
            }

            return contain;
        }

        #region Serializing
        /// <summary>
        /// This path restores only AssemblyID, Children and Name; PartID, LODGroups, PMI and Texts
        /// stay unset, and because this constructor skips the parameterless one, the lists are
        /// null.
        /// </summary>
        protected InternalNode(SerializationInfo info, StreamingContext ctxt)
        {
            AssemblyID = (int)info.GetValue("aID", typeof(int));
            Children = (InternalNode[])info.GetValue("c", typeof(InternalNode[]));
            Name = (string)info.GetValue("n", typeof(string));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("aID", AssemblyID);
            // Children is already an array; ToArray stores a copy.
            info.AddValue("c", Children.ToArray());
            info.AddValue("n", Name);
        }
        #endregion
    }
}
