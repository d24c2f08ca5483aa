/*
 * Position, rotation and scale of an assembly element, as arrays of 3, 4 and 3 floats serialized
 * by protobuf-net. Equals compares every component with an absolute tolerance of 0.00001 and
 * ignores AssemblyID. ToString prints the type name, then the three arrays on separate lines.
 */
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.v1.Data.Modifications
{
    /// <summary>
    /// Supplies the rotation, the scale and a position data structure for an InternalObject.
    /// Position is defined as an offset in x-, y- and z-axis.
    /// Scale evaluation is different for each component.
    /// </summary>
    [ProtoContract]
    public class InternalTransformation : MellaRix.IData
    {
    
        [ProtoMember(1, OverwriteList = true)]
        public int AssemblyID { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public float[] position { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        public float[] rotation { get; set; }

        [ProtoMember(4, OverwriteList = true)]
        public float[] scale { get; set; }

        public InternalTransformation()
        {
            // Defaults are zero position, an all-zero rotation and unit scale, so any two
            // default-constructed instances are equal.
            rotation = new float[4]; //x,y,z, angle
            position = new float[3]; //x,y,z
            scale = new float[3] { 1f, 1f, 1f }; //x,y,z
        }

        /// <summary>
        /// The arrays are stored by reference without length checks. Equals and ToString read
        /// indices 0-2 of position and scale and 0-3 of rotation, so shorter arrays make them
        /// throw.
        /// </summary>
        public InternalTransformation(float[] position, float[] rotation, float[] scale)
        {
            this.position = position;
            this.rotation = rotation;
            this.scale = scale;
        }

        public override bool Equals(object obj)
        {
            // A null argument or an object of another type is never equal.
            var transformation = (obj as InternalTransformation);
            if (transformation == null)
                return false;
            // Each component may differ by at most 0.00001: a position x of 1.000005 matches 1.0,
            // but 1.00002 does not. Because the tolerance is absolute, a equal to b and b equal to
            // c does not imply a equal to c.
            bool posEqual = FloatEquals(transformation.position[0], position[0]) &&
                            FloatEquals(transformation.position[1], position[1]) &&
                            FloatEquals(transformation.position[2], position[2]);
            bool rotEqual = FloatEquals(transformation.rotation[0], rotation[0]) &&
                            FloatEquals(transformation.rotation[1], rotation[1]) &&
                            FloatEquals(transformation.rotation[2], rotation[2]) &&
                            FloatEquals(transformation.rotation[3], rotation[3]);
            bool scaleEqual = FloatEquals(transformation.scale[0], scale[0]) &&
                              FloatEquals(transformation.scale[1], scale[1]) &&
                              FloatEquals(transformation.scale[2], scale[2]);

            return posEqual && rotEqual && scaleEqual;
        }

        private bool FloatEquals(float a, float b, float maxDelta = 0.00001f)
        {
            return Math.Abs(b - a) <= maxDelta;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("InternalTransformation").Append("{ ");

            //Position
            for (int i = 0; i < 3; i++)
            {
                // StringBuilder.Append(float) formats numbers with the current culture, so 0.5
                // prints as "0,5" where the decimal separator is a comma.
                builder.Append(position[i]);
                //omit last item delimiter
                if (i != 2)
                {
                    builder.Append(", ");
                }
            }
            builder.AppendLine(" }");

            //Rotation
            for (int i = 0; i < 4; i++)
            {
                builder.Append(rotation[i]);
                //omit last item delimiter
                if (i != 3)
                {
                    builder.Append(", ");
                }
            }
            builder.AppendLine(" }");

            //Scale
            for (int i = 0; i < 3; i++)
            {
                builder.Append(scale[i]);
                //omit last item delimiter
                if (i != 2)
                {
                    builder.Append(", ");
                }
            }
            builder.AppendLine(" }");

            return builder.ToString();
        }
    }
}
