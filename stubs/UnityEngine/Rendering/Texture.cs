// Stand-in for Unity's UnityEngine.Texture, Texture2D, RenderTexture, Sprite, ImageConversion and
// AsyncGPUReadback (the engine is not rebuilt here): a Texture2D holds its pixels (rows bottom-up as in
// Unity); PNG/JPG encoding hands on to StbImageWriteSharp and decoding to StbImageSharp. Nothing renders, so a
// RenderTexture's pixels are blank and reading them back gives a blank image of the right size.
using System;
using System.IO;
using Unity.Collections;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    /// <summary>Shape of a texture.</summary>
    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }

    /// <summary>A pending GPU read-back: done at once with blank pixels of the texture's size.</summary>
    public struct AsyncGPUReadbackRequest
    {
        internal int Width;
        internal int Height;

        /// <summary>
        /// Reports done and error-free at once, where Unity's request finishes only after later
        /// frames.
        /// </summary>
        public bool done => true;
        public bool hasError => false;

        /// <summary>
        /// Gives one zeroed element per pixel whatever T and layer are, where Unity fills the array
        /// with the texture's bytes read from the GPU, sized by the element type.
        /// </summary>
        public NativeArray<T> GetData<T>(int layer = 0) where T : struct
            => new NativeArray<T>(Math.Max(Width * Height, 0), Allocator.Temp);
    }

    /// <summary>GPU read-back entry point.</summary>
    public static class AsyncGPUReadback
    {
        public static AsyncGPUReadbackRequest Request(Texture src, int mipIndex = 0)
            => new AsyncGPUReadbackRequest { Width = src != null ? src.width : 0, Height = src != null ? src.height : 0 };
    }
}

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, R8 = 63 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, ARGBFloat = 11, RFloat = 14, DefaultHDR = 9 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }

    /// <summary>Base of textures: size and sampling state.</summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public virtual TextureDimension dimension { get; set; } = TextureDimension.Tex2D;
    }

    /// <summary>A 2D texture holding its pixels.</summary>
    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear = false)
        {
            format = textureFormat;
            Reinitialize(width, height);
        }

        public TextureFormat format { get; private set; }

        /// <summary>Resizes to blank pixels.</summary>
        public bool Reinitialize(int width, int height)
        {
            base.width = Math.Max(width, 0);
            base.height = Math.Max(height, 0);
            _pixels = new Color[base.width * base.height];
            return true;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                _pixels[y * width + x] = Store(color);
            }
        }

        public Color[] GetPixels() => (Color[])_pixels.Clone();

        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("Texture2D.SetPixels: array size does not match the block size");
            }
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        public Color32[] GetPixels32() => Array.ConvertAll(_pixels, c => (Color32)c);
        public void SetPixels32(Color32[] colors) => SetPixels(Array.ConvertAll(colors, c => (Color)c));

        /// <summary>Nothing to upload: the pixels are already held.</summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        /// <summary>Copies from the active RenderTexture, whose pixels are blank (nothing renders here).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            var active = RenderTexture.active;
            int w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    // With no active RenderTexture this writes opaque black, where Unity reads
                    // from the screen.
                    SetPixel(destX + i, destY + j, active != null ? active.BlankPixel : Color.black);
                }
            }
        }

        public void LoadRawTextureData<T>(NativeArray<T> data) where T : struct
        {
            // Only Color32 data is copied, one element per pixel; data of any other element type
            // is ignored, where Unity copies raw bytes as laid out by the texture's format.
            if (data.Length > 0 && data[0] is Color32)
            {
                var src = data.ToArray();
                for (int i = 0; i < _pixels.Length && i < src.Length; i++)
                {
                    _pixels[i] = (Color32)(object)src[i];
                }
            }
        }

        /// <summary>
        /// Colours keep full float precision and only the alpha of RGB24 and RGB565 is changed,
        /// where Unity quantizes stored pixels to the texture's format.
        /// </summary>
        internal Color Store(Color c)
        {
            switch (format)
            {
                case TextureFormat.RGB24:
                case TextureFormat.RGB565:
                    c.a = 1f;
                    break;
            }
            return c;
        }

        internal void SetAll(Color[] pixels) => _pixels = pixels;
    }

    /// <summary>A render target: size and format held; its content stays blank.</summary>
    public class RenderTexture : Texture
    {
        private static RenderTexture _active;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public RenderTexture(RenderTextureDescriptor desc) : this(desc.width, desc.height, desc.depthBufferBits, desc.colorFormat)
        {
            dimension = desc.dimension;
            volumeDepth = desc.volumeDepth;
            antiAliasing = desc.msaaSamples;
        }

        public static RenderTexture active { get => _active; set => _active = value; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public int volumeDepth { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        internal Color BlankPixel => new Color(0f, 0f, 0f, 0f);

        public RenderTextureDescriptor descriptor => new RenderTextureDescriptor(width, height, format, depth)
        {
            dimension = dimension,
            volumeDepth = volumeDepth,
            msaaSamples = antiAliasing
        };

        /// <summary>
        /// Reports success without allocating anything, where Unity creates the GPU resource.
        /// </summary>
        public bool Create() => true;
        public void Release() { }

        /// <summary>
        /// Always makes a new RenderTexture, where Unity hands out a pooled one when a matching one
        /// is free.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default)
            => new RenderTexture(width, height, depthBuffer, format, readWrite);

        public static RenderTexture GetTemporary(RenderTextureDescriptor desc) => new RenderTexture(desc);

        /// <summary>
        /// Only clears the active target; nothing goes back to a pool as in Unity.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (_active == temp)
            {
                _active = null;
            }
        }
    }

    /// <summary>Everything needed to make a RenderTexture.</summary>
    public struct RenderTextureDescriptor
    {
        public RenderTextureDescriptor(int width, int height, RenderTextureFormat colorFormat = RenderTextureFormat.Default, int depthBufferBits = 0)
        {
            this.width = width;
            this.height = height;
            this.colorFormat = colorFormat;
            this.depthBufferBits = depthBufferBits;
            dimension = TextureDimension.Tex2D;
            volumeDepth = 1;
            msaaSamples = 1;
        }

        public int width { get; set; }
        public int height { get; set; }
        public RenderTextureFormat colorFormat { get; set; }
        public int depthBufferBits { get; set; }
        public TextureDimension dimension { get; set; }
        public int volumeDepth { get; set; }
        public int msaaSamples { get; set; }
    }

    /// <summary>A sprite: a texture region (held).</summary>
    public sealed class Sprite : Object
    {
    }

    /// <summary>PNG/JPG encode (StbImageWriteSharp) and decode (StbImageSharp) of Texture2D pixels.</summary>
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(ToRgba(tex), tex.width, tex.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }

        /// <summary>Decodes PNG/JPG/BMP/TGA/... bytes into the texture, resizing it; false if the data is no image.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable = false)
        {
            StbImageSharp.ImageResult img;
            try
            {
                img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            int w = img.Width, h = img.Height;
            tex.Reinitialize(w, h);
            var px = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                int src = (h - 1 - y) * w * 4;
                for (int x = 0; x < w; x++)
                {
                    int o = src + x * 4;
                    px[y * w + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], img.Data[o + 3]);
                }
            }
            tex.SetAll(px);
            return true;
        }

        /// <summary>RGBA bytes, rows top-down as the image files store them.</summary>
        private static byte[] ToRgba(Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            var px = tex.GetPixels32();
            var data = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
            {
                int dst = (h - 1 - y) * w * 4;
                for (int x = 0; x < w; x++)
                {
                    var c = px[y * w + x];
                    int o = dst + x * 4;
                    data[o] = c.r;
                    data[o + 1] = c.g;
                    data[o + 2] = c.b;
                    data[o + 3] = c.a;
                }
            }
            return data;
        }
    }
}
