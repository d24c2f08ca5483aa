/*
 * One protobuf-net serialized element of the assembly hierarchy: a named component with child
 * components, a placement transformation, an optional construction tree of geometry and optional
 * user changes, under field numbers 1-6.
 */
using ProtoBuf;
using CAD2VR.DataModel.v1.Data.Modifications;
using System.Collections.Generic;

namespace CAD2VR.DataModel.v1.Data.AssemblyTree
{
    [ProtoContract]
    public class InternalComponent : IEditableData, MellaRix.IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public string name { get; set; }

        [ProtoMember(3)]
        public List<InternalComponent> children { get; set; }

        [ProtoMember(4)]
        public InternalTransformation transformation { get; set; }

        [ProtoMember(5)]
        public InternalNode constructionTree { get; set; }

        [ProtoMember(6)]
        public InternalUserChanges userChanges { get; set; }

        public InternalComponent()
        {
            name = "";
            // The child list and transformation start non-null, so callers can add children or
            // read the default unit-scale transformation at once; the construction tree and user
            // changes stay null.
            children = new List<InternalComponent>();
            transformation = new InternalTransformation();
            constructionTree = null;
            userChanges = null;
        }

        /// <summary>
        /// Every argument is stored as given, with no copy and no null check, so the caller's child
        /// list is shared with this component.
        /// </summary>
        public InternalComponent(int assemblyId, string name, List<InternalComponent> children, InternalTransformation transformation, InternalNode constructionTree, InternalUserChanges userChanges)
        {
            AssemblyID = assemblyId;
            this.name = name;
            this.children = children;
            this.transformation = transformation;
            this.constructionTree = constructionTree;
            this.userChanges = userChanges;
        }
    }
}
