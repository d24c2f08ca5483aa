using System.Collections.Generic;
using System.IO;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// A material of the FBX scene as the mesh builder uses it: colour (RGBA 0-255), the textures
    /// connected to it by type, and the loaded diffuse and normal map images.
    /// </summary>
    public class FBXMaterial
    {
        public string Name { get; set; } = "";

        public long MaterialID { get; set; }

        /// <summary>RGBA, 0-255; white when the file gives none.</summary>
        public int[] Color { get; set; } = { 255, 255, 255, 255 };

        public Dictionary<TextureType, TextureProperties> TexturePr { get; } = new Dictionary<TextureType, TextureProperties>();

        /// <summary>The main (diffuse) texture, or null.</summary>
        public ImageLoader.Texture Texture { get; set; }

        public ImageLoader.Texture TextureNormal { get; set; }

        /// <summary>
        /// Loads a texture named in the file. The name is tried as given, relative to the FBX
        /// file's folder, and as a bare file name in that folder. Null without UVs (a texture
        /// could not be mapped) or when no file is found or readable.
        /// </summary>
        public ImageLoader.Texture TryLoadTexture(string relativeFilename, bool hasUV, string fbxPath)
        {
            if (!hasUV || string.IsNullOrWhiteSpace(relativeFilename))
                return null;

            var folder = Path.GetDirectoryName(Path.GetFullPath(fbxPath)) ?? "";
            var name = relativeFilename.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            var candidates = new[]
            {
                name,
                Path.Combine(folder, name),
                Path.Combine(folder, Path.GetFileName(name))
            };
            foreach (var candidate in candidates)
            {
                if (File.Exists(candidate))
                    return ImageLoader.Load(candidate);
            }
            return null;
        }

        public override string ToString()
        {
            return $"FBXMaterial {MaterialID};{Name};({string.Join("/", Color)});{TexturePr.Count} textures";
        }
    }
}
