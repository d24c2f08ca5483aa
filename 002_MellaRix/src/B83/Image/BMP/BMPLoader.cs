/*
 * Decodes the bytes of a BMP file into a BMPImage, whose Color32 pixels are stored bottom row
 * first, and can turn the result into a Unity texture. LoadBMP reads the file header first. It
 * then reads the info header in either the 12-byte core form or the longer form, followed by any
 * colour masks and the palette. Finally it seeks to the pixel offset and passes control to the
 * uncompressed or the RLE decoder, both of which fill imageData. The BMPImage is the state shared
 * by these steps: the decoders read the headers, masks and palette set earlier. A wrong magic, a
 * width that is not positive or a zero height gives null; an unhandled compression mode or bit
 * depth throws NotSupportedException.
 */
using System;
using System.IO;
using UnityEngine;

namespace B83.Image.BMP
{
    /// <summary>
    /// Fields of the BMP info header (BITMAPINFOHEADER and its later versions).
    /// </summary>
    public struct BitmapInfoHeader
    {
        public uint size;
        public int width;
        public int height;
        public ushort nColorPlanes;
        public ushort nBitsPerPixel;
        public BMPComressionMode compressionMethod;
        public uint rawImageSize;
        public int xPPM;
        public int yPPM;
        public uint nPaletteColors;
        public uint nImportantColors;

        /// <summary>Absolute height; the sign only tells the row order.</summary>
        public int absHeight => Math.Abs(height);
    }

    /// <summary>
    /// A decoded BMP: its headers and the pixels, bottom row first as Unity expects them.
    /// </summary>
    public class BMPImage
    {
        public BMPFileHeader header;
        public BitmapInfoHeader info;
        /// <summary>
        /// The defaults take 8 bits each for red, green and blue from a 0x00RRGGBB value. An aMask
        /// of 0 means there is no alpha channel, so 32-bit pixels come out opaque.
        /// </summary>
        public uint rMask = 0x00FF0000;
        public uint gMask = 0x0000FF00;
        public uint bMask = 0x000000FF;
        public uint aMask;
        /// <summary>
        /// Starting empty rather than null keeps the palette Length checks in the decoders valid
        /// for images that have no palette.
        /// </summary>
        public Color32[] palette = Array.Empty<Color32>();
        public Color32[] imageData = Array.Empty<Color32>();

        public int width => info.width;
        public int height => info.absHeight;

        /// <summary>A new RGBA32 texture with the pixels.</summary>
        public Texture2D ToTexture2D()
        {
            var texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            // SetPixels32 takes rows from the bottom up, which is the order the decoders write;
            // Apply uploads the pixels.
            texture.SetPixels32(imageData);
            texture.Apply();
            return texture;
        }
    }

    /// <summary>
    /// Reads Windows bitmaps: 1, 4, 8, 16, 24 and 32 bits per pixel, uncompressed, with bit
    /// fields or RLE4/RLE8 compressed, bottom-up or top-down.
    /// </summary>
    public class BMPLoader
    {
        private const ushort Magic = 0x4D42; // "BM"

        /// <summary>Decodes the bytes of a BMP file; null when they are no BMP.</summary>
        public BMPImage LoadBMP(byte[] data)
        {
            // 26 bytes is the 14-byte file header plus the 12-byte core header, the least that can
            // be parsed.
            if (data == null || data.Length < 26)
                return null;
            using (var reader = new BinaryReader(new MemoryStream(data)))
                return LoadBMP(reader);
        }

