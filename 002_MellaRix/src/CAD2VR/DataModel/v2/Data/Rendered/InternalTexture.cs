/*
 * Describes a mesh texture as a width-by-height grid of per-pixel colors, plus a two-component
 * scale and offset. The array constructor checks that the color count matches the pixel count and
 * that scale and offset each hold two values. It then wraps each pixel's int array in an
 * InternalColor, which widens three-channel pixels to alpha 255. A null scale or offset falls back
 * to (1, 1) or (0, 0), the same values the parameterless constructor uses.
 */
using ProtoBuf;
using System;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    /// <summary>
    /// A texture to be applied to a mesh
    /// </summary>
    [ProtoContract]
    public class InternalTexture
    {


        [ProtoMember(1)]
        public int PixelWidth { get; set; }

        [ProtoMember(2)]
        public int PixelHeight { get; set; }

        /// <summary>
        /// Pixels of the texture
        /// </summary>
        [ProtoMember(3)]
        public InternalColor[] Colors { get; set; }

        /// <summary>
        /// Showing texture with scaling [x, y]
        /// </summary>
        [ProtoMember(4)]
        public InternalVector2 Scale { get; set; }

        /// <summary>
        /// Showing texture with offset [x, y]
        /// </summary>
        [ProtoMember(5)]
        public InternalVector2 Offset { get; set; }

        /// <summary>
        /// Builds an empty texture with zero size, no pixels, unit scale and zero offset.
        /// </summary>
        public InternalTexture()
        {
            PixelWidth = 0;
            PixelHeight = 0;
            Colors = new InternalColor[] { };
            Scale = new InternalVector2(1, 1);
            Offset = new InternalVector2(0, 0);
        }

        /// <summary>
        /// For example, width 2 and height 3 need exactly 6 color arrays. Five arrays throw
        /// "doesn't fill" and seven throw "too large". Every check runs before any property is set.
        /// </summary>
        public InternalTexture(int width, int height, int[][] colors, float[] scale, float[] offset)
        {
            int numPixels = width * height;

            if (numPixels < colors.Length)
            {
                throw new ArgumentException("Colors array too large for resolution");
            }
            if (numPixels > colors.Length)
            {
                throw new ArgumentException("Colors array doesn't fill the whole texture");
            }
            if(scale != null && scale.Length != 2)
            {
                throw new ArgumentException("Scale must contain exactly two values");
            }
            if (offset != null && offset.Length != 2)
            {
                throw new ArgumentException("Offset must contain exactly two values");
            }

            PixelWidth = width;
            PixelHeight = height;

            // Each pixel entry must hold 3 or 4 ints, otherwise the InternalColor constructor
            // throws inside this loop.
            Colors = new InternalColor[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                Colors[i] = new InternalColor(colors[i]);
            }

            if (scale == null)
            {
                Scale = new InternalVector2(1, 1);
            }
            else
            {
                Scale = new InternalVector2(scale[0], scale[1]);
            }

            if (offset == null)
            {
                Offset = new InternalVector2(0, 0);
            }
            else
            {
                Offset = new InternalVector2(offset[0], offset[1]);
            }
        }
    }
}
