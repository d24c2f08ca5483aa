// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: buffers (external .bin files,
// base64 data URIs and the BIN chunk of a .glb).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Importer;

namespace Siccity.GLTFUtility
{
    /// <summary>A glTF buffer: a URI (file or data URI), or none for the binary chunk of a .glb.</summary>
    public class GLTFBuffer
    {
        [JsonProperty("uri")] public string uri;

        /// <summary>The bytes of one buffer.</summary>
        public class ImportResult : IDisposable
        {
            public byte[] bytes;

            public ImportResult(byte[] bytes)
            {
                this.bytes = bytes;
            }

            /// <summary>Releases the bytes once the import no longer needs them.</summary>
            public void Dispose()
            {
                bytes = null;
            }
        }

        /// <summary>Loads every buffer: data URIs are decoded, other URIs are read relative to the
        /// folder of <c>filePath</c>, and a buffer without URI is the BIN chunk of the .glb, taken
        /// from <c>bytes</c> (the whole file) or else from the file itself, at <c>binChunkStart</c>
        /// (the offset of that chunk's 8-byte header).</summary>
        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(IReadOnlyList<GLTFBuffer> buffers, string filePath, byte[] bytes, long binChunkStart) : base()
            {
                task = CreateTask(() =>
                {
                    string dir = filePath != null ? Path.GetDirectoryName(Path.GetFullPath(filePath)) : null;
                    int n = buffers?.Count ?? 0;
                    Result = new ImportResult[n];
                    for (int i = 0; i < n; i++)
                    {
                        Result[i] = new ImportResult(buffers[i].Load(dir, filePath, bytes, binChunkStart));
                    }
                });
            }
        }

        private byte[] Load(string dir, string filePath, byte[] fileBytes, long binChunkStart)
        {
            if (uri == null)
            {
                byte[] glb = fileBytes;
                if (glb == null)
                {
                    if (filePath == null) throw new InvalidDataException("glTF buffer without uri and no .glb data");
                    glb = File.ReadAllBytes(filePath);
                }
                if (binChunkStart <= 0 || binChunkStart + 8 > glb.Length)
                {
                    throw new InvalidDataException("glTF buffer without uri, but the .glb has no BIN chunk");
                }
                int start = (int)binChunkStart;
                int chunkLength = BitConverter.ToInt32(glb, start);
                int length = Math.Min(chunkLength, glb.Length - start - 8);
                byte[] data = new byte[length];
                Buffer.BlockCopy(glb, start + 8, data, 0, length);
                return data;
            }
            byte[] decoded = GLTFUri.Decode(uri);
            if (decoded != null) return decoded;
            if (dir == null) throw new FileNotFoundException("glTF buffer '" + uri + "' has no folder to be read from");
            return File.ReadAllBytes(GLTFUri.LocalPath(dir, uri));
        }
    }

    /// <summary>Resolution of glTF URIs: base64 data URIs and relative, percent-encoded paths.</summary>
    internal static class GLTFUri
    {
        /// <summary>The bytes of a data URI, or null when the URI is not one.</summary>
        public static byte[] Decode(string uri)
        {
            if (!uri.StartsWith("data:", StringComparison.OrdinalIgnoreCase)) return null;
            int comma = uri.IndexOf(',');
            if (comma < 0 || uri.LastIndexOf(";base64", comma, StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new InvalidDataException("Only base64 data URIs are supported");
            }
            return Convert.FromBase64String(uri.Substring(comma + 1));
        }

        /// <summary>The file path of a relative URI inside <paramref name="dir"/>.</summary>
        public static string LocalPath(string dir, string uri)
        {
            return Path.Combine(dir, Uri.UnescapeDataString(uri).Replace('\\', '/'));
        }
    }
}
