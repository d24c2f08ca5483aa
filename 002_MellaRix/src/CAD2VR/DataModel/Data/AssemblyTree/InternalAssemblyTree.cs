/*
 * Serializable top of one assembly for protobuf-net. It holds an ID, a root InternalComponent, a
 * CAD file path, user changes, teleport points and lights.
 */
using CAD2VR.DataModel.Data.Modifications;
using MellaRix;
using ProtoBuf;
using System.Collections.Generic;

namespace CAD2VR.DataModel.Data.AssemblyTree
{
    [ProtoContract]
    public class InternalAssemblyTree : IEditableData, IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2)]
        public InternalComponent Root { get; set; }

        [ProtoMember(3)]
        public string CadFilePath { get; set; }

        [ProtoMember(4)]
        public InternalUserChanges UserChanges { get; set; }

        [ProtoMember(5)]
        public List<InternalTeleportPoint> TeleportPoints { get; set; }

        [ProtoMember(6)]
        public List<InternalLight> InternalLight { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can add to them without a null check. Root and
        /// UserChanges stay null until they are assigned.
        /// </summary>
        public InternalAssemblyTree()
        {
            Root = null;
            CadFilePath = "";
            UserChanges = null;
            TeleportPoints = new List<InternalTeleportPoint>();
            InternalLight = new List<InternalLight>();
        }
    }
}
