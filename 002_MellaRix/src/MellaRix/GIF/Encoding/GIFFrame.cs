using System;
using Unity.Collections;
using UnityEngine;

namespace MellaRix.GIF.Encoding
{
    /// <summary>
    /// One image of a GIF: its size and its pixels in GIF order (top row first). It is made from a
    /// frame buffer as Unity reads textures back (bottom row first), so the rows are turned over.
    /// </summary>
    public class GIFFrame
    {
        public int Width { get; }
        public int Height { get; }

        /// <summary>Width * Height pixels, row by row from the top left.</summary>
        public Color32[] Pixels { get; }

        public GIFFrame(int width, int height, NativeArray<Color32> data)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentOutOfRangeException(nameof(width), "A GIF frame needs a positive size.");
            if (data.Length < width * height)
                throw new ArgumentException("The frame buffer holds " + data.Length + " pixels, " + width + "x" + height + " needed.");

            Width = width;
            Height = height;
            Pixels = new Color32[width * height];

            Color32[] source = data.ToArray();
            for (int y = 0; y < height; y++)
                Array.Copy(source, (height - 1 - y) * width, Pixels, y * width, width);
        }
    }
}
