// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers. This file: the import settings and the shaders chosen for glTF materials.
using UnityEngine;

namespace Siccity.GLTFUtility
{
    /// <summary>Options of one import.</summary>
    public class ImportSettings
    {
        public ShaderSettings shaderOverrides = new ShaderSettings();
    }

    /// <summary>The shaders of imported materials: metallic-roughness or specular-glossiness, opaque or
    /// blended. A field left null falls back to a built-in shader found by name.</summary>
    public class ShaderSettings
    {
        public Shader metallic;
        public Shader metallicBlend;
        public Shader specular;
        public Shader specularBlend;

        public Shader GetDefaultMetallic() => metallic ?? Shader.Find("Standard");
        public Shader GetDefaultMetallicBlend() => metallicBlend ?? Shader.Find("Standard");
        public Shader GetDefaultSpecular() => specular ?? Shader.Find("Standard (Specular setup)");
        public Shader GetDefaultSpecularBlend() => specularBlend ?? Shader.Find("Standard (Specular setup)");

        /// <summary>Fills the unset fields, so that worker threads never have to look shaders up.</summary>
        public void CacheDefaultShaders()
        {
            metallic = GetDefaultMetallic();
            metallicBlend = GetDefaultMetallicBlend();
            specular = GetDefaultSpecular();
            specularBlend = GetDefaultSpecularBlend();
        }
    }
}
