using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.XR;

namespace MellaRix.Outline
{
    [RequireComponent(typeof(Camera))]
    public class OutlineVisualEffect : MonoBehaviour
    {
        private Camera _targetCamera;

        //Classes vom verwendetenden Script befüllen diese Fileds
        public Camera OutlineCamera { get; set; }
        public Shader OutlineBaseShader { get; set; }
        public Material OutlineBlitMaterial { get; set; }

        void Start()
        {
            _targetCamera = GetComponent<Camera>();
        }

        /// <summary>
        /// Renders the outlined layer into a temporary texture and passes it to the blit material
        /// as _Depth, which draws the outline over the camera image.
        /// </summary>
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // In multi-pass stereo, each eye renders separately with its own camera settings, so
            // the outline camera copies the target camera before every pass.
            if (XRSettings.stereoRenderingMode == XRSettings.StereoRenderingMode.MultiPass)
            {
                //In VR benötigen wir für den OutlineCamera die Settings des Ziel-Kamera, da die ursprünglichen Settings des OutlineCamera ausreichen
                //da der Outline Camera bei jeden rendering Step und somit für bei jedem auge andere settings benötigt. 
                CopyCameraSettings();
            }

            //RenderTexture billiger machen: 2D-Textur ohne Tiefenpuffer
            RenderTextureDescriptor descriptor = source.descriptor;
            // The temporary texture is forced to plain 2D with no depth buffer, even when the
            // source is a stereo array texture.
            descriptor.dimension = TextureDimension.Tex2D;
            descriptor.depthBufferBits = 0;
            var rt = RenderTexture.GetTemporary(descriptor);

            //Outline Camera an Targetkamera anpassen
            OutlineCamera.transform.position = _targetCamera.transform.position;
            OutlineCamera.transform.rotation = _targetCamera.transform.rotation;
            OutlineCamera.targetTexture = rt;
            
            //Outlined objekte in der Outlined Layer rendern
            OutlineCamera.RenderWithShader(OutlineBaseShader, "SurfaceType");

            Shader.SetGlobalTexture("_Depth", rt);
            Graphics.Blit(source, destination, OutlineBlitMaterial);
            // The temporary texture is released every frame after the blit, so the outline
            // camera's target texture is only valid during this call.
            RenderTexture.ReleaseTemporary(rt);
        }
        
        public void CopyCameraSettings()
        {
            // CopyFrom overwrites the culling mask too, so it is saved first and restored
            // afterwards so that the outline camera still sees only outlined layers.
            int value = OutlineCamera.cullingMask;
            OutlineCamera.CopyFrom(_targetCamera);

            OutlineCamera.clearFlags = CameraClearFlags.SolidColor;
            // The transparent black clear leaves only the outlined objects in the texture.
            OutlineCamera.backgroundColor = new Color32(0,0,0,0);
            OutlineCamera.cullingMask = value;
        }
    }
}
