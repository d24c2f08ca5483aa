/*
 * Serializable text entry for protobuf-net: the string, height, location, rotation, bounds, font
 * and colour. Justification, FontStyle and AnchorType are stored as plain ints.
 */
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract]
    public class InternalText
    {
        [ProtoMember(1)]
        public string Text { get; set; }

        [ProtoMember(2)]
        public float Height { get; set; }

        [ProtoMember(3)]
        public InternalVector3 Location { get; set; }

        [ProtoMember(4)]
        public InternalVector4 Rotation { get; set; }

        [ProtoMember(5)]
        public int Justification { get; set; }

        [ProtoMember(6)]
        public InternalBounds InnerBounds { get; set; }

        [ProtoMember(7)]
        public string Font { get; set; }

        [ProtoMember(8)]
        public int FontStyle { get; set; }

        [ProtoMember(9)]
        public int AnchorType { get; set; }

        [ProtoMember(10)]
        public InternalColor Color { get; set; }

        /// <summary>
        /// Sets nothing, so reference members stay null and numbers stay 0 until a caller or the
        /// deserializer fills them.
        /// </summary>
        public InternalText(){}
    }
}
