using System.Collections.Generic;
using UnityEngine;
using MellaRix.Rendering;

namespace MellaRix.Tools
{
    /// <summary>
    /// The cross section camera configuration takes two cameras other than the main camera, and sets them up to render the cross section.
    /// The reason for this is that the main camera should not be used for cross sections, because e.g. depth textures are required .
    /// </summary>
    public class CrossSectionCameraConfiguration : CameraConfiguration
	{
		/// <summary>
		/// Structure to wrap both effect cameras into one entity.
		/// </summary>
		protected struct CrossSectionCameras
		{
			public Camera StencilCamera;
			public Camera ClippingCamera;

			public CrossSectionCameras(Camera stencilCamera, Camera clippingCamera)
			{
				StencilCamera = stencilCamera;
				ClippingCamera = clippingCamera;
			}
		}

		/// <summary>
		/// CrossSectionCameraConfiguration constructor.
		/// </summary>
		/// <param name="stencilPrepassShader">Shader that writes a stencil texture.</param>
		/// <param name="crossSectionShader">Clipping shader.</param>
		public CrossSectionCameraConfiguration(Shader stencilPrepassShader, Shader crossSectionShader)
		{
			_stencilPrepassShader = stencilPrepassShader;
			_crossSectionShader = crossSectionShader;
		}

		/// <summary>
		/// Initializes a new camera for this configuration.
		/// </summary>
		/// <param name="camera">The camera that uses the configuration.</param>
		public override void InitializeCamera(ICamera camera)
		{
			Camera mainCamera = camera.Camera;
			// The stencil camera has depth -2 and the clipping camera -1, so the stencil prepass
			// renders first, and the stencil camera clears to the skybox.
			Camera stencilCamera = CreateEffectCamera("StencilPrepassCamera", camera, -2, CameraClearFlags.Skybox, true);
			// Uses CameraClearFlags.Nothing so it draws over the stencil camera's output instead
			// of wiping it.
			Camera clippingCamera = CreateEffectCamera("ClippingCamera", camera, -1, CameraClearFlags.Nothing, true);

			// Add throws if the same camera is initialized twice, so every camera must be removed
			// before it is initialized again.
			_crossSectionCameras.Add(camera, new CrossSectionCameras(stencilCamera, clippingCamera));
		}

		/// <summary>
		/// Removes a new camera from this configuration.
		/// </summary>
		/// <param name="camera">The camera that uses the configuration.</param>
		public override void RemoveCamera(ICamera camera)
		{
			// The base cleanup runs even when this configuration never initialized the camera.
			base.RemoveCamera(camera);

			if (!_crossSectionCameras.ContainsKey(camera))
			{
				CCLogger.LogWarning("Camera " + camera.Camera.name + " not initialized for CrossSectionCameraConfiguration");

				return;
			}

			CrossSectionCameras crossSectionCameras = _crossSectionCameras[camera];
			Camera stencilCamera = crossSectionCameras.StencilCamera;
			Camera clippingCamera = crossSectionCameras.ClippingCamera;

			Object.Destroy(stencilCamera.gameObject);
			Object.Destroy(clippingCamera.gameObject);

			_crossSectionCameras.Remove(camera);
		}

		/// <summary>
		/// Turns on this configuration for a camera.
		/// </summary>
		/// <param name="camera">The camera that uses this configuration.</param>
		public override void SetConfigurationOnCamera(ICamera camera)
		{
			if (!_crossSectionCameras.ContainsKey(camera))
			{
				CCLogger.LogWarning("Camera " + camera.Camera.name + " not initialized for CrossSectionCameraConfiguration");

				return;
			}

			CrossSectionCameras crossSectionCameras = _crossSectionCameras[camera];
			Camera mainCamera = camera.Camera;
			Camera stencilCamera = crossSectionCameras.StencilCamera;
			Camera clippingCamera = crossSectionCameras.ClippingCamera;

			// The "VisibilityCulled" layer is joined in so culled parts are still drawn by the
			// effect cameras.
			LayerMask visibleCADLayers = LayerMaskUtility.Join(CameraManager.Instance.VisibleCADLayers, LayerMask.NameToLayer("VisibilityCulled"));
			stencilCamera.cullingMask = visibleCADLayers;
			clippingCamera.cullingMask = visibleCADLayers;

			stencilCamera.SetReplacementShader(_stencilPrepassShader, "");
			clippingCamera.SetReplacementShader(_crossSectionShader, "");

			stencilCamera.enabled = true;
			clippingCamera.enabled = true;

			// The main camera drops the CAD layers while the effect cameras draw them, so CAD
			// parts are not rendered twice.
			mainCamera.cullingMask = LayerMaskUtility.Except(CameraManager.Instance.VisibleLayers, CameraManager.CADLayers);

			// With no clear, the main camera draws on top of the effect cameras' image.
			// RemoveConfigurationFromCamera sets this back to Skybox.
			mainCamera.clearFlags = CameraClearFlags.Nothing;
		}

		/// <summary>
		/// Turns off this configuration for a camera.
		/// </summary>
		/// <param name="camera">The camera that uses this configuration.</param>
		public override void RemoveConfigurationFromCamera(ICamera camera)
		{
			if (!_crossSectionCameras.ContainsKey(camera))
			{
				CCLogger.LogWarning("Camera " + camera.Camera.name + " not initialized for CrossSectionCameraConfiguration");

				return;
			}

			CrossSectionCameras crossSectionCameras = _crossSectionCameras[camera];
			Camera mainCamera = camera.Camera;
			Camera stencilCamera = crossSectionCameras.StencilCamera;
			Camera clippingCamera = crossSectionCameras.ClippingCamera;

			stencilCamera.ResetReplacementShader();
			clippingCamera.ResetReplacementShader();

			stencilCamera.enabled = false;
			clippingCamera.enabled = false;

			// Restores the full visible layers that SetConfigurationOnCamera narrowed.
			mainCamera.cullingMask = CameraManager.Instance.VisibleLayers;

			mainCamera.clearFlags = CameraClearFlags.Skybox;
		}

		#region Private Members
		private Shader _stencilPrepassShader;
		private Shader _crossSectionShader;
		private Dictionary<ICamera, CrossSectionCameras> _crossSectionCameras = new Dictionary<ICamera, CrossSectionCameras>();
		#endregion
	}
}
