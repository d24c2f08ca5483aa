using System.Collections.Generic;
using MellaRix.Rendering;
using UnityEngine;
using UnityEngine.Rendering;

namespace MellaRix.Rendering
{
    public class VolumeRenderingSystem : Singleton<VolumeRenderingSystem>
    {
        [SerializeField]
        private Shader _greyscaleShader;

        /// <summary>
        /// Kept in ascending Order by SortedInsert; the command buffer draws them in this order.
        /// </summary>
        List<MeshVolumeRenderer> _volumeRenderers = new List<MeshVolumeRenderer>();

        Camera _mainCamera;

        private CommandBuffer _volumeRenderBuffer;

        CommandBufferEvent OnUpdateCommandBuffer = new CommandBufferEvent();

        private bool _commandBufferDirty;

        VolumeRenderingCameraConfiguration _cameraConfig;

        void Awake()
        {
            base.Awake();
            // Camera.main is read once in Awake and not refreshed later.
            _mainCamera = Camera.main;
            _cameraConfig = new VolumeRenderingCameraConfiguration(_greyscaleShader, OnUpdateCommandBuffer);
            // Registration in Awake has to come before OnEnable so ActivateConfiguration finds the
            // type.
            CameraManager.Instance.RegisterConfiguration(_cameraConfig);
        }

        /// <summary>
        /// Registers a volume renderer to the volume rendering system.
        /// </summary>
        public void RegisterVolumeRenderer(MeshVolumeRenderer renderer)
        {
            SortedInsert(renderer);
            _commandBufferDirty = true;
        }

        /// <summary>
        /// Unregisters a volume renderer from the volume rendering system.
        /// </summary>
        public void UnregisterVolumeRenderer(MeshVolumeRenderer renderer)
        {
            _volumeRenderers.Remove(renderer);
            _commandBufferDirty = true;
        }

        /// <summary>
        /// updates the command buffer
        /// </summary>
        void LateUpdate()
        {
            if (_commandBufferDirty)
            {
                // The previous buffer is released before a new one is built; the configuration
                // still holds the old reference until the event delivers the new one.
                if (_volumeRenderBuffer != null)
                {
                    _volumeRenderBuffer.Release();
                }

                // Rebuilt at most once per frame in LateUpdate, however many renderers registered
                // or unregistered in that frame.
                _volumeRenderBuffer = new CommandBuffer();

                string debugCommandBufferName = "";
                for (int i = 0; i < _volumeRenderers.Count; i++)
                {

                    _volumeRenderBuffer.DrawRenderer(_volumeRenderers[i].MeshRenderer, _volumeRenderers[i].Material);
                    // The buffer name lists index, object name and order for each draw, for
                    // example "0.: Skull (Order: -1), 1.: Vessel (Order: 0), ".
                    debugCommandBufferName += i + ".: " + _volumeRenderers[i].name + " (Order: " + _volumeRenderers[i].Order + "), ";
                }
                _volumeRenderBuffer.name = debugCommandBufferName;

                UpdateCommandBuffer(_volumeRenderBuffer);
                _commandBufferDirty = false;
            }
        }

        /// <summary>
        /// Updates the command buffer.
        /// </summary>
        void UpdateCommandBuffer(CommandBuffer volumeRenderBuffer)
        {
            if (volumeRenderBuffer != null)
            {
                OnUpdateCommandBuffer.Invoke(volumeRenderBuffer);
            }
        }

        void SortedInsert(MeshVolumeRenderer renderer)
        {
            int order = renderer.Order;
            for (int i = 0; i < _volumeRenderers.Count; i++)
            {
                // Using <= puts a renderer before existing ones of the same order, so among equal
                // orders the one registered last is drawn first.
                if (order <= _volumeRenderers[i].Order)
                {
                    // Insert at index i, i.e. before the current element
                    _volumeRenderers.Insert(i, renderer);
                    return;
                }
            }
            // If loop did not end early, insert at end
            _volumeRenderers.Add(renderer);
        }

        /// <summary>
        /// Enable the volume rendering camera configuration if it is set.
        /// </summary>
        void OnEnable()
        {
            if (_cameraConfig != null)
            {
                CameraManager.Instance.ActivateConfiguration<VolumeRenderingCameraConfiguration>();
            }
        }

        /// <summary>
        /// Deactivates the volume rendering camera configuration if it is set.
        /// </summary>
        void OnDisable()
        {
            // Exists() is checked so shutdown does not create or touch a CameraManager that is
            // already gone.
            if (_cameraConfig != null && CameraManager.Exists())
            {
                CameraManager.Instance.DeactivateConfiguration<VolumeRenderingCameraConfiguration>();
            }
        }
    }

    public class CommandBufferEvent : UnityEngine.Events.UnityEvent<CommandBuffer>
    { }
}
