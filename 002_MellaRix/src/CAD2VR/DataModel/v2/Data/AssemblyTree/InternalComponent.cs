using System.Collections.Generic;
using CAD2VR.DataModel.v2.Data.Modifications;
using CAD2VR.DataModel.v2.Data.Rendered;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.AssemblyTree
{
    /// <summary>
    /// A component of a scenegraph with a name, transformation and children as a building block of an assembly
    /// </summary>
    [ProtoContract]
    public class InternalComponent : IEditableData, IData
    {


        /// <summary>
        /// Assembly ID of the component if it was imported (-1 if it originated in this class)
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// Name of the component
        /// </summary>
        [ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Subcomponents of this component
        /// </summary>
        [ProtoMember(3)]
        public List<InternalComponent> Children { get; set; }

        /// <summary>
        /// Transformation (position, rotation, scale) of the component
        /// </summary>
        [ProtoMember(4)]
        public InternalTransformation Transformation { get; set; }

        /// <summary>
        /// ID of the part that holds the mesh
        /// </summary>
        [ProtoMember(5)]
        public int PartID { get; set; }

        /// <summary>
        /// Color, position, ... changes provided by the user
        /// </summary>
        [ProtoMember(6)]
        public InternalUserChanges UserChanges { get; set; }

        /// <summary>
        /// The color of the component and it's mesh
        /// </summary>
        [ProtoMember(7)]
        public InternalColor Color { get; set; }


        /// <summary>
        /// PartID -1 means no part in the library. The color is unset in RGB with full alpha.
        /// </summary>
        public InternalComponent()
        {
            Name = "";
            Children = new List<InternalComponent>();
            Transformation = new InternalTransformation();
            PartID = -1;
            UserChanges = null;
            Color = new InternalColor(new int[]{ -1, -1, -1, 255 });
        }

        /// <summary>
        /// Stores every argument as given. Null children or a null transformation stay null.
        /// </summary>
        public InternalComponent(int assemblyId, string name, List<InternalComponent> children, InternalTransformation transformation, int partID, InternalUserChanges userChanges, InternalColor color)
        {
            AssemblyID = assemblyId;
            Name = name;
            Children = children;
            Transformation = transformation;
            PartID = partID;
            UserChanges = userChanges;
            Color = color;
        }
    }
}
