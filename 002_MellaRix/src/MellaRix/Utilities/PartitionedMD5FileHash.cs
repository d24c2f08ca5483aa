/*
 * Computes an MD5 hex fingerprint of a file. Files up to 100 MiB are hashed in full; for larger
 * files only the first 100 MiB is read and hashed. CalculateHashAsync runs the same work on a new
 * thread and passes the result to the callback on that thread.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

namespace MellaRix.Utilities
{
    public sealed class PartitionedMD5FileHash : IFileHash
    {
        /// <summary>
        /// 100 Mb.
        /// </summary>
        private const int MAX_FILESIZE = 100*1024*1024;

        public string CalculateHash(string filePath)
        {
            var checkedFile = new FileInfo(filePath);
            // MAX_FILESIZE is 104,857,600 bytes, and only files longer than that take the partial
            // path.
            var truncateHash = checkedFile.Length > MAX_FILESIZE;
            byte[] hash;

            using (var md5 = MD5.Create()) 
            using (Stream stream = new BufferedStream(File.OpenRead(filePath), 1200000))
            {
                if (truncateHash)
                {
                    // Allocates the full 100 MiB buffer for the partial hash.
                    var buffer = new byte[MAX_FILESIZE];
                    int total = 0, read;
                    // Stream.Read may return fewer bytes than requested, so the loop keeps reading
                    // until the buffer is full or the stream ends.
                    while (total < MAX_FILESIZE && (read = stream.Read(buffer, total, MAX_FILESIZE - total)) > 0)
                        total += read;
                    hash = md5.ComputeHash(buffer, 0, total);
                }
                else
                {
                    hash = md5.ComputeHash(stream);
                }
            }

            return ChecksumToString(hash);
        }

        public void CalculateHashAsync(string filePath, Action<string> callback)
        {
            ThreadStart startHash = delegate()
            {
                string hash = CalculateHash(filePath);
                callback.Invoke(hash);
            };

            new Thread(startHash).Start();
        }

        private string ChecksumToString(byte[] checksum)
        {
            // Bytes 0x0A, 0xFF give "0A-FF", which becomes "0aff".
            return BitConverter.ToString(checksum).Replace("-", string.Empty).ToLower();
        }
    }
}