        private BMPImage LoadBMP(BinaryReader reader)
        {
            var bmp = new BMPImage();
            // The two bytes 'B','M', read little-endian, give 0x4D42.
            bmp.header.magic = reader.ReadUInt16();
            if (bmp.header.magic != Magic)
                return null;
            bmp.header.filesize = reader.ReadUInt32();
            bmp.header.reserved = reader.ReadUInt32();
            bmp.header.offset = reader.ReadUInt32();

            var infoStart = reader.BaseStream.Position;
            bmp.info.size = reader.ReadUInt32();
            if (bmp.info.size == 12)
            {
                // OS/2 core header: 16-bit sizes and 3-byte palette entries.
                bmp.info.width = reader.ReadInt16();
                bmp.info.height = reader.ReadInt16();
                bmp.info.nColorPlanes = reader.ReadUInt16();
                bmp.info.nBitsPerPixel = reader.ReadUInt16();
            }
            else
            {
                bmp.info.width = reader.ReadInt32();
                bmp.info.height = reader.ReadInt32();
                bmp.info.nColorPlanes = reader.ReadUInt16();
                bmp.info.nBitsPerPixel = reader.ReadUInt16();
                bmp.info.compressionMethod = (BMPComressionMode)reader.ReadUInt32();
                bmp.info.rawImageSize = reader.ReadUInt32();
                bmp.info.xPPM = reader.ReadInt32();
                bmp.info.yPPM = reader.ReadInt32();
                bmp.info.nPaletteColors = reader.ReadUInt32();
                bmp.info.nImportantColors = reader.ReadUInt32();
                // This reads masks only for header versions that hold them inside the header, with
                // bit-field compression.
                ReadMasks(reader, bmp, infoStart);
            }

            // A negative height is allowed because it marks top-down rows; only zero is rejected.
            if (bmp.info.width <= 0 || bmp.info.height == 0)
                return null;

            // This skips the rest of a longer header (for example a 124-byte one), so the position
            // lands on the bytes after it.
            reader.BaseStream.Position = infoStart + bmp.info.size;
            // A 40-byte header keeps its masks just after it. Passing -1 makes ReadMasks skip its
            // size checks and choose the alpha mask by compression mode.
            if ((bmp.info.compressionMethod == BMPComressionMode.BI_BITFIELDS || bmp.info.compressionMethod == BMPComressionMode.BI_ALPHABITFIELDS) && bmp.info.size == 40)
                ReadMasks(reader, bmp, -1);
            ReadPalette(reader, bmp);

            // The pixels start at the file header's offset, whatever lies between.
            reader.BaseStream.Position = bmp.header.offset;
            switch (bmp.info.compressionMethod)
            {
                case BMPComressionMode.BI_RGB:
                case BMPComressionMode.BI_BITFIELDS:
                case BMPComressionMode.BI_ALPHABITFIELDS:
                    ReadUncompressed(reader, bmp);
                    break;
                case BMPComressionMode.BI_RLE8:
                case BMPComressionMode.BI_RLE4:
                    ReadRLE(reader, bmp, bmp.info.compressionMethod == BMPComressionMode.BI_RLE4);
                    break;
                default:
                    throw new NotSupportedException("BMP compression not supported: " + bmp.info.compressionMethod);
            }
            return bmp;
        }

        /// <summary>Reads the colour masks that follow the header (V2+ headers or after a 40-byte header).</summary>
        private static void ReadMasks(BinaryReader reader, BMPImage bmp, long infoStart)
        {
            var bitfields = bmp.info.compressionMethod == BMPComressionMode.BI_BITFIELDS || bmp.info.compressionMethod == BMPComressionMode.BI_ALPHABITFIELDS;
            // Inside the header, the RGB masks need a size of at least 52 bytes (fields 40 to 51)
            // plus bit-field compression.
            if (infoStart >= 0 && bmp.info.size < 52)
                return;
            if (!bitfields && infoStart >= 0)
                return;
            bmp.rMask = reader.ReadUInt32();
            bmp.gMask = reader.ReadUInt32();
            bmp.bMask = reader.ReadUInt32();
            // A 56-byte header adds an alpha mask, so 52 bytes gives three masks and 56 gives
            // four.
            if (infoStart < 0 ? bmp.info.compressionMethod == BMPComressionMode.BI_ALPHABITFIELDS : bmp.info.size >= 56)
                bmp.aMask = reader.ReadUInt32();
        }

        private static void ReadPalette(BinaryReader reader, BMPImage bmp)
        {
            if (bmp.info.nBitsPerPixel > 8)
                return;
            // A count of 0 means a full table, for example 1 << 8 = 256 entries at 8 bpp.
            var count = bmp.info.nPaletteColors != 0 ? (int)bmp.info.nPaletteColors : 1 << bmp.info.nBitsPerPixel;
            // Core-header palettes use 3-byte entries; the others have a fourth, unused byte that
            // is skipped.
            var entrySize = bmp.info.size == 12 ? 3 : 4;
            bmp.palette = new Color32[count];
            for (var i = 0; i < count; i++)
            {
                var b = reader.ReadByte();
                var g = reader.ReadByte();
                var r = reader.ReadByte();
                if (entrySize == 4)
                    reader.ReadByte();
                bmp.palette[i] = new Color32(r, g, b, 255);
            }
        }

