/*
 * Serializable position, rotation and scale for protobuf-net, with value-style equality and a
 * compact text form. Position and scale are InternalVector3 values; rotation is a four-component
 * InternalVector4.
 */
using CAD2VR.DataModel.Data.Rendered;
using MellaRix;
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.Data.Modifications
{
    [ProtoContract]
    public class InternalTransformation : IData, IEquatable<InternalTransformation>
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public InternalVector3 Position { get; set; } 

        [ProtoMember(3, OverwriteList = true)]
        public InternalVector4 Rotation { get; set; } 

        [ProtoMember(4, OverwriteList = true)]
        public InternalVector3 Scale { get; set; } 

        /// <summary>
        /// Scale defaults to (1, 1, 1). AssemblyID is left at 0 here and in the three-argument
        /// constructor.
        /// </summary>
        public InternalTransformation()
        {
            Rotation = new InternalVector4();
            Position = new InternalVector3();
            Scale = new InternalVector3(1, 1, 1);
        }

        public InternalTransformation(InternalVector3 position, InternalVector4 rotation, InternalVector3 scale)
        {
            Position = position;
            Rotation = rotation;
            Scale = scale;
        }

        /// <summary>
        /// A null argument is never equal and the same instance always is. Otherwise the result
        /// comes from the == operators of Position and Rotation; Scale takes no part.
        /// </summary>
        public bool Equals(InternalTransformation other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.Position == this.Position && other.Rotation == this.Rotation;
        }

        public override bool Equals(object other)
        {
            // The is check also rejects null, so Equals(null) returns false.
            if (!(other is InternalTransformation)) {
                return false;
            } else {
                return Equals((InternalTransformation)other);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Each null part is skipped. For example, position (1,2,3), rotation (0,0,0,1) and scale
        /// (1,1,1) give "p-(1,2,3);r-(0,0,0,1);s-(1,1,1);". Numbers follow the current culture's
        /// float formatting.
        /// </summary>
        public override string ToString()
        {
            // Short format -p-(x,y,z);r-(x,y,z,w);s-(x,y,z)
            string position = "";
            string rotation = "";
            string scale = "";
            if (Position != null) {
                position = "p-(" + Position[0].ToString() + "," + Position[1].ToString() + "," + Position[2].ToString() + ");";
            }
            if (Rotation != null) {
                rotation = "r-(" + Rotation[0].ToString() + "," + Rotation[1].ToString() + "," + Rotation[2].ToString() + "," + Rotation[3].ToString() + ");";
            }
            if (Scale != null) {
                scale = "s-(" + Scale[0].ToString() + "," + Scale[1].ToString() + "," + Scale[2].ToString() + ");";
            }

            return position + rotation + scale;
        }

    }
}
