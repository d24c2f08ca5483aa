/*
 * Hashes a file's contents with MD5, either blocking or on a new thread, and logs the elapsed
 * time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

namespace MellaRix.Utilities
{
    public sealed class MD5FileHash : IFileHash
    {
        public string CalculateHash(string filePath)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            string hash;

            using (MD5 md5 = MD5.Create())
            {
                // The file is read through a 1,200,000-byte buffer so that ComputeHash pulls large
                // chunks.
                using var stream = new BufferedStream(File.OpenRead(filePath), 1200000);
                {
                    // The 16-byte digest becomes 32 lowercase hex characters, because the dashes
                    // from BitConverter are removed.
                    hash = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
                }
            }

            stopwatch.Stop();
            UnityEngine.Debug.Log("Hash created in " + stopwatch.ElapsedMilliseconds + "ms");

            return hash;
        }

        /// <summary>
        /// The callback runs on the worker thread rather than Unity's main thread, so it must not
        /// touch Unity objects directly. The call returns before the hash exists.
        /// </summary>
        public void CalculateHashAsync(string filePath, Action<string> callback)
        {
            var thread = new Thread(() =>
            {
                var hash = CalculateHash(filePath);
                callback(hash);
            });
            thread.Start();
        }
    }
}
