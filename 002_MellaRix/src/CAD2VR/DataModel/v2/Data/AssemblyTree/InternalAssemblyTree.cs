using CAD2VR.DataModel.v2.Data.Modifications;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.AssemblyTree
{
    /// <summary>
    /// An assembly tree as an InternalComponent tree of single parts with a root only if it was loaded from a CAD file
    /// </summary>
    [ProtoContract]
    public class InternalAssemblyTree : IEditableData, IData
    {


        /// <summary>
        /// Root of the scenegraph (component tree of a CAD file)
        /// </summary>
        [ProtoMember(2)]
        public InternalComponent Root { get; set; }

        /// <summary>
        /// Path of the CAD file if the assemblyTree was directyl loaded from a CAD file
        /// </summary>
        [ProtoMember(3)]
        public string CadFilePath { get; set; }

        /// <summary>
        /// Assembly ID of an imported AssemblyTree (-1 if the AssemblyTree is the original)
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// Color, position, ... changes provided by the user
        /// </summary>
        [ProtoMember(4)]
        public InternalUserChanges UserChanges { get; set; }

        /// <summary>
        /// Root and UserChanges start as null, so callers must check for null. AssemblyID starts at
        /// 0.
        /// </summary>
        public InternalAssemblyTree()
        {
            Root = null;
            CadFilePath = "";
            UserChanges = null;
        }
    }
}
