/*
 * Describes a texture either as a grid of colour values or as encoded file bytes with a type code,
 * together with UV scale and offset. The colour-grid constructor sets the file type to -1.
 * TreeConversionCrawler picks the matching AddTexture overload by checking whether Colors is null.
 */
namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public class VirtualTexture
    {
        private int _width;
        private int _height;
        private int[][] _colors;
        private float[] _scale;
        private float[] _offset;
        private byte[] _fileData;
        private int _fileType;

        public int Width => _width;

        public int Height => _height;

        public int[][] Colors => _colors;

        public float[] Scale => _scale;

        public float[] Offset => _offset;

        public byte[] FileData => _fileData;

        public int FileType => _fileType;

        /// <summary>
        /// True only for the byte form: colour data absent and file data present.
        /// </summary>
        public bool HasRawData => _colors == null && _fileData != null;

        public VirtualTexture(int width, int height, int[][] colors, float[] scale, float[] offset)
        {
            _width = width;
            _height = height;
            _colors = colors;
            _scale = scale;
            _offset = offset;
            _fileType = -1;
        }

        public VirtualTexture(int width, int height, byte[] fileData, int fileType, float[] scale, float[] offset)
        {
            _width = width;
            _height = height;
            _fileData = fileData;
            _fileType = fileType;
            _scale = scale;
            _offset = offset;
        }
    }
}
