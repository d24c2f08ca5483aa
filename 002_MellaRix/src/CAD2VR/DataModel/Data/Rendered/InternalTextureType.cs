namespace CAD2VR.DataModel.Data.Rendered
{
    /// <summary>
    /// Values of <see cref="InternalTexture.FileType"/> (an int in the file format): the kind of
    /// data in <see cref="InternalTexture.FileData"/>. The first ones follow the CAD reader's image
    /// types; -1 marks a texture given as colours.
    /// </summary>
    public static class InternalTextureType
    {
        public const int Colors = -1;
        public const int None = 0;
        public const int RGB24 = 1;
        public const int RGBA = 2;
        public const int BMP = 3;
        public const int TIF = 4;
        public const int DDS = 5;
        public const int PNG = 6;
        public const int JPG = 7;
        public const int TGA = 8;
    }
}
