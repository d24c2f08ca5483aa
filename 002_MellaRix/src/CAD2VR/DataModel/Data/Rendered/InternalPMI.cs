/*
 * Serializable placement for protobuf-net that keeps one InternalTransformation in a public field
 * as member 1. The default constructor supplies a fresh default transformation.
 */
using CAD2VR.DataModel.Data.Modifications;
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract]
    public class InternalPMI
    {
        [ProtoMember(1)]
        public InternalTransformation Transformation;

        public InternalPMI()
        {
            Transformation = new InternalTransformation();
        }

        public InternalPMI(InternalTransformation transformation)
        {
            Transformation = transformation;
        }
    }
}
