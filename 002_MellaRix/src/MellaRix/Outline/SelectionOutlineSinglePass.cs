/*
 * A camera configuration that renders the outline layer with a second camera using a replacement
 * shader. InitializeCamera gives each ICamera a grid outline camera. While the configuration is
 * set, that camera draws only the outline layer and the real camera draws all other visible layers
 * without clearing. Removing the configuration resets the real camera's mask to the visible layers
 * and its clear mode to the skybox.
 */
using System.Collections.Generic;
using MellaRix.Rendering;
using UnityEngine;

namespace MellaRix.Outline
{
    public class SelectionOutlineSinglePass : CameraConfiguration
    {
        public override bool IsExclusive { get => true; }

        private Dictionary<ICamera, Camera> _outlineCameras = new Dictionary<ICamera, Camera>();

        private Shader _gridOutlineShader;
        
        public SelectionOutlineSinglePass()
        {
            _gridOutlineShader = (Shader)Resources.Load("Shaders/GridOutline", typeof(Shader));
        }
        
        public override void InitializeCamera(ICamera camera)
        {
            // The camera must not be initialised yet, because Dictionary.Add below throws on a
            // duplicate key.
            Camera outlineCam = CreateEffectCamera("GridOutlineCamera", camera, -1, CameraClearFlags.Skybox, true);

            // An empty replacement tag makes every object this camera renders use the grid outline
            // shader.
            outlineCam.SetReplacementShader(_gridOutlineShader, "");

            _outlineCameras.Add(camera, outlineCam);
        }

        public override void RemoveCamera(ICamera camera)
        {
            base.RemoveCamera(camera);
            
            if (!_outlineCameras.ContainsKey(camera))
            {
                return;
            }

            GameObject.Destroy(_outlineCameras[camera].gameObject);
            _outlineCameras.Remove(camera);
        }

        public override void SetConfigurationOnCamera(ICamera camera)
        {
            if (!_outlineCameras.ContainsKey(camera))
            {
                CCLogger.LogWarning("Camera not initialized: " + camera.Camera);
                return;
            }

            Camera stdCam = camera.Camera;
            Camera outlineCam = _outlineCameras[camera];

            outlineCam.enabled = true;
            // 1 << layer turns the layer index into a single-bit mask; for example, layer 9 gives
            // 512.
            outlineCam.cullingMask = 1 << OutlineEffectsManager.Instance.OutlineLayer(EffectType.VisualEffect);
            
            stdCam.cullingMask = (int)LayerMaskUtility.Except(MellaRix.Rendering.CameraManager.Instance.VisibleLayers, OutlineEffectsManager.Instance.OutlineLayer(EffectType.VisualEffect));
            // The real camera stops clearing its target; RemoveConfigurationFromCamera sets the
            // skybox clear again.
            stdCam.clearFlags = CameraClearFlags.Nothing;
        }

        public override void RemoveConfigurationFromCamera(ICamera camera)
        {
            if (!_outlineCameras.ContainsKey(camera))
            {
                return;
            }

            Camera stdCam = camera.Camera;
            // Only the outline camera is disabled. It stays in the map for reuse until
            // RemoveCamera destroys it.
            _outlineCameras[camera].enabled = false;

            //StdCam has no configuration right now

            stdCam.cullingMask = (int)MellaRix.Rendering.CameraManager.Instance.VisibleLayers;
            stdCam.clearFlags = CameraClearFlags.Skybox;
        }
    }
}
