// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: materials (metallic-roughness and
// KHR_materials_pbrSpecularGlossiness) made into Unity materials with base colour and textures.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Siccity.GLTFUtility.Importer;
using UnityEngine;

namespace Siccity.GLTFUtility
{
    /// <summary>A glTF material.</summary>
    public class GLTFMaterial
    {
        [JsonProperty("name")] public string name;
        [JsonProperty("pbrMetallicRoughness")] public PbrMetalRoughness pbrMetallicRoughness;
        [JsonProperty("normalTexture")] public TextureInfo normalTexture;
        [JsonProperty("occlusionTexture")] public TextureInfo occlusionTexture;
        [JsonProperty("emissiveTexture")] public TextureInfo emissiveTexture;
        [JsonProperty("emissiveFactor")] public float[] emissiveFactor;
        [JsonProperty("alphaMode")] public string alphaMode = "OPAQUE";
        [JsonProperty("alphaCutoff")] public float alphaCutoff = 0.5f;
        [JsonProperty("doubleSided")] public bool doubleSided;
        [JsonProperty("extensions")] public MaterialExtensions extensions;

        public class PbrMetalRoughness
        {
            [JsonProperty("baseColorFactor")] public float[] baseColorFactor;
            [JsonProperty("baseColorTexture")] public TextureInfo baseColorTexture;
            [JsonProperty("metallicFactor")] public float metallicFactor = 1f;
            [JsonProperty("roughnessFactor")] public float roughnessFactor = 1f;
            [JsonProperty("metallicRoughnessTexture")] public TextureInfo metallicRoughnessTexture;
        }

        public class PbrSpecularGlossiness
        {
            [JsonProperty("diffuseFactor")] public float[] diffuseFactor;
            [JsonProperty("diffuseTexture")] public TextureInfo diffuseTexture;
            [JsonProperty("specularFactor")] public float[] specularFactor;
            [JsonProperty("glossinessFactor")] public float glossinessFactor = 1f;
            [JsonProperty("specularGlossinessTexture")] public TextureInfo specularGlossinessTexture;
        }

        public class MaterialExtensions
        {
            [JsonProperty("KHR_materials_pbrSpecularGlossiness")] public PbrSpecularGlossiness KHR_materials_pbrSpecularGlossiness;
        }

        /// <summary>A reference to a texture (with its UV set; scale/strength for normal/occlusion maps).</summary>
        public class TextureInfo
        {
            [JsonProperty("index", Required = Required.Always)] public int index;
            [JsonProperty("scale")] public float scale = 1f;
            [JsonProperty("strength")] public float strength = 1f;
        }

        /// <summary>Builds the Unity material (main thread).</summary>
        public Material CreateMaterial(GLTFTexture.ImportResult[] textures, ShaderSettings shaderSettings)
        {
            // GLTFUtility's own CreateMaterial is a coroutine that hands the material to a
            // callback; this stub builds and returns it in one synchronous call.
            bool blend = alphaMode == "BLEND";
            PbrSpecularGlossiness specGloss = extensions?.KHR_materials_pbrSpecularGlossiness;
            Shader shader = specGloss != null
                ? (blend ? shaderSettings.GetDefaultSpecularBlend() : shaderSettings.GetDefaultSpecular())
                : (blend ? shaderSettings.GetDefaultMetallicBlend() : shaderSettings.GetDefaultMetallic());
            Material material = new Material(shader);
            material.name = name ?? "material";
            if (specGloss != null)
            {
                material.color = ToColor(specGloss.diffuseFactor, Color.white);
                SetTexture(material, "_MainTex", specGloss.diffuseTexture, textures, false);
                material.SetColor("_SpecColor", ToColor(specGloss.specularFactor, Color.white));
                material.SetFloat("_Glossiness", specGloss.glossinessFactor);
                SetTexture(material, "_SpecGlossMap", specGloss.specularGlossinessTexture, textures, false);
            }
            else
            {
                PbrMetalRoughness pbr = pbrMetallicRoughness ?? new PbrMetalRoughness();
                material.color = ToColor(pbr.baseColorFactor, Color.white);
                SetTexture(material, "_MainTex", pbr.baseColorTexture, textures, false);
                material.SetFloat("_Metallic", pbr.metallicFactor);
                // Roughness is stored as Standard-style glossiness, 1 - roughness (roughness 0.2
                // gives 0.8), whereas GLTFUtility's own metallic shaders take the factor unchanged
                // as _Roughness.
                material.SetFloat("_Glossiness", 1f - pbr.roughnessFactor);
                SetTexture(material, "_MetallicGlossMap", pbr.metallicRoughnessTexture, textures, true);
            }
            if (SetTexture(material, "_BumpMap", normalTexture, textures, true)) material.SetFloat("_BumpScale", normalTexture.scale);
            if (SetTexture(material, "_OcclusionMap", occlusionTexture, textures, true)) material.SetFloat("_OcclusionStrength", occlusionTexture.strength);
            SetTexture(material, "_EmissionMap", emissiveTexture, textures, false);
            if (emissiveFactor != null) material.SetColor("_EmissionColor", ToColor(emissiveFactor, Color.black));
            if (alphaMode == "MASK") material.SetFloat("_Cutoff", alphaCutoff);
            // The Standard shader's rendering mode: 0 opaque, 1 cutout, 3 transparent.
            material.SetFloat("_Mode", blend ? 3f : alphaMode == "MASK" ? 1f : 0f);
            if (doubleSided) material.SetFloat("_Cull", 0f);
            return material;
        }

        /// <summary>The material of primitives that name none: opaque white.</summary>
        public static Material CreateDefaultMaterial(ShaderSettings shaderSettings)
        {
            Material material = new Material(shaderSettings.GetDefaultMetallic());
            material.name = "Default";
            material.color = Color.white;
            return material;
        }

        private static bool SetTexture(Material material, string property, TextureInfo info, GLTFTexture.ImportResult[] textures, bool linear)
        {
            if (info == null || textures == null || info.index < 0 || info.index >= textures.Length) return false;
            Texture2D texture = textures[info.index].GetTexture(linear);
            if (texture == null) return false;
            if (property == "_MainTex") material.mainTexture = texture;
            else material.SetTexture(property, texture);
            return true;
        }

        private static Color ToColor(float[] v, Color fallback)
        {
            if (v == null || v.Length < 3) return fallback;
            return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
        }

        /// <summary>Makes the materials (main thread); <c>Result</c> holds one per glTF material.</summary>
        public class ImportTask : ImportTask<Material[]>
        {
            private readonly IReadOnlyList<GLTFMaterial> _materials;
            private readonly GLTFTexture.ImportTask _textureTask;
            private readonly ImportSettings _importSettings;

            public ImportTask(IReadOnlyList<GLTFMaterial> materials, GLTFTexture.ImportTask textureTask, ImportSettings importSettings) : base(textureTask)
            {
                _materials = materials;
                _textureTask = textureTask;
                _importSettings = importSettings ?? new ImportSettings();
                task = CreateTask(() => { });
            }

            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                int n = _materials?.Count ?? 0;
                Result = new Material[n];
                for (int i = 0; i < n; i++)
                {
                    Result[i] = _materials[i].CreateMaterial(_textureTask.Result, _importSettings.shaderOverrides);
                    onProgress?.Invoke((i + 1f) / n);
                }
                IsCompleted = true;
                yield break;
            }
        }
    }
}
