/*
 * Holds one node of the editable assembly tree for protobuf-net: its name, transform, part ID,
 * colour, texture, flags and a list of children that nests into a tree. AddChild and RemoveChild
 * never edit the current Children list in place. Each builds a new list and assigns it, so a list
 * reference taken earlier keeps its old content.
 */
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel.Data.Rendered;
using MellaRix;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CAD2VR.DataModel.Data.AssemblyTree
{
    [ProtoContract]
    public class InternalComponent : IEditableData, IData
    {
        /// <summary>
        /// Kinds of <see cref="ComponentType"/>; Prototype (1) is the part that holds the bodies.
        /// </summary>
        public enum AssemblyComponentType { Assembly = 0, Prototype = 1, Structure = 2, Part = 3 }

        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public List<InternalComponent> Children { get; set; }

        [ProtoMember(4)]
        public InternalTransformation Transformation { get; set; }

        [ProtoMember(5)]
        public int PartID { get; set; }

        [ProtoMember(6)]
        public InternalUserChanges UserChanges { get; set; }

        [ProtoMember(7)]
        public InternalColor Color { get; set; }

        /// <summary>
        /// Stored as a plain int whose values follow AssemblyComponentType, e.g. 3 for Part.
        /// </summary>
        [ProtoMember(8)]
        public int ComponentType { get; set; }

        [ProtoMember(9)]
        public InternalTexture Texture { get; set; }

        /// <summary>
        /// protobuf-net omits a value equal to DefaultValue, and on reading it keeps the
        /// constructor's value when the field is missing. So the constructor must keep setting true
        /// here and false for Graspable, or omitted values would read back wrong.
        /// </summary>
        [ProtoMember(10)]
        [DefaultValue(true)]
        public bool Visibility { get; set; }  // hidden = false, visibile = true

        [ProtoIgnore]
        public bool HasTexture { // Checker if component has a texture
            get { 
                return Texture != null; 
            }
        }

        [ProtoMember(11)]
        [DefaultValue(false)]
        public bool Graspable { get; set; }  // not graspable = false, graspable = true

        public InternalComponent()
        {
            Name = "";
            Children = new List<InternalComponent>();
            Transformation = new InternalTransformation();
            PartID = -1;
            UserChanges = null;
            Color = new InternalColor(new int[] { -1, -1, -1, -1 });
            ComponentType = 0;
            Visibility = true;
            Graspable = false;
        }

        /// <summary>
        /// Visibility and Texture are not set here, so Visibility starts as false. children is
        /// stored as given, and AddChild and RemoveChild use it directly.
        /// </summary>
        public InternalComponent(int assemblyId, string name, List<InternalComponent> children, InternalTransformation transformation, 
            int partID, InternalUserChanges userChanges, InternalColor color, int componentType, bool isGraspable)
        {
            AssemblyID = assemblyId;
            Name = name;
            Children = children;
            Transformation = transformation;
            PartID = partID;
            UserChanges = userChanges;
            Color = color;
            ComponentType = componentType;
            Graspable = isGraspable;
        }

        public void AddChild(InternalComponent node)
        {
            // Contains uses reference equality because Equals is not overridden. Adding the same
            // instance twice is ignored, while a separate but equal-looking instance is still
            // added.
            if (!Children.Contains(node)) {
                List<InternalComponent> children = new List<InternalComponent>();
                for (int i = 0; i < Children.Count; i++) {
                    children.Add(Children[i]);
                }
                children.Add(node);
                Children = children;
            }
        }

        public bool RemoveChild(InternalComponent node)
        {
            bool found = false;
            if (Children.Contains(node)) {
                List<InternalComponent> children = new List<InternalComponent>();
                for (int i = 0; i < Children.Count; i++) {
                    // Keeps every child except this exact instance, so all of its occurrences go.
                    // found is true if at least one was dropped; if the node is absent, the list
                    // is left alone and false is returned.
                    if (Children[i] != node) {
                        children.Add(Children[i]);
                    } else {
                        found = true;
                    }
                }
                Children = children;
            }
            return found;
        }
    }
}
