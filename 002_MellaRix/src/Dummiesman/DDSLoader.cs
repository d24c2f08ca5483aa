/*
 * Load checks the header, reads the size and pixel-format fields at fixed byte offsets, and picks
 * one of two decoders. If the four-character-code flag is set, DecodeBlocks handles DXT data.
 * Otherwise DecodeUncompressed builds each pixel from the colour masks. Both decoders fill a
 * Color32 array with the rows flipped, and Load copies that array into a new RGBA32 texture. If
 * the data is cut short, decoding stops early and the remaining pixels keep their default value
 * (0,0,0,0).
 */
using System;
using System.IO;
using UnityEngine;

namespace Dummiesman
{
    /// <summary>
    /// Reads DirectDraw Surface images: DXT1, DXT3 and DXT5 block-compressed and uncompressed
    /// 24/32-bit (with colour masks) surfaces. Only the top mip level is decoded, into an RGBA32
    /// texture with the first row at the bottom as Unity expects.
    /// </summary>
    public static class DDSLoader
    {
        private const uint Magic = 0x20534444; // "DDS "
        private const uint FourCCFlag = 0x4;
        private const uint AlphaPixelsFlag = 0x1;

        /// <summary>Decodes the bytes of a .dds file; throws on data that is no DDS or an unsupported format.</summary>
        public static Texture2D Load(byte[] data)
        {
            // A header is 128 bytes: the 4-byte magic value plus 124 header bytes. Shorter data is
            // rejected here, before any fixed-offset read.
            if (data == null || data.Length < 128 || BitConverter.ToUInt32(data, 0) != Magic)
                throw new InvalidDataException("The data is not a DDS image.");

            // Height is stored at offset 12, before width at offset 16.
            var height = (int)BitConverter.ToUInt32(data, 12);
            var width = (int)BitConverter.ToUInt32(data, 16);
            // Pixel format starts at 76.
            var pfFlags = BitConverter.ToUInt32(data, 80);
            var fourCC = BitConverter.ToUInt32(data, 84);
            var bitCount = (int)BitConverter.ToUInt32(data, 88);
            // Pixel data starts straight after the 128-byte header. No extended header needs
            // skipping, because DX10 files are rejected below.
            var offset = 128;

            Color32[] pixels;
            if ((pfFlags & FourCCFlag) != 0)
            {
                var code = System.Text.Encoding.ASCII.GetString(data, 84, 4);
                if (code == "DX10")
                    throw new NotSupportedException("DDS files with a DX10 header are not supported.");
                // A DXT1 block is 8 bytes of colour only. DXT3 and DXT5 blocks are 16 bytes with
                // the alpha half first, so the colour half sits at block + 8.
                var blockSize = code == "DXT1" ? 8 : 16;
                if (code != "DXT1" && code != "DXT3" && code != "DXT5")
                    throw new NotSupportedException("DDS compression not supported: " + code);
                pixels = DecodeBlocks(data, offset, width, height, code, blockSize);
            }
            else
            {
                // Masks are red, green, blue, alpha. The alpha mask is read only when the
                // alpha-pixels flag is set; otherwise it is 0, which makes DecodeUncompressed
                // write alpha 255.
                var masks = new[] { BitConverter.ToUInt32(data, 92), BitConverter.ToUInt32(data, 96), BitConverter.ToUInt32(data, 100), (pfFlags & AlphaPixelsFlag) != 0 ? BitConverter.ToUInt32(data, 104) : 0u };
                pixels = DecodeUncompressed(data, offset, width, height, bitCount, masks);
            }

            var texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            texture.SetPixels32(pixels);
            texture.Apply();
            return texture;
        }

