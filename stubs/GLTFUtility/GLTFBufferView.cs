// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: buffer views (byte ranges of buffers).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Importer;

namespace Siccity.GLTFUtility
{
    /// <summary>A byte range of a buffer, with an optional stride between vertex elements.</summary>
    public class GLTFBufferView
    {
        [JsonProperty("buffer", Required = Required.Always)] public int buffer;
        [JsonProperty("byteOffset")] public int byteOffset;
        [JsonProperty("byteLength", Required = Required.Always)] public int byteLength;
        [JsonProperty("byteStride")] public int? byteStride;

        /// <summary>A view into the bytes of its buffer (no copy).</summary>
        public class ImportResult
        {
            public byte[] bytes;
            public int byteOffset;
            public int byteLength;
            public int? byteStride;

            /// <summary>A copy of the viewed bytes (e.g. an embedded image).</summary>
            public byte[] GetBytes()
            {
                byte[] data = new byte[byteLength];
                Buffer.BlockCopy(bytes, byteOffset, data, 0, byteLength);
                return data;
            }
        }

        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(IReadOnlyList<GLTFBufferView> bufferViews, GLTFBuffer.ImportTask bufferTask) : base(bufferTask)
            {
                task = CreateTask(() =>
                {
                    int n = bufferViews?.Count ?? 0;
                    Result = new ImportResult[n];
                    for (int i = 0; i < n; i++)
                    {
                        GLTFBufferView view = bufferViews[i];
                        Result[i] = new ImportResult
                        {
                            bytes = bufferTask.Result[view.buffer].bytes,
                            byteOffset = view.byteOffset,
                            byteLength = view.byteLength,
                            byteStride = view.byteStride
                        };
                    }
                });
            }
        }
    }
}
