/*
 * Reads an image file whole and tags it with a texture kind and pixel size, without decoding any
 * pixels. Load reads the bytes, DetectType picks the kind from the leading signature bytes, and
 * ReadSize takes width and height from that kind's fixed header offsets. The bytes are stored
 * unchanged in Texture.FileData so the data model can decode them later, and a size that can't be
 * read stays 0.
 */
using System;
using System.IO;
using CAD2VR.DataModel.Data.Rendered;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Loads image files for textures: the file bytes with their <see cref="InternalTextureType"/>
    /// and size (read from the header), as the data model stores them for later decoding.
    /// </summary>
    public static class ImageLoader
    {
        /// <summary>An image file: bytes, kind and pixel size.</summary>
        public class Texture
        {
            public string Path { get; set; }

            /// <summary>
            /// The whole file as read from disk, not decoded pixels.
            /// </summary>
            public byte[] FileData { get; set; }

            /// <summary>An <see cref="InternalTextureType"/> value.</summary>
            public int FileType { get; set; }

            /// <summary>
            /// Stays 0 for TIF and for headers too short to read; Height follows the same rule.
            /// </summary>
            public int Width { get; set; }

            public int Height { get; set; }
        }

        /// <summary>Reads the file; null when it is no readable image.</summary>
        public static Texture Load(string path)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (IOException)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // a missing file also returns null here; other exceptions, such as
                // ArgumentException for an invalid path string, propagate to the caller.
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }

            var type = DetectType(data, path);
            // Unrecognised data is dropped before any size is read, so ReadSize only ever sees a
            // known kind.
            if (type == InternalTextureType.None)
                return null;
            ReadSize(data, type, out var width, out var height);
            return new Texture { Path = path, FileData = data, FileType = type, Width = width, Height = height };
        }

        /// <summary>The kind of image, from its first bytes (TGA from the extension).</summary>
        public static int DetectType(byte[] data, string path = "")
        {
            // The null and short-data guard lets every signature test below index bytes 0 to 3
            // without a bounds check.
            if (data == null || data.Length < 4)
                return InternalTextureType.None;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
                return InternalTextureType.PNG;
            if (data[0] == 0xFF && data[1] == 0xD8)
                return InternalTextureType.JPG;
            if (data[0] == 'B' && data[1] == 'M')
                return InternalTextureType.BMP;
            if (data[0] == 'D' && data[1] == 'D' && data[2] == 'S' && data[3] == ' ')
                return InternalTextureType.DDS;
            // "II" marks little-endian TIFF, with 42 in byte 2; "MM" marks big-endian TIFF, with
            // 42 in byte 3.
            if ((data[0] == 'I' && data[1] == 'I' && data[2] == 42) || (data[0] == 'M' && data[1] == 'M' && data[3] == 42))
                return InternalTextureType.TIF;
            // TGA has no signature, so the extension decides; it is tested last, so bytes that
            // match another signature win.
            if (string.Equals(System.IO.Path.GetExtension(path), ".tga", StringComparison.OrdinalIgnoreCase))
                return InternalTextureType.TGA;
            return InternalTextureType.None;
        }

        /// <summary>Reads the pixel size from the header (0 when unknown).</summary>
        public static void ReadSize(byte[] data, int type, out int width, out int height)
        {
            width = height = 0;
            switch (type)
            {
                case InternalTextureType.PNG when data.Length >= 24:
                    // PNG stores width and height as big-endian 32-bit values in the IHDR chunk,
                    // right after the 8-byte signature and the chunk's length and type.
                    width = BigEndian(data, 16);
                    height = BigEndian(data, 20);
                    break;
                case InternalTextureType.BMP when data.Length >= 26:
                    width = BitConverter.ToInt32(data, 18);
                    // A negative BMP height marks top-down rows, so only its magnitude is kept.
                    height = Math.Abs(BitConverter.ToInt32(data, 22));
                    break;
                case InternalTextureType.DDS when data.Length >= 20:
                    // In the DDS header, height comes before width.
                    height = BitConverter.ToInt32(data, 12);
                    width = BitConverter.ToInt32(data, 16);
                    break;
                case InternalTextureType.TGA when data.Length >= 16:
                    width = BitConverter.ToUInt16(data, 12);
                    height = BitConverter.ToUInt16(data, 14);
                    break;
                case InternalTextureType.JPG:
                    // The size is in the first start-of-frame marker (SOF0..SOF15 without 4, 8, 12).
                    for (var i = 2; i + 9 < data.Length;)
                    {
                        // Bytes other than 0xFF are skipped one at a time until a marker is found.
                        if (data[i] != 0xFF)
                        {
                            i++;
                            continue;
                        }
                        var marker = data[i + 1];
                        if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        {
                            // In a start-of-frame segment, the 2 length bytes and 1 precision byte
                            // come before height and width, both big-endian 16-bit; the loop bound
                            // i + 9 < Length keeps index i + 8 readable.
                            height = (data[i + 5] << 8) | data[i + 6];
                            width = (data[i + 7] << 8) | data[i + 8];
                            return;
                        }
                        // Any other segment is skipped using its big-endian length, which counts
                        // its own 2 bytes; e.g. length 16 moves i forward by 18, to the next
                        // marker.
                        i += 2 + ((data[i + 2] << 8) | data[i + 3]);
                    }
                    break;
            }
        }

        private static int BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
