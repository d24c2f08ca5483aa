/*
 * Describes a file before its chunks arrive: the original size, the compressed size, the chunk
 * count, the name and the extension. The ID defaults to -1, which is the message number the
 * receiver handles as a header. The constructor takes the ID last, so it can be left out.
 */
namespace MellaRix.Networking.NetworksBridge
{
    public struct HeaderData
    {
        public int ID;
        public long FileSize;
        public long CompressedByteSize;
        public long NumMessages;
        public string FileName;
        public string Extension;

        public HeaderData(long fileSize, long compressedByteSize, long numMessages, string fileName, string ext, int id = -1)
        {
            this.FileSize = fileSize;
            this.CompressedByteSize = compressedByteSize;
            this.NumMessages = numMessages;
            this.FileName = fileName;
            this.Extension = ext;
            this.ID = id;
        }
    }
}
