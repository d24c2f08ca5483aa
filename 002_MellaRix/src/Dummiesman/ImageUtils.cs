/*
 * Repacks every pixel of a texture: red moves into alpha, green is kept, red is set to 1 and blue
 * to 0.
 */
using UnityEngine;

namespace Dummiesman {
    public static class ImageUtils {
        /// <summary>
        /// Convert a regular image into a Unity normal map.
        /// </summary>
        /// <param name="tex"></param>
        /// <returns></returns>
        public static Texture2D ConvertToNormalMap(Texture2D tex) {
            // ARGB32 or RGBA32 input is modified in place and returned. Any other format gets a
            // new ARGB32 texture with mipmaps.
            Texture2D normalMap = tex;
            if (tex.format != TextureFormat.ARGB32 && tex.format != TextureFormat.RGBA32) {
                normalMap = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, true);
            }
            Color[] pix = tex.GetPixels();
            for (int i = 0; i < pix.Length; i++) {
                Color col = pix[i];
                col.a = pix[i].r;
                col.r = 1f;
                col.g = pix[i].g;
                col.b = 0f;
                pix[i] = col;
            }
            normalMap.SetPixels(pix);
            // Passing true also regenerates the mipmaps from the new pixels.
            normalMap.Apply(true);
            return normalMap;
        }
    }
}
