using System;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.DataModel.Data.Rendered;
using LorneNex;

namespace CAD2VR.CADImport.Textures
{
    /// <summary>
    /// Reads a picture whose data are raw pixels, <c>channels</c> bytes each, row after row.
    /// </summary>
    public abstract class RawPixelTextureReader : TextureReader
    {
        private readonly int _channels;

        protected RawPixelTextureReader(IDtk_Picture image, int channels) : base(image)
        {
            _channels = channels;
        }

        /// <summary>One RGBA colour (0-255) per pixel; missing alpha is opaque.</summary>
        public override int[][] ReadColors()
        {
            var data = _image.FileAsByteArray() ?? Array.Empty<byte>();
            var count = Math.Min(ReadWidth() * ReadHeight(), data.Length / _channels);
            var colors = new int[count][];
            for (var i = 0; i < count; i++)
            {
                var p = i * _channels;
                colors[i] = new int[] { data[p], data[p + 1], data[p + 2], _channels > 3 ? data[p + 3] : 255 };
            }
            return colors;
        }
    }

    /// <summary>Reads pictures of 24-bit RGB pixels.</summary>
    public class RGB24TextureReader : RawPixelTextureReader
    {
        public RGB24TextureReader(IDtk_Picture image) : base(image, 3)
        {
        }
    }

    /// <summary>Reads pictures of 32-bit RGBA pixels.</summary>
    public class RGBA32TextureReader : RawPixelTextureReader
    {
        public RGBA32TextureReader(IDtk_Picture image) : base(image, 4)
        {
        }
    }

    /// <summary>
    /// Reads pictures that hold an image file (BMP, TIFF): the texture keeps the file bytes, which
    /// the material code decodes; <see cref="ReadColors"/> decodes BMP itself.
    /// </summary>
    public class TextureFileReader : TextureReader
    {
        public TextureFileReader(IDtk_Picture image) : base(image)
        {
        }

        /// <summary>The <see cref="InternalTextureType"/> of the file.</summary>
        public int ReadFileType()
        {
            return _image.FileType() == (int)Dtk_EnumImageType.Dtk_FileBMP ? InternalTextureType.BMP : InternalTextureType.TIF;
        }

        public override int[][] ReadColors()
        {
            if (ReadFileType() != InternalTextureType.BMP)
                throw new NotSupportedException("Only BMP pictures can be decoded to colours.");

            var bmp = new B83.Image.BMP.BMPLoader().LoadBMP(_image.FileAsByteArray());
            if (bmp == null)
                throw new FormatException("The BMP picture could not be read.");
            var colors = new int[bmp.imageData.Length][];
            for (var i = 0; i < colors.Length; i++)
            {
                var c = bmp.imageData[i];
                colors[i] = new int[] { c.r, c.g, c.b, c.a };
            }
            return colors;
        }

        public override VirtualTexture ToVirtualTexture()
        {
            return new VirtualTexture(ReadWidth(), ReadHeight(), _image.FileAsByteArray(), ReadFileType(), ReadScale(), ReadOffset());
        }
    }
}
