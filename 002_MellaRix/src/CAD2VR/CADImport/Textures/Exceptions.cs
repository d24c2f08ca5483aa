/*
 * Exception types for texture loading; PictureNotFoundException reports the missing picture's path
 * in its Message.
 */
using System;

namespace CAD2VR.CADImport.Textures
{
    public class NoTextureFoundException : Exception
    {
    }

    public class PictureNotFoundException : Exception
    {
        public PictureNotFoundException(string path)
        {
            Path = path;
        }

        public string Path;

        public override string Message => $"Picture not found: {Path}";
    }
}
