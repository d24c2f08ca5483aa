/*
 * Camera configuration that splits rendering per registered camera. A companion effect camera
 * draws only the visible CAD layers with a replacement shader, while the original camera draws
 * every other visible layer without clearing. Each ICamera gets at most one companion, created in
 * InitializeCamera and switched on by SetConfigurationOnCamera. RemoveConfigurationFromCamera
 * disables the companion and restores the original's masks and clear flags, and RemoveCamera
 * destroys the companion.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MellaRix.Rendering;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class ReachAreaCameraConfiguration : CameraConfiguration
    {
        private Dictionary<ICamera, Camera> _reachAreaCameras = new Dictionary<ICamera, Camera>();
        private Shader _reachZoneReplacementShader;

        public ReachAreaCameraConfiguration(Shader ReplacementShader)
        {
            _reachZoneReplacementShader = ReplacementShader;
        }

        public override void InitializeCamera(ICamera camera)
        {
            // A camera that already has a companion is ignored, so repeated initialization creates
            // no duplicates.
            if (_reachAreaCameras.ContainsKey(camera))
                return;

            Camera reachAreaCam = CreateEffectCamera("ReachAreaCamera", camera, -2, CameraClearFlags.Skybox, true);
            _reachAreaCameras.Add(camera, reachAreaCam);
        }

        public override void RemoveCamera(ICamera camera)
        {
            base.RemoveCamera(camera);

            // Base cleanup runs even for cameras this configuration never initialized; only
            // cameras with a companion go further.
            if (!_reachAreaCameras.ContainsKey(camera))
                return;

            Object.Destroy(_reachAreaCameras[camera]);
            _reachAreaCameras.Remove(camera);
        }

        public override void SetConfigurationOnCamera(ICamera camera)
        {
            if (!_reachAreaCameras.ContainsKey(camera))
                return;

            Camera original = camera.Camera;
            Camera reachZoneCam = _reachAreaCameras[camera];

            // Update camera masking (reach zone camera gets all objects with CAD layers)
            reachZoneCam.cullingMask = (int)CameraManager.Instance.VisibleCADLayers;
            // An empty replacement tag makes the companion draw every object it sees with the
            // reach-zone shader.
            reachZoneCam.SetReplacementShader(_reachZoneReplacementShader, "");
            reachZoneCam.enabled = true;

            //camera shouldn't get any CAD objects, but everything besides those
            original.cullingMask = (int)CameraManager.Instance.VisibleLayers.Except(
                CameraManager.Instance.VisibleCADLayers);

            // With clearing off, the original camera does not wipe what was already rendered
            // before it in the frame.
            original.clearFlags = CameraClearFlags.Nothing;
        }

        public override void RemoveConfigurationFromCamera(ICamera camera)
        {
            if (!_reachAreaCameras.ContainsKey(camera))
                return;

            Camera original = camera.Camera;
            Camera reachZoneCam = _reachAreaCameras[camera];

            // Reset camera masking (render all objects normally), disable
            reachZoneCam.ResetReplacementShader();
            reachZoneCam.enabled = false;

            // Restores the full visible layer set, CAD layers included, and Skybox clearing, so
            // the original camera renders the whole scene alone again.
            original.cullingMask = (int)CameraManager.Instance.VisibleLayers;

            original.clearFlags = CameraClearFlags.Skybox;
        }
    }
}
