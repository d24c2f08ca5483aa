/*
 * Represents a color as an int array of red, green, blue and alpha. The constructor takes three or
 * four channels and fills alpha with 255 when only three are given.
 */
using System;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    /// <summary>
    /// A color, consisting of ints for red, green, blue and alpha
    /// </summary>
    [ProtoContract]
    public class InternalColor
    {


        [ProtoMember(1, OverwriteList = true)]
        public int[] RGBA { get; set; }

        /// <summary>
        /// The default is -1 in every channel.
        /// </summary>
        public InternalColor()
        {
            RGBA = new int[]{-1, -1, -1, -1};
        }

        /// <summary>
        /// For example, {0, 128, 255} gives RGBA {0, 128, 255, 255}. A four-element array is kept
        /// as the same reference, and other lengths throw ArgumentException.
        /// </summary>
        public InternalColor(int[] color)
        {
            if (color.Length == 3)
            {
                RGBA = new int[] { color[0], color[1], color[2], 255 };
            }
            else if (color.Length == 4)
            {
                RGBA = color;
            }
            else
            {
                throw new ArgumentException("Parameter color must contain either 3 or 4 integers");
            }
        }
    }
}
