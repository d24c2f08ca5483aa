/*
 * Renders screenshots off-screen into a fixed 1920x1080 render texture and saves them as PNG
 * files. CaptureScreenshot first applies the pose and projection from ScreenshotSettings. It then
 * has every active CameraManager configuration set itself up on this camera and collects their
 * effect cameras, which it renders in ascending depth before this camera. Finally it reads the
 * pixels back, writes the file, and removes the configurations again. The camera stays disabled,
 * so it renders only when Render is called here.
 */
using System.Collections.Generic;
using System.IO;
using MellaRix.Rendering;
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.Tools.Screenshot
{
	using static Constants.RenderQueues;
	
	public class ScreenshotCamera : MainCamera<ScreenshotCamera>, ICamera
	{
		private LinkedList<Camera> _sortedCameras = new LinkedList<Camera>();
		private RenderTexture _screenshotTargetTexture;

		private void Start()
		{
			InitializeCameraSettings();
			_screenshotTargetTexture = CreateRenderTexture("Screenshot_RT");
			Camera.targetTexture = _screenshotTargetTexture;
		}

		private RenderTexture CreateRenderTexture(string name)
		{
			// This 1920x1080 size must match the Texture2D and the ReadPixels rectangle in
			// CaptureScreenshot.
			var screenshotTargetTexture = new RenderTexture(1920, 1080, 32) { name = name };
			screenshotTargetTexture.filterMode = FilterMode.Trilinear;
			screenshotTargetTexture.wrapMode = TextureWrapMode.Clamp;
			screenshotTargetTexture.antiAliasing = 4;
			screenshotTargetTexture.Create();
			return screenshotTargetTexture;
		}

		private void InitializeCameraSettings()
		{
			// Disabled so Unity never renders it on its own. StereoTargetEye None renders a single
			// mono view even in VR.
			Camera.enabled = false;
			Camera.stereoTargetEye = StereoTargetEyeMask.None;
			Camera.depth = 0;
			Camera.nearClipPlane = 0.01f;
			Camera.clearFlags = CameraClearFlags.Skybox;
		}

		public void ApplySettings(ScreenshotSettings settings)
		{
			Debug.Log(settings);
			Camera.transform.position = settings.Position;
			Camera.transform.rotation = settings.Rotation;

			Camera.orthographic = settings.Orthographic;
			// The size is applied even for perspective captures, and the four-argument settings
			// constructor leaves it at 0.
			Camera.orthographicSize = settings.OrthographicSize;
		}

		public void CaptureScreenshot(ScreenshotSettings settings)
		{
			ApplySettings(settings);
			CopyCameraConfigurations();

			var screenshotTexture = new Texture2D(1920, 1080, TextureFormat.RGB24, false);

			RenderAllCameras();

			// ReadPixels reads from RenderTexture.active, so the target is bound just before the
			// read and unbound right after.
			RenderTexture.active = _screenshotTargetTexture;
			screenshotTexture.ReadPixels(new Rect(0, 0, 1920, 1080), 0, 0, false);
			RenderTexture.active = null;

			var bytes = screenshotTexture.EncodeToPNG();
			try
			{
				// A failed write is logged rather than rethrown, so the texture is still destroyed
				// and the configurations are still cleaned up.
				File.WriteAllBytes(settings.Path, bytes);
			}
			catch (System.Exception ex)
			{
				Debug.LogError("ScreenshotCamera: Encountered an error while writing screenshot to disk.\n"
					+ $"{ex}");
			}
			Object.DestroyImmediate(screenshotTexture);

			CleanupCameraConfigurations();
		}

		private void CopyCameraConfigurations()
		{
			var activeCameraConfigurations = CameraManager.Instance.ActiveCameraConfigurations;
			_sortedCameras.Clear();

			for (int i = 0; i < activeCameraConfigurations.Count; i++)
			{
				activeCameraConfigurations[i].InitializeCamera(this);
				activeCameraConfigurations[i].SetConfigurationOnCamera(this);

				var effectCameras = activeCameraConfigurations[i].GetEffectCameras(this);
				for (int j = 0; j < effectCameras.Count; j++)
				{
					// Effect cameras take the pose just applied from the settings. They are
					// disabled so that only RenderAllCameras renders them.
					effectCameras[j].transform.position = base.Camera.transform.position;
					effectCameras[j].transform.rotation = base.Camera.transform.rotation;

					effectCameras[j].enabled = false;
				}
				SortedAdd(effectCameras);
			}

			// The mask starts from the active camera's mask. The three UI layers are passed to
			// Except and VisibilityCulled to Join.
			Camera.cullingMask = LayerMaskUtility.Except(CameraManager.Instance.Active.cullingMask, LayerMask.NameToLayer("UI"), LayerMask.NameToLayer("UIInteractionLayer"), LayerMask.NameToLayer("UINoInteractionLayer")).Join(LayerMask.NameToLayer("VisibilityCulled")).value;
		}

		private void CleanupCameraConfigurations()
		{
			var activeCameraConfigurations = CameraManager.Instance.ActiveCameraConfigurations;
			for (int i = 0; i < activeCameraConfigurations.Count; i++)
			{
				activeCameraConfigurations[i].RemoveConfigurationFromCamera(this);
				activeCameraConfigurations[i].RemoveCamera(this);
			}
		}

		private void RenderAllCameras()
		{
			foreach (var sortedCamera in _sortedCameras)
			{
				Debug.Log("Rendering Camera: " + sortedCamera + " at " + sortedCamera.transform.position, sortedCamera);
				sortedCamera.Render();
			}
			// This camera renders after every effect camera.
			Camera.Render();
		}

		/// <summary>
		/// Insertion by depth: each camera goes before the first node whose depth is at least its
		/// own, and duplicates are skipped. For example, with depths [1, 3], adding 3 gives [1, new
		/// 3, 3], and adding 5 appends it.
		/// </summary>
		private void SortedAdd(List<Camera> cameras)
		{
			foreach (var camera in cameras)
			{
				if (_sortedCameras.Contains(camera))
					continue;

				LinkedListNode<Camera> current;
				for (current = _sortedCameras.First; current != null; current = current.Next)
				{
					if (current.Value.depth < camera.depth)
						continue;

					_sortedCameras.AddBefore(current, camera);
					break;
				}
				if (current == null)
					_sortedCameras.AddLast(camera);
			}
		}

		public override Camera CreateEffectCamera(string name)
		{
			// The created camera carries a FollowBehaviour and is named after this GameObject.
			return new GameObject(name + " (Created for " + base.gameObject.name + ")", typeof(Camera), typeof(FollowBehaviour)).GetComponent<Camera>();
		}
	}
}
