// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: images (files next to the model,
// data URIs or buffer views) and textures made from them with Texture2D.LoadImage.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Importer;
using UnityEngine;

namespace Siccity.GLTFUtility
{
    /// <summary>A PNG or JPEG image: by URI or in a buffer view.</summary>
    public class GLTFImage
    {
        [JsonProperty("uri")] public string uri;
        [JsonProperty("bufferView")] public int? bufferView;
        [JsonProperty("name")] public string name;

        /// <summary>The encoded bytes of an image (null when the file is missing).</summary>
        public class ImportResult
        {
            public byte[] bytes;
            public string path;
            public string name;

            /// <summary>Decodes the image into a new texture.</summary>
            public Texture2D CreateTexture(bool linear)
            {
                if (bytes == null) return null;
                Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, true, linear);
                if (!texture.LoadImage(bytes))
                {
                    Debug.LogWarning("GLTFUtility: could not decode image " + (path ?? name));
                    return null;
                }
                texture.name = name ?? (path != null ? Path.GetFileNameWithoutExtension(path) : "image");
                return texture;
            }
        }

        /// <summary>Reads every image's bytes; <c>folderPath</c> (ending with a slash, or null) is where
        /// relative URIs are looked up.</summary>
        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(IReadOnlyList<GLTFImage> images, string folderPath, GLTFBufferView.ImportTask bufferViewTask) : base(bufferViewTask)
            {
                task = CreateTask(() =>
                {
                    int n = images?.Count ?? 0;
                    Result = new ImportResult[n];
                    for (int i = 0; i < n; i++)
                    {
                        GLTFImage image = images[i];
                        ImportResult result = new ImportResult { name = image.name };
                        if (image.bufferView.HasValue)
                        {
                            result.bytes = bufferViewTask.Result[image.bufferView.Value].GetBytes();
                        }
                        else if (image.uri != null)
                        {
                            result.bytes = GLTFUri.Decode(image.uri);
                            if (result.bytes == null && folderPath != null)
                            {
                                result.path = GLTFUri.LocalPath(folderPath, image.uri);
                                if (File.Exists(result.path)) result.bytes = File.ReadAllBytes(result.path);
                                else Debug.LogWarning("GLTFUtility: image not found: " + result.path);
                            }
                        }
                        Result[i] = result;
                    }
                });
            }
        }
    }

    /// <summary>A texture: an image (<c>source</c>) and a sampler.</summary>
    public class GLTFTexture
    {
        [JsonProperty("source")] public int? source;

        /// <summary>A texture's image, decoded on first use (on the main thread).</summary>
        public class ImportResult
        {
            public GLTFImage.ImportResult image;
            private Texture2D _texture;
            private bool _decoded;

            public Texture2D GetTexture(bool linear = false)
            {
                if (!_decoded && image != null)
                {
                    _texture = image.CreateTexture(linear);
                    _decoded = true;
                }
                return _texture;
            }
        }

        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(IReadOnlyList<GLTFTexture> textures, GLTFImage.ImportTask imageTask) : base(imageTask)
            {
                task = CreateTask(() =>
                {
                    int n = textures?.Count ?? 0;
                    Result = new ImportResult[n];
                    for (int i = 0; i < n; i++)
                    {
                        int? source = textures[i].source;
                        GLTFImage.ImportResult image = source.HasValue && source.Value < imageTask.Result.Length ? imageTask.Result[source.Value] : null;
                        Result[i] = new ImportResult { image = image };
                    }
                });
            }

            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                for (int i = 0; i < Result.Length; i++)
                {
                    Result[i].GetTexture();
                    onProgress?.Invoke((i + 1f) / Result.Length);
                    yield return null;
                }
                IsCompleted = true;
            }
        }
    }
}
