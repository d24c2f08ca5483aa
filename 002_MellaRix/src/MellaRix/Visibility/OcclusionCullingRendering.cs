/*
 * Builds the off-screen camera and render target for the ID pass: the camera draws objects with a
 * replacement shader into a point-filtered float texture, and the class also exposes a loaded
 * HistogramMaterial.
 */
using UnityEngine;

namespace MellaRix.Visibility
{
    public class OcclusionCullingRendering
    {
        private Shader _replacementShader;
        private Vector2Int _resolution;
        
        public Material HistogramMaterial { get; set; }

        public OcclusionCullingRendering(Vector2Int resolution)
        {
            _resolution = resolution;

            _replacementShader = (Shader)Resources.Load("Shaders/OcclusionCullingShader", typeof(Shader));
            HistogramMaterial = (Material)Resources.Load("Materials/OcclusionCullingMaterial", typeof(Material));
        }


        public Camera SetVisibilityCamera(Camera visibilityCamera, RenderTexture rt)
        {
            visibilityCamera.targetTexture = rt;
            visibilityCamera.fieldOfView = 90;
            visibilityCamera.clearFlags = CameraClearFlags.SolidColor;
            visibilityCamera.backgroundColor = Color.black; // Important! ID 0 is reserved
            // Disabled so it renders only when Render is called on it explicitly.
            visibilityCamera.enabled = false;
            // The culled layer is added to the mask so objects already moved there are still drawn
            // into the ID image and can be found visible again.
            visibilityCamera.cullingMask = 1 << LayerMask.NameToLayer("VisibilityCulled") | Singleton<OcclusionCullingManager>.Instance.CullingMask;
            visibilityCamera.SetReplacementShader(_replacementShader, "SurfaceType");
            visibilityCamera.nearClipPlane = 0.01f;
            return visibilityCamera;
        }

        public RenderTexture InitializeVisibilityTexture()
        {
            // create target texture
            RenderTexture rt = new RenderTexture(_resolution.x, _resolution.y, 16, RenderTextureFormat.ARGBFloat
                , RenderTextureReadWrite.Linear);
            // Point filtering, no anti-aliasing and no mips keep each pixel an exact ID colour;
            // blending would mix neighbouring IDs.
            rt.filterMode = FilterMode.Point;
            rt.antiAliasing = 1;
            rt.wrapMode = TextureWrapMode.Clamp;
            rt.autoGenerateMips = false;
            rt.useMipMap = false;
            rt.Create();
            return rt;
        }
    }
}
