/*
 * Top of a protobuf-net serialized assembly hierarchy, holding an ID, the root component, the CAD
 * file path and optional user changes under field numbers 1-4. By default there is no root and no
 * changes, and the path is empty.
 */
using CAD2VR.DataModel.v1.Data.Modifications;
using ProtoBuf;

namespace CAD2VR.DataModel.v1.Data.AssemblyTree
{
    [ProtoContract]
    public class InternalAssemblyTree : IEditableData, MellaRix.IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public InternalComponent root { get; set; }

        [ProtoMember(3)]
        public string cadFilePath { get; set; }

        [ProtoMember(4)]
        public InternalUserChanges userChanges { get; set; }

        public InternalAssemblyTree()
        {
            root = null;
            cadFilePath = "";
            userChanges = null;
        }
    }
}
