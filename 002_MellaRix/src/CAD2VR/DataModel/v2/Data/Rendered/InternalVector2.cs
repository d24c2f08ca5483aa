/*
 * A two-float vector stored as a float array, which protobuf serializes as field 1. The indexer
 * reads and writes that array directly.
 */
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    /// <summary>
    /// Vector with x, y
    /// </summary>
    [ProtoContract]
    public struct InternalVector2
    {


        [ProtoMember(1, OverwriteList = true)]
        public float[] Values { get; set; }

        public InternalVector2(float x, float y)
        {
            Values = new float[2];

            Values[0] = x;
            Values[1] = y;
        }

        /// <summary>
        /// Index 0 is x and index 1 is y. On a default struct Values is null, so indexing it
        /// throws.
        /// </summary>
        public float this[int i]
        {
            get { return Values[i]; }
            set { Values[i] = value; }
        }
    }
}
