/*
 * Pairs a chunk number with its compressed bytes; the sender turns each one into a chunk message
 * holding the number, the byte length and the bytes.
 */
namespace MellaRix.Networking.NetworksBridge
{
    public struct FilePartsData
    {
        public int ID;

        public byte[] Data;

        public FilePartsData(int id, byte[] data)
        {
            ID = id;
            Data = data;
        }
    }
}
