/*
 * Names the BMP header compression codes by their numeric values and holds the four fields of a
 * bitmap file header.
 */
namespace B83.Image.BMP
{
    public enum BMPComressionMode
    {
        BI_RGB = 0,
        BI_RLE8 = 1,
        BI_RLE4 = 2,
        BI_BITFIELDS = 3,
        BI_JPEG = 4,
        BI_PNG = 5,
        BI_ALPHABITFIELDS = 6,
        /// <summary>
        /// No member exists for the values 7 to 10.
        /// </summary>
        BI_CMYK = 11,
        BI_CMYKRLE8 = 12,
        BI_CMYKRLE4 = 13
    }

    public struct BMPFileHeader
    {
        public ushort magic;
        public uint filesize;
        public uint reserved;
        public uint offset;
    }
}
