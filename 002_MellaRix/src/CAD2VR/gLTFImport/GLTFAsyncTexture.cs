using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Siccity.GLTFUtility;
using Siccity.GLTFUtility.Importer;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// A glTF texture for the deferred import: the image it shows. The import keeps the encoded
    /// image bytes (the scene stores them as file data), so nothing is decoded here.
    /// </summary>
    public class GLTFAsyncTexture
    {
        [JsonProperty("sampler")] public int? sampler;
        [JsonProperty("source")] public int? source;
        [JsonProperty("name")] public string name;

        /// <summary>Pairs every texture with its image (off the main thread).</summary>
        public class ImportTask : ImportTask<GLTFTexture.ImportResult[]>
        {
            public ImportTask(List<GLTFAsyncTexture> textures, GLTFImage.ImportTask imageTask) : base(imageTask)
            {
                task = new System.Threading.Tasks.Task(() =>
                {
                    var count = textures?.Count ?? 0;
                    Result = new GLTFTexture.ImportResult[count];
                    for (var i = 0; i < count; i++)
                    {
                        var source = textures[i].source;
                        var images = imageTask.Result;
                        var image = source.HasValue && images != null && source.Value >= 0 && source.Value < images.Length ? images[source.Value] : null;
                        Result[i] = new GLTFTexture.ImportResult { image = image };
                    }
                });
            }

            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                onProgress?.Invoke(1f);
                IsCompleted = true;
                yield break;
            }
        }
    }
}
