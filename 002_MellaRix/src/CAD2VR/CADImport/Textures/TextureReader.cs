/*
 * Picks a pixel reader for a CAD mesh's texture and turns it into a VirtualTexture. A material
 * picture on the mesh is tried first, then the texture in the mesh's render infos. The picture's
 * file type decides which subclass reads the colours. The base class reads size, scale and origin
 * offset from the picture, and owns and disposes that picture.
 */
using System;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using LorneNex;
using UnityEngine;

namespace CAD2VR.CADImport.Textures
{
    public abstract class TextureReader : IDisposable
    {
        /// <summary>
        /// One lock shared by all instances and threads, so only one mesh lookup runs at a time.
        /// </summary>
        private static readonly object _lock = new object();

        protected IDtk_Picture _image;

        public static TextureReader CreateTextureReader(IDtk_Mesh mesh)
        {
            lock (_lock)
            {
                IDtk_Material dtkMaterial = mesh.GetMaterial();
                // A material picture on the mesh wins over any texture in the render infos.
                if (!dtkMaterial.IsNull() && !dtkMaterial.Picture.IsNull()) return ProcessImage(dtkMaterial.Picture);

                // The info objects are disposed when each scope exits, including right after a
                // reader is returned from inside them.
                using var dtkInfo = mesh.GetInfo();
                if (!dtkInfo.IsNull())
                {
                    using var dtkRenderInfo = dtkInfo.GetRenderInfos();
                    if (!dtkRenderInfo.IsNull())
                    {
                        using var dtkTextureInfo = dtkRenderInfo.GetTexture();
                        if (!dtkTextureInfo.IsNull())
                            return CreateTextureReader(dtkTextureInfo);
                    }
                }
            }

            // Reached when there is no material picture and the info, render infos or texture is
            // null.
            throw new NoTextureFoundException();
        }

        public static TextureReader CreateTextureReader(IDtk_TextureInfos textureInfos)
        {
            if (textureInfos.IsNull()) throw new ArgumentException("Invalid Dtk_TextureInfo");

            var picture = textureInfos.GetTextureImage();
            // The exception carries the image path reported by the texture infos.
            if (picture.IsNull()) throw new PictureNotFoundException(textureInfos.GetImagePath());

            return ProcessImage(picture);
        }

        private static TextureReader ProcessImage(IDtk_Picture image)
        {
            var type = image.FileType();
            // FileType returns an int, so each case casts the enum to compare.
            switch (type)
            {
                case (int) Dtk_EnumImageType.Dtk_RGB24:
                    return new RGB24TextureReader(image);

                case (int) Dtk_EnumImageType.Dtk_RGBA:
                    return new RGBA32TextureReader(image);

                case (int) Dtk_EnumImageType.Dtk_FileBMP:
                case (int) Dtk_EnumImageType.Dtk_FileTIF:
                    return new TextureFileReader(image);

                case (int)Dtk_EnumImageType.Dtk_None:
                    throw new Exception("Unknown Image type");

                default: throw new NotImplementedException("ImageType not supported yet: " + type);
            }
        }

        public TextureReader(IDtk_Picture image)
        {
            _image = image;
        }

        /// <summary>
        /// Each subclass decodes pixel data in the layout of its own image type.
        /// </summary>
        public abstract int[][] ReadColors();

        public virtual int ReadWidth()
        {
            return _image.PixelWidth();
        }

        public virtual int ReadHeight()
        {
            return _image.PixelHeight();
        }

        public virtual float[] ReadScale()
        {
            // Two-element array, X then Y, cast from the picture's values.
            return new[] {(float) _image.ScaleX(), (float) _image.ScaleY()};
        }

        public virtual float[] ReadOffset()
        {
            float[] offset;
            // The origin point is disposed once its first two coordinates have been copied into
            // floats.
            using (var pnt = _image.Origin())
            {
                offset = new[] {(float) pnt.GetCoord(0), (float) pnt.GetCoord(1)};
            }

            return offset;
        }

        public virtual VirtualTexture ToVirtualTexture()
        {
            // Each call reads every value from the picture again.
            return new VirtualTexture(ReadWidth(), ReadHeight(), ReadColors(), ReadScale(), ReadOffset());
        }

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Protected implementation of Dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            // The picture is released on both the explicit and the finalizer path.
            if (!_image.IsNull()) _image.Dispose();

            // Only the explicit Dispose suppresses finalization, so the finalizer won't dispose
            // the picture a second time.
            if (bDisposing)
                GC.SuppressFinalize(this);
        }

        ~TextureReader()
        {
            Dispose(false);
        }
    }
}
