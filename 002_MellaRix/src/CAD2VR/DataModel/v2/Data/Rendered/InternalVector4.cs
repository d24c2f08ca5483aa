/*
 * Stores a four-component float vector as an array that protobuf can serialise. The constructor
 * fills all four values, and the indexer reads and writes them by position. Dot feeds the ==
 * operator, which treats two vectors as equal when their dot product exceeds 0.999999. Equals and
 * GetHashCode instead compare components exactly.
 */
using System;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    [ProtoBuf.ProtoContract]
    public struct InternalVector4 : IEquatable<InternalVector4>
    {
        [ProtoBuf.ProtoIgnore]
        public const float kEpsilon = 1E-06f;

        /// <summary>Array of x, y, z, and w.</summary>
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public float[] Values { get; set; }

        public InternalVector4(float x, float y, float z, float w)
        {
            Values = new float[] {x, y, z, w};
        }

        public float this[int i]
        {
            get
            {
                // On a default struct, a missing array becomes a zero vector before reading. The
                // setter does not do this, so it needs an allocated array.
                if (this.Values == null || this.Values.Length == 0)
                    this.Values = new float[4];
                return this.Values[i];
            }
            set { this.Values[i] = value; }
        }

        public static bool operator ==(InternalVector4 a, InternalVector4 b)
        {
            // Equality here depends only on the dot product, not on component differences.
            // Identical unit vectors give 1 and match. (1,0,0,0) against (-1,0,0,0) gives -1 and
            // does not match. (2,0,0,0) against (1,0,0,0) gives 2 and matches.
            return InternalVector4.IsEqualUsingDot(InternalVector4.Dot(a, b));
        }

        public static bool operator !=(InternalVector4 a, InternalVector4 b)
        {
            return !(a == b);
        }

        private static bool IsEqualUsingDot(float dot)
        {
            return dot > 0.999999f;
        }

        public static float Dot(InternalVector4 a, InternalVector4 b)
        {
            return a.Values[0] * b.Values[0] + a.Values[1] * b.Values[1] + a.Values[2] * b.Values[2] + a.Values[3] * b.Values[3];
        }

        public override bool Equals(object other)
        {
            return other is InternalVector4 && this.Equals((InternalVector4)other);
        }

        public bool Equals(InternalVector4 other)
        {
            // Requires exact equality of all four floats, so two vectors that pass == can still be
            // unequal here.
            return this.Values[0].Equals(other.Values[0]) && this.Values[1].Equals(other.Values[1]) && this.Values[2].Equals(other.Values[2]) && this.Values[3].Equals(other.Values[3]);
        }

        public override int GetHashCode()
        {
            int hashCode1 = this.Values[0].GetHashCode();
            int hashCode2 = this.Values[1].GetHashCode();
            int hashCode3 = this.Values[2].GetHashCode();
            int hashCode4 = this.Values[3].GetHashCode();
            // The w hash is shifted by one, so it contributes different bits from the y and z
            // hashes.
            return hashCode1 ^ hashCode2 << 2 ^ hashCode3 >> 2 ^ hashCode4 >> 1;
        }
    }
}
