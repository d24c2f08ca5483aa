using System;

using UnityEngine;
using UnityEngine.Rendering;

namespace MellaRix.Visibility
{

    public static class VisibilityUtility
    {
        /// <summary>
        /// 2^24 - 1: the largest ID three 8-bit colour channels can carry.
        /// </summary>
        const int MAX_OBJECTS = 16777215;
        public static int MaxObjects { get { return MAX_OBJECTS; } }

        //Convert the given id to a Color32, so it shows up correctly on the screen.
        public static Color32 VIDToColor32(uint id)
        {
            // Packs the low 24 bits of the ID little-endian into R, G and B; e.g. 0x010203 gives
            // r=3, g=2, b=1. Bits above 24 are dropped.
            return new Color32(
            (byte)(id & 255U),
            (byte)((id >> 8) & 255U),
            (byte)((id >> 16) & 255U),
            255);               //alpha
        }

        //Convert the given id to a Color, so it shows up correctly on the screen.
        public static Color VIDToColor(uint id)
        {
            float r = (id & 255) / 255F;
            float g = ((id >> 8) & 255) / 255F;
            float b = ((id >> 16) & 255) / 255F;
            Color col = new Color(r, g, b, 1f);
            // Converted to gamma so that ColorToVID's .linear step returns the original bytes.
            return col.gamma;
        }

        //Convert the given RGB to an id.
        public static uint ColorToVID(Color color)
        {
            // The inverse of VIDToColor; rounding absorbs float error from the gamma round trip.
            Color _color = color.linear;
            uint r = (uint)Mathf.RoundToInt(_color.r * 255F);
            uint g = (uint)Mathf.RoundToInt(_color.g * 255F);
            uint b = (uint)Mathf.RoundToInt(_color.b * 255F);
            return r | (g << 8) | (b << 16) | 0 << 24;
        }
        public static uint Color32ToVID(Color32 c)
        {
            return c.r | (uint)c.g << 8 | (uint)c.b << 16 | 0 << 24; // 4th byte is zero due to alpha encoding
        }

        //Convert the given id to a Vector4, so it shows up correctly on the screen.
        public static Vector4 IDToVector4(uint id)
        {
            return new Vector4(
                (id & 255U) / 255F,
                ((id >> 8) & 255U) / 255F,
                ((id >> 16) & 255U) / 255F,
                1.0f);
        }

        //Convert the given Vector4 to an id.
        public static uint Vector4ToVID(Vector4 v)
        {
            // Truncates instead of rounding, so it is only exact for components that are exact
            // multiples of 1/255.
            return (byte)(v.x * 255f) | (uint)(byte)(v.y * 255f) << 8 | (uint)(byte)(v.z * 255f) << 16 | 0 << 24;
        }

    }
}
