/*
 * A four-float vector serialized by protobuf-net as an array in field 1, with a tolerant == based
 * on the dot product and an exact Equals and hash.
 */
using System;
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract]
    public struct InternalVector4 : IEquatable<InternalVector4>
    {
        [ProtoIgnore]
        public const float kEpsilon = 0.000001f; 

        [ProtoMember(1, OverwriteList = true)]
        public float[] Values { get; set; }

        public InternalVector4(float x, float y, float z, float w)
        {
            Values = new float[] { x, y, z, w };
        }

        public float this[int i] {
            get {
                // A null or empty array is replaced by four zeros on read.
                if (Values == null || Values.Length == 0) { Values = new float[4]; }
                return Values[i];
            }
            set { Values[i] = value; }
        }

        /// <summary>
        /// Equality means a dot product above 0.999999, not matching components. For example,
        /// (2,0,0,0) == (1,0,0,0) is true, while the zero vector is not == even to itself.
        /// </summary>
        public static bool operator ==(InternalVector4 a, InternalVector4 b) { return IsEqualUsingDot(Dot(a, b)); }
        public static bool operator !=(InternalVector4 a, InternalVector4 b) { return !(a == b); }
        private static bool IsEqualUsingDot(float dot) => dot > 0.999999f;
        public static float Dot(InternalVector4 a, InternalVector4 b) { return a.Values[0] * b.Values[0] + a.Values[1] * b.Values[1] + a.Values[2] * b.Values[2] + a.Values[3] * b.Values[3]; }

        public override bool Equals(object other) {
            if (!(other is InternalVector4))
                return false;
            else
                return this.Equals((InternalVector4)other);
        }

        /// <summary>
        /// Exact per-component comparison, unlike ==. GetHashCode below uses the same exact values.
        /// </summary>
        public bool Equals(InternalVector4 other) { return Values[0].Equals(other.Values[0]) && Values[1].Equals(other.Values[1]) && Values[2].Equals(other.Values[2]) && Values[3].Equals(other.Values[3]); }

        public override int GetHashCode() { return Values[0].GetHashCode() ^ Values[1].GetHashCode() << 2 ^ Values[2].GetHashCode() >> 2 ^ Values[3].GetHashCode() >> 1; }
    }
}
