/*
 * Turns glTF materials into plain colour and texture records that the scene model stores.
 * ToImportResult takes the diffuse colour from the specular-glossiness extension when it is
 * present, and otherwise the metallic-roughness base colour. It scales that colour to 0-255 and
 * looks up the base colour image through the texture results. ImportTask does this for every
 * material in its task body and reads textureTask.Result there, so the texture stage must finish
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.FBXImport;
using Siccity.GLTFUtility;
using Siccity.GLTFUtility.Importer;
using UnityEngine;

namespace CAD2VR.gLTFImport
{
    /// <summary>
    /// A glTF material for the deferred import. It is read into what the scene model stores: the
    /// base colour (RGBA 0-255, alpha only for BLEND/MASK) and the base colour image as file data.
    /// </summary>
    public class GLTFAsyncMaterial : GLTFMaterial
    {
        /// <summary>A material as the scene model uses it.</summary>
        public class ImportResult
        {
            public string Name;
            public int[] Color = { 255, 255, 255, 255 };
            public byte[] TextureData;
            /// <summary>
            /// Stays None unless an image with bytes is found.
            /// </summary>
            public int TextureType = InternalTextureType.None;
            public int TextureWidth;
            public int TextureHeight;

            /// <summary>
            /// False for both a null and an empty byte array.
            /// </summary>
            public bool HasTexture => TextureData != null && TextureData.Length > 0;
        }

        /// <summary>The material's colour and base colour texture.</summary>
        public ImportResult ToImportResult(GLTFTexture.ImportResult[] textures)
        {
            var result = new ImportResult { Name = name };
            var specGloss = extensions?.KHR_materials_pbrSpecularGlossiness;
            // The extension wins: a material carrying both models takes its colour and texture
            // from diffuseFactor and diffuseTexture.
            var factor = specGloss != null ? specGloss.diffuseFactor : pbrMetallicRoughness?.baseColorFactor;
            var textureInfo = specGloss != null ? specGloss.diffuseTexture : pbrMetallicRoughness?.baseColorTexture;
            if (factor != null && factor.Length >= 3)
            {
                // Only "OPAQUE" forces alpha to 1. Any other mode, a null one included, keeps
                // factor[3]. A three-value factor also gives alpha 1.
                var alpha = factor.Length > 3 && alphaMode != "OPAQUE" ? factor[3] : 1f;
                result.Color = new[] { ToByte(factor[0]), ToByte(factor[1]), ToByte(factor[2]), ToByte(alpha) };
            }

            // A missing texture reference, a null texture list or an index outside it leaves the
            // material untextured instead of throwing.
            var image = textureInfo != null && textures != null && textureInfo.index >= 0 && textureInfo.index < textures.Length ? textures[textureInfo.index]?.image : null;
            if (image?.bytes != null)
            {
                result.TextureData = image.bytes;
                // The type and pixel size come from ImageLoader, which reads the encoded bytes and
                // the image path; the bytes are stored as they are.
                result.TextureType = ImageLoader.DetectType(image.bytes, image.path ?? "");
                ImageLoader.ReadSize(image.bytes, result.TextureType, out result.TextureWidth, out result.TextureHeight);
            }
            return result;
        }

        private static int ToByte(float value)
        {
            // Rounds, then clamps: 0.25 gives 63.75, which becomes 64, and 1.2 gives 306, which
            // becomes 255.
            return Mathf.Clamp(Mathf.RoundToInt(value * 255f), 0, 255);
        }

        /// <summary>Reads all materials (off the main thread).</summary>
        public class ImportTask : ImportTask<ImportResult[]>
        {
            public ImportTask(List<GLTFAsyncMaterial> materials, GLTFAsyncTexture.ImportTask textureTask, Siccity.GLTFUtility.ImportSettings importSettings) : base(textureTask)
            {
                task = new System.Threading.Tasks.Task(() =>
                {
                    var count = materials?.Count ?? 0;
                    // A null material list yields an empty array, not null.
                    Result = new ImportResult[count];
                    for (var i = 0; i < count; i++)
                        Result[i] = materials[i].ToImportResult(textureTask.Result);
                });
            }

            /// <summary>
            /// All the work happens in the task body, so the main-thread step only reports full
            /// progress and marks completion.
            /// </summary>
            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                onProgress?.Invoke(1f);
                IsCompleted = true;
                yield break;
            }
        }
    }
}
