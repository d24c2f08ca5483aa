using UnityEngine;

namespace MellaRix.Gizmos
{
    /// <summary>
    /// The mean brightness of the colours of a part's materials, which sets how strongly its
    /// preview pulses (a dark part gets a stronger pulse).
    /// </summary>
    public class AverageIntensity
    {
        private float _sum;
        private int _count;

        /// <summary>Adds a colour; its intensity is the mean of its red, green and blue.</summary>
        public void Add(Color color)
        {
            _sum += (color.r + color.g + color.b) / 3f;
            _count++;
        }

        /// <summary>The mean intensity (0 to 1) of the colours added; 0 when none was added.</summary>
        public float GetAverageIntensityResult()
        {
            return _count == 0 ? 0f : Mathf.Clamp01(_sum / _count);
        }
    }

    /// <summary>
    /// Switches a material of the Standard shader between its rendering modes, setting the blend
    /// factors, depth writing, keywords and render queue that each mode needs.
    /// </summary>
    public static class StandardShaderUtility
    {
        public enum RenderingMode
        {
            Opaque,
            Cutout,
            Fade,
            Transparent
        }

        // Values of UnityEngine.Rendering.BlendMode and of the render queues.
        private const int BLEND_ZERO = 0;
        private const int BLEND_ONE = 1;
        private const int BLEND_SRC_ALPHA = 5;
        private const int BLEND_ONE_MINUS_SRC_ALPHA = 10;
        private const int QUEUE_ALPHA_TEST = 2450;
        private const int QUEUE_TRANSPARENT = 3000;

        public static void ChangeRenderingMode(Material material, RenderingMode mode)
        {
            if (material == null) return;

            bool blended = mode == RenderingMode.Fade || mode == RenderingMode.Transparent;
            material.SetFloat("_Mode", (float)mode);
            material.SetInt("_SrcBlend", mode == RenderingMode.Fade ? BLEND_SRC_ALPHA : BLEND_ONE);
            material.SetInt("_DstBlend", blended ? BLEND_ONE_MINUS_SRC_ALPHA : BLEND_ZERO);
            material.SetInt("_ZWrite", blended ? 0 : 1);
            SetKeyword(material, "_ALPHATEST_ON", mode == RenderingMode.Cutout);
            SetKeyword(material, "_ALPHABLEND_ON", mode == RenderingMode.Fade);
            SetKeyword(material, "_ALPHAPREMULTIPLY_ON", mode == RenderingMode.Transparent);
            material.renderQueue = mode == RenderingMode.Opaque ? -1
                : mode == RenderingMode.Cutout ? QUEUE_ALPHA_TEST : QUEUE_TRANSPARENT;
        }

        private static void SetKeyword(Material material, string keyword, bool on)
        {
            if (on) material.EnableKeyword(keyword);
            else material.DisableKeyword(keyword);
        }
    }
}