        private static void ReadUncompressed(BinaryReader reader, BMPImage bmp)
        {
            int w = bmp.info.width, h = bmp.info.absHeight, bpp = bmp.info.nBitsPerPixel;
            // Each row is padded to a multiple of 4 bytes. For example, w=3 at 24 bpp gives
            // (72+31)/32 = 3 words, which is 12 bytes: 9 of pixels and 3 of padding.
            var rowSize = ((w * bpp + 31) / 32) * 4;
            var data = new Color32[w * h];
            // Alpha is read only when a mask for it was found; otherwise pixels are opaque.
            var useAlpha = bmp.aMask != 0;
            var aMask = bmp.aMask != 0 ? bmp.aMask : 0xFF000000;
            // 16-bit data without bit fields uses the 5-5-5 layout, so its masks are fixed here.
            if (bpp == 16 && bmp.info.compressionMethod == BMPComressionMode.BI_RGB)
            {
                bmp.rMask = 0x7C00;
                bmp.gMask = 0x03E0;
                bmp.bMask = 0x001F;
            }

            for (var row = 0; row < h; row++)
            {
                var line = reader.ReadBytes(rowSize);
                // A truncated last row is padded with zero bytes, so indexing stays in range.
                if (line.Length < rowSize)
                    Array.Resize(ref line, rowSize);
                // Positive-height files store rows bottom-up, so row equals y. Top-down files are
                // flipped, so imageData stays bottom row first.
                var y = bmp.info.height > 0 ? row : h - 1 - row;
                for (var x = 0; x < w; x++)
                {
                    Color32 c;
                    switch (bpp)
                    {
                        case 1:
                        case 4:
                        case 8:
                            var bitPos = x * bpp;
                            // Pixels are packed from the high bits. At 4 bpp, x=2 gives bitPos 8,
                            // byte 1 and a shift of 4 (the high nibble); x=3 gives a shift of 0
                            // (the low nibble).
                            var index = (line[bitPos >> 3] >> (8 - bpp - (bitPos & 7))) & ((1 << bpp) - 1);
                            // An index outside the palette becomes opaque black.
                            c = index < bmp.palette.Length ? bmp.palette[index] : new Color32(0, 0, 0, 255);
                            break;
                        case 16:
                            c = FromMasks(BitConverter.ToUInt16(line, x * 2), bmp, aMask, false);
                            break;
                        case 24:
                            // 24-bit pixels are stored in B, G, R order.
                            c = new Color32(line[x * 3 + 2], line[x * 3 + 1], line[x * 3], 255);
                            break;
                        case 32:
                            c = FromMasks(BitConverter.ToUInt32(line, x * 4), bmp, aMask, useAlpha);
                            break;
                        default:
                            throw new NotSupportedException("BMP bit depth not supported: " + bpp);
                    }
                    data[y * w + x] = c;
                }
            }
            bmp.imageData = data;
        }

        private static Color32 FromMasks(uint value, BMPImage bmp, uint aMask, bool useAlpha)
        {
            return new Color32(Extract(value, bmp.rMask), Extract(value, bmp.gMask), Extract(value, bmp.bMask), useAlpha ? Extract(value, aMask) : (byte)255);
        }

        /// <summary>Scales the masked bits of a value to 0-255.</summary>
        private static byte Extract(uint value, uint mask)
        {
            if (mask == 0)
                return 0;
            var shift = 0;
            while (((mask >> shift) & 1) == 0)
                shift++;
            var max = mask >> shift;
            // This scales the field to 0-255. For mask 0x7C00, the shift is 10 and max is 31, so a
            // field of 31 gives 255 and 16 gives 16*255/31 = 131.
            return (byte)(((value & mask) >> shift) * 255 / max);
        }

        /// <summary>Decodes run-length encoded 4- or 8-bit images (always bottom-up).</summary>
        private static void ReadRLE(BinaryReader reader, BMPImage bmp, bool rle4)
        {
            int w = bmp.info.width, h = bmp.info.absHeight;
            var indices = new byte[w * h];
            int x = 0, y = 0;
            var stream = reader.BaseStream;
            // The loop needs a full two-byte pair to go on, and stops after the last row or at the
            // end of the stream.
            while (stream.Position < stream.Length - 1 && y < h)
            {
                int count = reader.ReadByte(), value = reader.ReadByte();
                // This is an encoded run. In RLE4 the byte holds two indices used alternately,
                // high nibble first: count 5 with 0x1A gives 1,A,1,A,1. Runs past the row end are
                // clipped.
                if (count > 0)
                {
                    for (var i = 0; i < count && x < w; i++, x++)
                        indices[y * w + x] = (byte)(rle4 ? ((i & 1) == 0 ? value >> 4 : value & 15) : value);
                }
                else if (value == 0)
                {
                    // The escape pair 0,0 ends the line.
                    x = 0;
                    y++;
                }
                else if (value == 1)
                {
                    // The escape pair 0,1 ends the bitmap.
                    break;
                }
                else if (value == 2)
                {
                    // The escape pair 0,2 is a delta: the next two bytes move the position right
                    // and up.
                    x += reader.ReadByte();
                    y += reader.ReadByte();
                }
                else
                {
                    // This is absolute mode: `value` literal indices follow, and their byte count
                    // is padded to even. RLE4 with 5 indices takes 3 bytes plus 1 of padding; RLE8
                    // with 4 takes 4 bytes.
                    var bytes = rle4 ? (value + 1) / 2 : value;
                    var run = reader.ReadBytes(bytes + (bytes & 1));
                    for (var i = 0; i < value && x < w; i++, x++)
                        indices[y * w + x] = (byte)(rle4 ? ((i & 1) == 0 ? run[i / 2] >> 4 : run[i / 2] & 15) : run[i]);
                }
            }

            // Pixels that no run reached keep index 0, so they take the palette's first colour.
            var data = new Color32[w * h];
            for (var i = 0; i < data.Length; i++)
                data[i] = indices[i] < bmp.palette.Length ? bmp.palette[indices[i]] : new Color32(0, 0, 0, 255);
            bmp.imageData = data;
        }
    }
}
