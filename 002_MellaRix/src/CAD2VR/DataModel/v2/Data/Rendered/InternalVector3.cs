/*
 * Stores a three-component float vector as an array that protobuf can serialise. The constructor
 * allocates the three values, and the indexer, subtraction, negation and squared magnitude all
 * read them by position. The struct has two kinds of equality. The == operator allows a small
 * tolerance, based on the squared length of the difference. Equals and GetHashCode compare
 * components exactly, so hashed collections match vectors exactly.
 */
using System;
using System.Linq;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    [ProtoBuf.ProtoContract]
    public struct InternalVector3 : IEquatable<InternalVector3>
    {
        [ProtoBuf.ProtoIgnore]
        public const float kEpsilon = 0.00001F;

        /// <summary>Array of x, y, and z.</summary>
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public float[] Values { get; set; }


        public InternalVector3(float x, float y, float z)
        {
            this.Values = new float[3];
            this.Values[0] = x;
            this.Values[1] = y;
            this.Values[2] = z;
        }

        public float this[int i]
        {
            // On a default-constructed struct, a null or empty array is replaced by a zero vector
            // before reading. The setter has no such fallback and needs Values already allocated.
            get
            {
                if (this.Values == null || this.Values.Length == 0)
                    this.Values = new float[3];
                return this.Values[i];
            }
            set { this.Values[i] = value; }
        }

        public static float SqrMagnitude(InternalVector3 vector)
        {
            return vector.Values[0] * vector.Values[0] + vector.Values[1] * vector.Values[1] + vector.Values[2] * vector.Values[2];
        }

        /// <summary>
        ///   <para>Subtracts one vector from another.</para>
        /// </summary>
        public static InternalVector3 operator -(InternalVector3 a, InternalVector3 b)
        {
            return new InternalVector3(a.Values[0] - b.Values[0], a.Values[1] - b.Values[1], a.Values[2] - b.Values[2]);
        }

        public static InternalVector3 operator -(InternalVector3 a)
        {
            return new InternalVector3(-a.Values[0], -a.Values[1], -a.Values[2]);
        }

        public static bool operator ==(InternalVector3 a, InternalVector3 b)
        {
            // The squared length of the difference must be below about 1e-10, meaning the points
            // lie closer than about 1e-5. For example, (1,0,0) and (1,0.000005,0) give 2.5e-11 and
            // compare equal. The array lengths must also match.
            return a.Values.Length == b.Values.Length && InternalVector3.SqrMagnitude(a - b) < 9.9999994e-11f;
        }

        public static bool operator !=(InternalVector3 a, InternalVector3 b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            int hashCode1 = this.Values[0].GetHashCode();
            int hashCode2 = this.Values[1].GetHashCode();
            int hashCode3 = this.Values[2].GetHashCode();
            // The second and third hashes are shifted in different directions, so swapping
            // components usually changes the hash, which a plain XOR would not.
            return hashCode1 ^ hashCode2 << 2 ^ hashCode3 >> 2;
        }

        public override bool Equals(object other)
        {
            return other is InternalVector3 && this.Equals((InternalVector3)other);
        }

        public bool Equals(InternalVector3 other)
        {
            // Compares float components exactly, consistent with GetHashCode. Unlike ==, vectors
            // that are merely close are unequal here.
            return this.Values[0].Equals(other.Values[0]) && this.Values[1].Equals(other.Values[1]) && this.Values[2].Equals(other.Values[2]);
        }
    }
}
