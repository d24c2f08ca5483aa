/*
 * Serializable named teleport target for protobuf-net, identified by a Guid and placed by an
 * InternalTransformation.
 */
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.Data.Modifications
{
    [ProtoContract]
    public class InternalTeleportPoint
    {
        [ProtoMember(1)]
        public Guid PointID { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public InternalTransformation Transformation { get; set; }

        public InternalTeleportPoint(Guid pointID, string name, InternalTransformation transformation)
        {
            PointID = pointID;
            Name = name;
            Transformation = transformation;
        }

        /// <summary>
        /// Every point built this way has Guid.Empty, so a lookup by PointID can't tell such points
        /// apart until one is assigned.
        /// </summary>
        public InternalTeleportPoint()
        {
            PointID = Guid.Empty;
            Name = "";
            Transformation = new InternalTransformation();
        }
    }
}
