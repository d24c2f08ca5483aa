/*
 * Builds Unity materials for CAD geometry from eight template materials given to the constructor:
 * solid or weak, each as opaque, transparent, fade and cutout. Color requests are cached by a
 * string key built from the channels, so equal colors share one Material. Texture requests decode
 * each InternalTexture once into a cached Texture2D, but always return a new Material, so scale
 * and offset stay per call. SelectMaterialTemplate picks the template from the flags and from
 * _colorTransparentFade, which each Select method sets before or after picking, so results can
 * depend on the previous call.
 */
using CAD2VR.DataModel.Data.Rendered;
using MellaRix.Configuration;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.UnityExport.Utils
{
    /**
     *  Class to select and define materials
     */
    public class MaterialSelector
    {
        /// <summary>
        /// Templates that the Select methods copy from; this class never changes them.
        /// </summary>
        private Material _solidOpaque;
        private Material _solidTransparent;
        private Material _weakOpaque;
        private Material _weakTransparent;

        private Material _solidFade;
        private Material _weakFade;

        private Material _solidCutout;
        private Material _weakCutout;

        /// <summary>
        /// Color materials keyed by the string built in SelectColorMaterial. Entries are only
        /// added, so there is one Material per distinct color and solidity.
        /// </summary>
        private Dictionary<string, Material> _materialMap = new Dictionary<string, Material>();

        /// <summary>
        /// Decoded textures keyed by InternalTexture, so file data or pixel arrays are decoded
        /// once; the transparency or cutout flags found while decoding are not stored.
        /// </summary>
        private Dictionary<InternalTexture, Texture2D> _textureMap = new Dictionary<InternalTexture, Texture2D>();

        /// <summary>
        /// Alpha of the last color processed. For a weak transparent request,
        /// SelectMaterialTemplate returns the weak fade template for any non-zero value and the
        /// weak transparent template only for 0.
        /// </summary>
        float _colorTransparentFade = 1f;

        public MaterialSelector(Material solidOpaque, Material weakOpaque, Material solidTransparent,
            Material weakTransparent, Material solidFade, Material weakFade, Material solidCutout, Material weakCutout)
        {
            _solidOpaque = solidOpaque;
            _weakOpaque = weakOpaque;
            _solidTransparent = solidTransparent;
            _weakTransparent = weakTransparent;

            _solidFade = solidFade;
            _weakFade = weakFade;

            _solidCutout = solidCutout;
            _weakCutout = weakCutout;
        }

        /**
     * Constructs a material from texture with an opaque or transparent color
     * duplicates called material to have individual scaling and offset
     */
        public Material SelectTextureMaterial(InternalTexture texture, bool isSolid)
        {
            Texture2D tex;

            var isTransparent = false;
            var isFade = false;
            var isCutout = false;
            // The configured rendering type sets at most one flag; None or any other value leaves
            // all three false.
            switch (ConfigManager.Instance.General.Visualization.TextureRenderingType)
            {
                case TextureRenderingType.Transparent:
                    isTransparent = true;
                    break;
                case TextureRenderingType.Fade:
                    isFade = true;
                    break;
                case TextureRenderingType.Cutout:
                    isCutout = true;
                    break;
                case TextureRenderingType.None:
                    isTransparent = false;
                    isFade = false;
                    isCutout = false;
                    break;
            }
           
            _colorTransparentFade = 1f;

            if (!_textureMap.ContainsKey(texture))
            {
                // A blank texture sized from the InternalTexture; it is the result when there is
                // neither file data nor a color array.
                tex = new Texture2D(texture.PixelWidth, texture.PixelHeight);

                try
                {
                    // File data takes priority over the color array. BMP and DDS use their loaders
                    // and replace tex; other types are decoded by LoadImage into the blank
                    // texture, which resizes it to the image.
                    if (texture.FileData != null && texture.FileData.Length > 0)
                        switch (texture.FileType)
                        {
                            case InternalTextureType.BMP:
                                B83.Image.BMP.BMPLoader bmpLoader = new B83.Image.BMP.BMPLoader();
                                tex = bmpLoader.LoadBMP(texture.FileData).ToTexture2D();
                                break;
                            case InternalTextureType.DDS:
                                tex = Dummiesman.DDSLoader.Load(texture.FileData);
                                // DDS forces cutout whatever the configured type, because
                                // SelectMaterialTemplate checks cutout first.
                                isCutout = true;
                                break;
                            default:
                                tex.LoadImage(texture.FileData);
                                break;
                        }
                    else if (texture.Colors != null && texture.Colors.Length > 0)
                    {
                        var unityColors = new Color[texture.Colors.Length];
                        for (var i = 0; i < texture.Colors.Length; i++)
                        {
                            unityColors[i] = UnityConverter.ConvertColor(texture.Colors[i].RGBA, out var pixelTransparent);
                            // One transparent pixel marks the whole material transparent.
                            // SetPixels needs PixelWidth × PixelHeight colors, otherwise it throws
                            // into the catch below.
                            isTransparent |= pixelTransparent;
                        }
                        tex.SetPixels(unityColors);
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged; tex keeps what it held when the exception occurred,
                    // usually the blank texture, so the part still gets a material.
                    Debug.LogException(e);
                    // Fallback as last resort to default Texture.
                }


                tex.Apply();
                _textureMap.Add(texture, tex);
            }
            else
            {
                // A cached texture skips decoding; DDS still forces cutout on a cache hit.
                tex = _textureMap[texture];
                if (texture.FileType == InternalTextureType.DDS && texture.FileData != null && texture.FileData.Length > 0)
                    isCutout = true;
            }

            // Reset to 1 just before picking, so a weak transparent texture material gets the weak
            // fade template.
            _colorTransparentFade = 1f;


            // dublicate of material with individual scale and offset
            return new Material(SelectMaterialTemplate(isSolid, isTransparent, isFade, isCutout))
            {
                mainTexture = tex,
                mainTextureScale = UnityConverter.ToVector2(texture.Scale),
                mainTextureOffset = UnityConverter.ToVector2(texture.Offset),
                name = "CADMaterial Texture"
            };
        }

        /**
     * Selects a material for the given color.
     * Materials are chached and are only created if not containes.
     */
        public Material SelectColorMaterial(Color color, bool isSolid)
        {
            // Example: Color(1, 0.5, 0, 1) becomes {255, 127, 0, 255}, because ColorToInt
            // truncates 127.5 instead of rounding it.
            return SelectColorMaterial(ColorToInt(color), isSolid);
        }

        private int[] ColorToInt(Color color)
        {
            return new int[]
            {
            (int) (color.r * 255.0f), (int) (color.g * 255.0f), (int) (color.b * 255.0f), (int) (color.a * 255.0f)
            };
        }

        /**
     * Selects a material for the given color-code.
     * Materials are chached and are only created if not containes.
     */
        public Material SelectColorMaterial(int[] color, bool isSolid)
        {
            // Each channel is written as three digits, and for non-solid requests "notsolid"
            // follows every channel: solid {255,0,0,255} gives 255000000255, non-solid gives
            // 255notsolid000notsolid000notsolid255notsolid, so the two get separate cache entries.
            var strColor = "";
            _colorTransparentFade = 1f;

            for (var i = 0; i < color.Length; i++)
            {
                strColor += color[i].ToString("D3");
                if (!isSolid) strColor += "notsolid";
            }

            Material mat;
            if (!_materialMap.ContainsKey(strColor))
            {
                bool isTransparent;
                var c = UnityConverter.ConvertColor(color, out isTransparent);
                // Set before picking, so a weak transparent color with alpha 0 gets the weak
                // transparent template and any other alpha the weak fade one.
                _colorTransparentFade = c.a;
                mat = new Material(SelectMaterialTemplate(isSolid, isTransparent))
                {
                    color = c
                };
                _materialMap.Add(strColor, mat);
            }
            else
            {
                // A cache hit leaves _colorTransparentFade at 1, and the Material returned is
                // shared, so changing its properties affects every user of that color.
                mat = _materialMap[strColor];
            }


            return mat;
        }

        /// <summary>
        /// Cutout is checked before fade, and fade before transparent. Example: isSolid false,
        /// isTransparent true and _colorTransparentFade 0.5 return _weakFade.
        /// </summary>
        public Material SelectMaterialTemplate(bool isSolid, bool isTransparent, bool isFade = false,
            bool isCutout = false)
        {
            if (isSolid)
            {
                if (isCutout) return _solidCutout;
                if (isFade) return _solidFade;
                return isTransparent ? _solidTransparent : _solidOpaque;
            }

            if (isCutout) return _weakCutout;
            if (isFade) return _weakFade;
            if (isTransparent)
            {
                if (_colorTransparentFade != 0f) return _weakFade;
                return _weakTransparent;
            }

            return _weakOpaque;
        }

        /// <summary>
        /// Uses the same decoding and caching as SelectTextureMaterial, then adds a tint color to
        /// the new Material.
        /// </summary>
        public Material SelectTextureColorMaterial(InternalTexture texture, int[] color, bool isSolid)
        {
            Texture2D tex;


            var isTransparent = false;
            var isFade = false;
            var isCutout = false;
            var renderingType = ConfigManager.Instance.General.Visualization.TextureRenderingType;
            switch (renderingType)
            {
                case TextureRenderingType.Transparent:
                    isTransparent = true;
                    break;
                case TextureRenderingType.Fade:
                    isFade = true;
                    break;
                case TextureRenderingType.Cutout:
                    isCutout = true;
                    break;
                case TextureRenderingType.None:
                    isTransparent = false;
                    isFade = false;
                    isCutout = false;
                    break;
            }

            // The tint's transparency flag is dropped, so the tint alone never makes the template
            // transparent.
            var tintColor = UnityConverter.ConvertColor(color, out _);

            if (!_textureMap.ContainsKey(texture))
            {
                tex = new Texture2D(texture.PixelWidth, texture.PixelHeight);
                try
                {
                    if (texture.FileData != null && texture.FileData.Length > 0)
                        switch (texture.FileType)
                        {
                            case InternalTextureType.BMP:
                                var bmpLoader = new B83.Image.BMP.BMPLoader();
                                tex = bmpLoader.LoadBMP(texture.FileData).ToTexture2D();
                                break;
                            case InternalTextureType.DDS:
                                tex = Dummiesman.DDSLoader.Load(texture.FileData);
                                isCutout = true;
                                break;
                            default:
                                tex.LoadImage(texture.FileData);
                                break;
                        }
                    else if (texture.Colors != null && texture.Colors.Length > 0)
                    {
                        var unityColors = new Color[texture.Colors.Length];
                        for (var i = 0; i < texture.Colors.Length; i++)
                        {
                            unityColors[i] = UnityConverter.ConvertColor(texture.Colors[i].RGBA, out var pixelTransparent);
                            isTransparent |= pixelTransparent;
                        }
                        tex.SetPixels(unityColors);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    // Fallback as last resort to default Texture.
                }

                tex.Apply();
                _textureMap.Add(texture, tex);
            }
            else
            {
                tex = _textureMap[texture];
                if (texture.FileType == InternalTextureType.DDS && texture.FileData != null && texture.FileData.Length > 0)
                    isCutout = true;
            }

            // The template is picked before _colorTransparentFade takes the tint's alpha, so a
            // weak transparent choice here uses the value left by the previous Select call.
            var template = SelectMaterialTemplate(isSolid, isTransparent, isFade, isCutout);
            _colorTransparentFade = tintColor.a;
            return new Material(template)
            {
                color = tintColor, // tint color
                mainTexture = tex,
                mainTextureScale = UnityConverter.ToVector2(texture.Scale),
                mainTextureOffset = UnityConverter.ToVector2(texture.Offset),
                name = "CADMaterial Texture Color"
            };
        }
    }
}
