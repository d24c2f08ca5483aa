/*
 * Serializable colour annotation for protobuf-net that wraps one InternalColor, built from raw RGB
 * or RGBA integers.
 */
using CAD2VR.DataModel.Data.Rendered;
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.Data.Modifications
{
    [ProtoContract]
    public class InternalColorAnnotation
    {
        [ProtoMember(1, OverwriteList = true)]
        public InternalColor Color { get; set; }

        public InternalColorAnnotation()
        {
            Color = new InternalColor(new int[] { -1, -1, -1, -1 });
        }

        /// <param name="color">Contains either 3 or 4 integers for rgb or rgba format(no normalization, red: 255, 50, 0 -> (255,50,0)!)</param>
        public InternalColorAnnotation(int[] color)
        {
            // Three values get an alpha of 255, so {255, 50, 0} becomes {255, 50, 0, 255}. Four
            // values pass through unchanged, any other length throws, and a null array fails on
            // Length.
            if (color.Length == 3) {
                // rgb -> rgba
                Color = new InternalColor(new int[] { color[0], color[1], color[2], 255 });
            } else if (color.Length == 4) {
                Color = new InternalColor(color);
            } else {
                throw new ArgumentException("Parameter color must contain either 3 or 4 integers");
            }
        }
    }
}