        /// <summary>Decodes 4x4 blocks; DDS rows run top-down, so they are flipped.</summary>
        private static Color32[] DecodeBlocks(byte[] data, int offset, int width, int height, string code, int blockSize)
        {
            var pixels = new Color32[width * height];
            var blocksX = Math.Max(1, (width + 3) / 4);
            var blocksY = Math.Max(1, (height + 3) / 4);
            var colors = new Color32[4];
            var alphas = new byte[16];
            for (var by = 0; by < blocksY; by++)
            {
                for (var bx = 0; bx < blocksX; bx++)
                {
                    var block = offset + (by * blocksX + bx) * blockSize;
                    // Data that is too short ends decoding here, and the undecoded pixels stay
                    // transparent black.
                    if (block + blockSize > data.Length)
                        return pixels;
                    var colorBlock = code == "DXT1" ? block : block + 8;
                    if (code == "DXT3")
                    {
                        // DXT3 stores 4 bits of alpha per pixel, two pixels per byte, low nibble
                        // first. Multiplying by 17 maps 0..15 onto 0..255 (15 * 17 = 255).
                        for (var i = 0; i < 16; i++)
                            alphas[i] = (byte)(((data[block + i / 2] >> ((i & 1) * 4)) & 15) * 17);
                    }
                    else if (code == "DXT5")
                    {
                        DecodeAlpha(data, block, alphas);
                    }

                    var c0 = BitConverter.ToUInt16(data, colorBlock);
                    var c1 = BitConverter.ToUInt16(data, colorBlock + 2);
                    colors[0] = From565(c0);
                    colors[1] = From565(c1);
                    // DXT3 and DXT5 always use four colours. DXT1 with c0 <= c1 uses three
                    // colours, and index 3 means transparent black.
                    if (c0 > c1 || code != "DXT1")
                    {
                        colors[2] = Lerp(colors[0], colors[1], 1, 3);
                        colors[3] = Lerp(colors[0], colors[1], 2, 3);
                    }
                    else
                    {
                        colors[2] = Lerp(colors[0], colors[1], 1, 2);
                        colors[3] = new Color32(0, 0, 0, 0);
                    }

                    // Sixteen 2-bit indices run row by row: pixel i is at bits 2i, column i & 3,
                    // row i >> 2.
                    var bits = BitConverter.ToUInt32(data, colorBlock + 4);
                    for (var i = 0; i < 16; i++)
                    {
                        int x = bx * 4 + (i & 3), y = by * 4 + (i >> 2);
                        if (x >= width || y >= height)
                            continue;
                        var c = colors[(bits >> (2 * i)) & 3];
                        if (code != "DXT1")
                            c.a = alphas[i];
                        // Row y is written to row height - 1 - y, so the first DDS row ends up at
                        // the bottom.
                        pixels[(height - 1 - y) * width + x] = c;
                    }
                }
            }
            return pixels;
        }

        /// <summary>DXT5 alpha: two end points and 3-bit indices for the 16 pixels.</summary>
        private static void DecodeAlpha(byte[] data, int block, byte[] alphas)
        {
            int a0 = data[block], a1 = data[block + 1];
            var table = new int[8];
            table[0] = a0;
            table[1] = a1;
            // When a0 > a1 there are six interpolated levels. For example, a0 = 255 and a1 = 0
            // gives table[2] = 6 * 255 / 7 = 218.
            if (a0 > a1)
            {
                for (var i = 1; i < 7; i++)
                    table[i + 1] = ((7 - i) * a0 + i * a1) / 7;
            }
            else
            {
                // Otherwise there are only four interpolated levels, and indices 6 and 7 are fixed
                // at 0 and 255.
                for (var i = 1; i < 5; i++)
                    table[i + 1] = ((5 - i) * a0 + i * a1) / 5;
                table[6] = 0;
                table[7] = 255;
            }

            ulong bits = 0;
            // The six index bytes form 48 bits, little-endian, that hold sixteen 3-bit indices.
            for (var i = 0; i < 6; i++)
                bits |= (ulong)data[block + 2 + i] << (8 * i);
            for (var i = 0; i < 16; i++)
                alphas[i] = (byte)table[(bits >> (3 * i)) & 7];
        }

        private static Color32[] DecodeUncompressed(byte[] data, int offset, int width, int height, int bitCount, uint[] masks)
        {
            if (bitCount != 24 && bitCount != 32 && bitCount != 16)
                throw new NotSupportedException("DDS bit depth not supported: " + bitCount);
            // The accepted depths give 2, 3 or 4 bytes per pixel.
            var bytes = bitCount / 8;
            var pixels = new Color32[width * height];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    var p = offset + (y * width + x) * bytes;
                    if (p + bytes > data.Length)
                        return pixels;
                    uint value = 0;
                    for (var i = 0; i < bytes; i++)
                        value |= (uint)data[p + i] << (8 * i);
                    pixels[(height - 1 - y) * width + x] = new Color32(Extract(value, masks[0]), Extract(value, masks[1]), Extract(value, masks[2]), masks[3] == 0 ? (byte)255 : Extract(value, masks[3]));
                }
            }
            return pixels;
        }

        private static byte Extract(uint value, uint mask)
        {
            if (mask == 0)
                return 0;
            var shift = 0;
            while (((mask >> shift) & 1) == 0)
                shift++;
            // The masked bits are shifted down to the mask's lowest set bit, then scaled to
            // 0..255. For example, an 8-bit mask at bits 16..23 shifts by 16 and divides by 255,
            // so values pass unchanged.
            return (byte)(((value & mask) >> shift) * 255 / (mask >> shift));
        }

        private static Color32 From565(ushort c)
        {
            // The 5/6/5 fields are scaled to 0..255, so 31 (or 63 for green) becomes 255.
            return new Color32((byte)(((c >> 11) & 31) * 255 / 31), (byte)(((c >> 5) & 63) * 255 / 63), (byte)((c & 31) * 255 / 31), 255);
        }

        private static Color32 Lerp(Color32 a, Color32 b, int num, int den)
        {
            // Result is num/den of the way from a to b, with integer division truncating; for
            // example, 1/3 from 0 to 255 gives 85. Alpha is always 255, and DXT1 transparency is
            // set separately.
            return new Color32((byte)((a.r * (den - num) + b.r * num) / den), (byte)((a.g * (den - num) + b.g * num) / den), (byte)((a.b * (den - num) + b.b * num) / den), 255);
        }
    }
}
