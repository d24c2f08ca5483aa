/*
 * Box given by center and size for protobuf; Extents, half the size, is derived on each read and
 * never serialized.
 */
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract()]
    public class InternalBounds
    {
        [ProtoMember(1)]
        public InternalVector3 Center { get; set; }

        [ProtoMember(2)]
        public InternalVector3 Size { get; set; }

        [ProtoIgnore]
        public InternalVector3 Extents {
            get
            {
                return Size / 2f;
            }
        }
    }
}
