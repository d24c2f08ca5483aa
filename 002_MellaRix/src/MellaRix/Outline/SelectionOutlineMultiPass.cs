/*
 * A camera configuration that adds an extra outline pass to each registered camera. For every
 * ICamera it creates a separate outline camera and attaches an OutlineVisualEffect to the real
 * camera, passing in the depth shader and the blit material loaded from Resources in the
 * constructor. The effect stays disabled until SetConfigurationOnCamera sets the outline camera's
 * culling mask and enables it. RemoveConfigurationFromCamera disables it again, and RemoveCamera
 * destroys both parts.
 */
using System.Collections.Generic;
using UnityEngine;
using MellaRix.Rendering;

namespace MellaRix.Outline
{
    //This is the same alogrithm as in the paper of microsoft for outlining but with shaders from a public outline shader tutorial
    //The Paper: https://www.microsoft.com/en-us/research/wp-content/uploads/2016/11/OutlinesToGo_CHI_2015_06.pdf
    public class SelectionOutlineMultiPass : CameraConfiguration
    {
        public override bool IsExclusive { get => false; }

        /// <summary>
        /// Pairs the extra camera with the effect component on the real camera, so both can be
        /// enabled or destroyed together.
        /// </summary>
        protected struct OutlineCamera
        {
            public Camera Camera;
            public OutlineVisualEffect Effect;

            public OutlineCamera(Camera camera, OutlineVisualEffect effect)
            {
                Camera = camera;
                Effect = effect;
            }
        }

        private Shader _outlineBaseShader;
        private Material _outlineBlitMaterial;
        private Material _intersectionEffectMaterial;

        /// <summary>
        /// Keyed by the wrapped camera. An entry exists for each camera passed through
        /// InitializeCamera and not yet removed.
        /// </summary>
        private Dictionary<ICamera, OutlineCamera> _outlineCameras = new Dictionary<ICamera, OutlineCamera>();

        public SelectionOutlineMultiPass()
        {
            _outlineBaseShader = (Shader)Resources.Load("Shaders/OutlineBase-Depth", typeof(Shader));
            _outlineBlitMaterial = (Material)Resources.Load("Materials/OutlineBlit", typeof(Material));
        }

        public override void InitializeCamera(ICamera camera)
        {
            // A repeated initialisation is ignored, so a camera never gets two outline cameras or
            // effects.
            if (_outlineCameras.ContainsKey(camera))
            {
                return;
            }

            Camera standard = camera.Camera;
            Camera outlineCam = CreateEffectCamera("OutlineCamera", camera, 0, CameraClearFlags.SolidColor);
            // The outline camera clears to fully transparent black, the same value
            // CopyCameraSettings sets again in multi-pass stereo.
            outlineCam.backgroundColor = new Color32(0, 0, 0, 0);

            var outlineEffect = camera.Camera.gameObject.AddComponent<OutlineVisualEffect>();   
            outlineEffect.OutlineCamera = outlineCam;
            outlineEffect.OutlineBaseShader = _outlineBaseShader;
            outlineEffect.OutlineBlitMaterial = _outlineBlitMaterial;
            // Starts disabled, so nothing extra is rendered until SetConfigurationOnCamera runs.
            outlineEffect.enabled = false;

            _outlineCameras.Add(camera, new OutlineCamera(outlineCam, outlineEffect));
        }

        public override void RemoveCamera(ICamera camera)
        {
            base.RemoveCamera(camera);

            if (!_outlineCameras.ContainsKey(camera))
            {
                return;
            }

            // The outline camera's whole GameObject is destroyed, but on the real camera only the
            // effect component is removed.
            GameObject.Destroy(_outlineCameras[camera].Camera.gameObject);
            GameObject.Destroy(_outlineCameras[camera].Effect);
            _outlineCameras.Remove(camera);
        }

        public override void SetConfigurationOnCamera(ICamera camera)
        {
            if (!_outlineCameras.ContainsKey(camera))
            {
                CCLogger.LogWarning("Camera not initialized: " + camera.Camera);
                return;
            }

            // The mask is the visible CAD layers minus the CAD, Isolate and VisibilityCulled
            // layers. OutlineVisualEffect keeps this mask when it copies the real camera's
            // settings in multi-pass stereo.
            _outlineCameras[camera].Camera.cullingMask = (int)LayerMaskUtility.Except(Rendering.CameraManager.Instance.VisibleCADLayers, LayerMask.NameToLayer("CAD"), LayerMask.NameToLayer("Isolate"), LayerMask.NameToLayer("VisibilityCulled"));
            _outlineCameras[camera].Effect.enabled = true;

        }

        public override void RemoveConfigurationFromCamera(ICamera camera)
        {
            if (!_outlineCameras.ContainsKey(camera))
            {
                return;
            }

            _outlineCameras[camera].Effect.enabled = false;
        }
    }
}
