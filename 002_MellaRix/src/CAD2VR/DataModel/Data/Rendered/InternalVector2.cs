/*
 * Serializable two-float vector for protobuf-net, read and written by index 0 and 1.
 */
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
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
        /// Copies of this struct share one Values array, so a write through one copy shows in all.
        /// default(InternalVector2) has no array, so any index throws.
        /// </summary>
        public float this[int i]
        {
            get { return Values[i]; }
            set { Values[i] = value; }
        }
    }
}
