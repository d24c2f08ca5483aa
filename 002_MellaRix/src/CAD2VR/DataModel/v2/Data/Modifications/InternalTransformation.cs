using System;
using CAD2VR.DataModel.v2.Data.Rendered;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Modifications
{
    /// <summary>
    /// Position, Rotation and Scaling to transform and scale a scenegraph node
    /// </summary>
    [ProtoContract]
    public class InternalTransformation : IData, IEquatable<InternalTransformation>
    {


        /// <summary>
        /// Position of the transformation
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public InternalVector3 Position { get; set; }

        /// <summary>
        /// Rotation of the transformation
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        public InternalVector4 Rotation { get; set; }

        /// <summary>
        /// Scale of the transformation
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public InternalVector3 Scale { get; set; }

        /// <summary>
        /// Assembly ID of reference AssemblyTree. May be -1 if they originated in this class
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }


        /// <summary>
        /// The default is zero position, zero rotation and unit scale. Rotation is not a unit
        /// quaternion here.
        /// </summary>
        public InternalTransformation()
        {
            Rotation = new InternalVector4();
            Position = new InternalVector3();
            Scale = new InternalVector3(1, 1, 1);
        }

        /// <summary>
        /// AssemblyID is left at 0 by this constructor.
        /// </summary>
        public InternalTransformation(InternalVector3 position, InternalVector4 rotation, InternalVector3 scale)
        {
            Position = position;
            Rotation = rotation;
            Scale = scale;
        }

        /// <summary>
        /// Equality compares only Position and Rotation. Scale and AssemblyID are not part of it.
        /// </summary>
        public bool Equals(InternalTransformation other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.Position == Position && other.Rotation == Rotation;
        }

        /// <summary>
        /// Returns false for null and for objects that are not InternalTransformation.
        /// </summary>
        public override bool Equals(object other)
        {
            if (!(other is InternalTransformation))
                return false;
            return Equals((InternalTransformation)other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
