/*
 * Draws volume rendering through a companion greyscale camera created for each main camera. When
 * applied, the companion renders the visible CAD layers with a replacement shader and runs the
 * volume command buffer. Meanwhile the main camera renders the other visible layers and no longer
 * clears. New command buffers arrive through the event passed to the constructor and are pushed to
 * every companion. InitializeCamera must run for a camera first, otherwise the apply and remove
 * calls do nothing for it.
 */
using System.Collections.Generic;
using MellaRix.Rendering;
using UnityEngine;
using UnityEngine.Rendering;

namespace MellaRix.Rendering
{
    public class VolumeRenderingCameraConfiguration : CameraConfiguration
    {

        Shader _greyscaleReplacementShader;
        CommandBuffer _volumeRenderBuffer;
        private CommandBufferEvent _commandBufferUpdate;

        public CommandBuffer VolumeRenderBuffer
        {
            get => _volumeRenderBuffer;
            set
            {
                // Assigning a buffer installs it on every companion at once. A null value leaves
                // the cameras as they are, because SetCommandBufferOnCamera skips it.
                _volumeRenderBuffer = value;
                SetCommandBufferOnAllCameras();
            }
        }

        // Dictionary to store the the local temporary cameras in
        private Dictionary<ICamera, Camera> _greyScaleCameras = new Dictionary<ICamera, Camera>();

        public VolumeRenderingCameraConfiguration(Shader ReplacementShader, CommandBufferEvent onUpdateCommandBuffer)
        {
            _greyscaleReplacementShader = ReplacementShader;

            // Volume Rendering
            _commandBufferUpdate = onUpdateCommandBuffer;
            // The listener stays attached for the object's lifetime, and UpdateCommandBuffer
            // ignores null buffers.
            onUpdateCommandBuffer.AddListener(UpdateCommandBuffer);
        }

        public override void InitializeCamera(ICamera camera)
        {
            // Repeated initialization for the same camera is ignored, so only one companion exists
            // per camera.
            if (_greyScaleCameras.ContainsKey(camera))
            {
                return;
            }

            Camera mainCamera = camera.Camera;

            // Create temporary camera for greyscale depth buffer data
            Camera greyscaleCamera = CreateEffectCamera("GreyscaleCamera", camera, -1, CameraClearFlags.Skybox, true);

            _greyScaleCameras.Add(camera, greyscaleCamera);
        }

        public override void RemoveCamera(ICamera camera)
        {
            // The companion is only destroyed here. RemoveConfigurationFromCamera just disables it
            // so it can be reused.
            base.RemoveCamera(camera);

            if (!_greyScaleCameras.ContainsKey(camera))
            {
                return;
            }

            // Delete cameras on config switch
            GameObject.Destroy(_greyScaleCameras[camera].gameObject);
            _greyScaleCameras.Remove(camera);
        }

        public override void SetConfigurationOnCamera(ICamera camera)
        {
            if (!_greyScaleCameras.ContainsKey(camera))
            {
                return;
            }

            Camera mainCamera = camera.Camera;
            Camera greyscaleCamera = _greyScaleCameras[camera];

            // Set dynamic data
            greyscaleCamera.cullingMask = (int)CameraManager.Instance.VisibleCADLayers;

            // Each object is drawn with the replacement shader's subshader whose RenderType tag
            // matches its own. Objects with no match are not drawn by this camera.
            greyscaleCamera.SetReplacementShader(_greyscaleReplacementShader, "RenderType");

            // The main camera then drops the CAD layers it just handed to the companion and keeps
            // what is already in its target instead of clearing it.
            greyscaleCamera.enabled = true;

            // Set culling mask of original camera
            mainCamera.cullingMask = (int)LayerMaskUtility.Except(CameraManager.Instance.VisibleLayers, CameraManager.Instance.VisibleCADLayers);
            // Set main camera to not clear
            mainCamera.clearFlags = CameraClearFlags.Nothing;

            // add commandbuffer
            SetCommandBufferOnCamera(greyscaleCamera);
        }

        /// <summary>
        /// Undoes SetConfigurationOnCamera: the companion is disabled and loses its commands. The
        /// main camera gets back the full VisibleLayers mask and skybox clearing.
        /// </summary>
        public override void RemoveConfigurationFromCamera(ICamera camera)
        {
            if (!_greyScaleCameras.ContainsKey(camera))
            {
                return;
            }
            Camera mainCamera = camera.Camera;

            Camera greyscaleCamera = _greyScaleCameras[camera];

            // Reset camera component values to default
            greyscaleCamera.ResetReplacementShader();
            greyscaleCamera.enabled = false;
            greyscaleCamera.RemoveAllCommandBuffers();
            // Reset main cameras culling mask /render properly again
            mainCamera.cullingMask = (int)(CameraManager.Instance.VisibleLayers);
            mainCamera.clearFlags = CameraClearFlags.Skybox; // use default skybox
        }

        /// <summary>
        /// Updates the command buffer.
        /// </summary>
        void UpdateCommandBuffer(CommandBuffer volumeRenderBuffer)
        {
            // A null buffer is ignored, so the previous one stays installed.
            if (volumeRenderBuffer != null)
            {
                VolumeRenderBuffer = volumeRenderBuffer;
            }
        }

        /// <summary>
        /// Sets the command buffer on all cameras.
        /// </summary>
        private void SetCommandBufferOnAllCameras()
        {
            foreach (KeyValuePair<ICamera, Camera> kvp in _greyScaleCameras)
            {
                SetCommandBufferOnCamera(kvp.Value);
            }
        }

        /// <summary>
        /// Sets the command buffer on the specified camera.
        /// </summary>
        private void SetCommandBufferOnCamera(Camera greyscaleCamera)
        {
            // Old buffers are removed first so repeated calls don't stack copies of the volume
            // draws.
            if (VolumeRenderBuffer != null && greyscaleCamera != null)
            {
                greyscaleCamera.RemoveAllCommandBuffers();
                // BeforeForwardAlpha runs the volume draws after opaque geometry and before
                // transparent objects.
                greyscaleCamera.AddCommandBuffer(CameraEvent.BeforeForwardAlpha, VolumeRenderBuffer);
            }
        }
    }
}
