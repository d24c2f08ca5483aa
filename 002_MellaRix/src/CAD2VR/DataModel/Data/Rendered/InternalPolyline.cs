/*
 * Serializable polyline for protobuf-net: an ordered array of points with a line weight and
 * colour, tagged with an AssemblyID.
 */
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract]
    public class InternalPolyline : IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public InternalVector3[] Points { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write LineWeight even when it is 0. For other members,
        /// protobuf-net skips values that hold their default.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public float LineWeight { get; set; }

        [ProtoMember(4)]
        public InternalColor Color { get; set; }

        public InternalPolyline()
        {
            Points = new InternalVector3[0];
            Color = new InternalColor();
            LineWeight = 0;
        }

        public InternalPolyline(int aID, InternalVector3[] points, float lineWeight, InternalColor color)
        {
            AssemblyID = aID;
            Points = points;
            LineWeight = lineWeight;
            Color = color;
        }
    }
}
