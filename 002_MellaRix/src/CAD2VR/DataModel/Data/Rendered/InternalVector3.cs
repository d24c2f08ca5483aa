/*
 * A three-float vector stored as an array so protobuf-net can serialize it as field 1, with
 * arithmetic and comparison operators. Each operator builds its result through the constructor.
 * The indexer getter, == and GetHashCode treat a null array, as in a default struct, as the zero
 * vector. Arithmetic and Equals read Values[0..2] directly.
 */
using System;
using ProtoBuf;

namespace CAD2VR.DataModel.Data.Rendered
{
    /// <summary>
    /// A class to serialize and deserialize Vector3 because Unity's own Vector3 is not appropriate for this purpose.
    /// </summary>
    [ProtoContract]
    public struct InternalVector3 : IEquatable<InternalVector3>
    {
        [ProtoIgnore]
        public const float kEpsilon = 0.00001f;

        /// <summary>
        /// OverwriteList makes deserialization replace the array instead of appending to an
        /// existing one.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public float[] Values { get; set; }

        public InternalVector3(float x, float y, float z)
        {
            Values = new float[3];
            Values[0] = x;
            Values[1] = y;
            Values[2] = z;
        }

        public float this[int i] {
            get {
                // Reading from a null or empty array first allocates three zeros, so a default
                // vector reads as (0,0,0). The setter has no such guard and needs the array to
                // exist.
                if (Values == null || Values.Length == 0) { Values = new float[3]; }
                return Values[i];
            }
            set { Values[i] = value; }
        }

        public static float SqrMagnitude(InternalVector3 vector) { return vector.Values[0] * vector.Values[0] + vector.Values[1] * vector.Values[1] + vector.Values[2] * vector.Values[2]; }

        public static InternalVector3 operator -(InternalVector3 a, InternalVector3 b) { return new InternalVector3(a.Values[0] - b.Values[0], a.Values[1] - b.Values[1], a.Values[2] - b.Values[2]); }
        public static InternalVector3 operator -(InternalVector3 a) { return new InternalVector3(-a.Values[0], -a.Values[1], -a.Values[2]); }
        public static InternalVector3 operator *(InternalVector3 v3, float scale) { return new InternalVector3(v3.Values[0] * scale, v3.Values[1] * scale, v3.Values[2] * scale); }
        public static InternalVector3 operator*(InternalVector3 v3, double scale) { return v3 * (float)scale; }
        public static InternalVector3 operator /(InternalVector3 v3, float divisor) { return new InternalVector3(v3.Values[0] / divisor, v3.Values[1] / divisor, v3.Values[2] / divisor); }
        public static InternalVector3 operator /(InternalVector3 v3, double divisor) { return v3 / (float)divisor; }

        public static bool operator==(InternalVector3 a, InternalVector3 b) {
            if (a.Values == null || a.Values.Length == 0) { a.Values = new float[3]; }
            if (b.Values == null || b.Values.Length == 0) { b.Values = new float[3]; }
            // Equal when the squared length of the difference is below about 1e-10, i.e. the
            // distance is below about 1e-5. For example, (1,2,3) == (1,2,3.000001) is true. Arrays
            // of different length never compare equal.
            return a.Values.Length == b.Values.Length && SqrMagnitude(a - b) < 9.9999994E-11f;
        }

        public static bool operator!=(InternalVector3 a, InternalVector3 b) { return !(a == b); }

        public override int GetHashCode() {
            if (Values == null) { Values = new float[3]; }
            // Hashes the exact component values, matching Equals rather than the tolerant ==, so
            // two vectors that are == can still hash differently.
            return Values[0].GetHashCode() ^ Values[1].GetHashCode() << 2 ^ Values[2].GetHashCode() >> 2;
        }

        public override bool Equals(object other) {
            if (!(other is InternalVector3))
                return false;
            else
                return this.Equals((InternalVector3)other);
        }

        public bool Equals(InternalVector3 other) { return Values[0].Equals(other.Values[0]) && Values[1].Equals(other.Values[1]) && Values[2].Equals(other.Values[2]); }

        public override string ToString() {
            if (Values != null) {
                return "InternalVector3(" + this[0].ToString() + "/" + this[1].ToString() + "/" + this[2].ToString() + ")";
            }
            else {
                // A null array prints as an empty string; otherwise the form is
                // InternalVector3(1/2/3).
                return "";
            }
        }
    }
}
