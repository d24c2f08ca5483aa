using UnityEngine;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.SelectionTool;
using MellaRix.Visibility;
using Photon.Pun;
using MellaRix.Rendering;

namespace MellaRix.Tools
{
	/// <summary>
	/// Tool for creating cross sections, offline and shared online. 
	/// Consists of a UI which allows the manipulation of an invisible plane.
	/// This plane is then passed to our custom camera shader that takes care of the actual clipping. 
	/// </summary>
	public class CrossSectionTool : CCTool
	{
		/// <summary>
		/// The distance the backfaces are extruded by when clipping. 
		/// </summary>
		[Range (0, 0.01f)]
		public float BackfaceExtrusion = 0.00009f;

		/// <summary>
		/// The shader that writes the stencil buffer.
		/// </summary>
		public Shader StencilPrepass;

		/// <summary>
		/// The clipping shader.
		/// </summary>
		public Shader CrossSectionShader;

		/// <summary>
		/// Transform of our invisible clip plane, which is used for clipping.
		/// </summary>
		public Transform SectionPlane { get; set; }
		/// <summary>
		/// Local offset of our plane. Does not actually move the plane, only adjust clipping position.
		/// </summary>
		public Vector3 PlaneOffset = Vector3.zero;

		private PhotonView _photonView;
		[SerializeField]
		private SnapJoystick _snapJoystick;
		private CrossSectionCameraConfiguration _cameraConfig;
		private GameObject CrossSectionUI;

		protected void Awake()
		{
			_photonView = GetComponent<PhotonView>();

			if (CameraManager.Instance.Active == null)
			{
				Debug.LogError("CrossSectionTool: No Main Camera detected. Disabling CrossSectionTool.");
				// Disabling here stops Update from running, but Activate and Deactivate can still
				// be called and they use _cameraConfig and SectionPlane, which are never set on
				// this path.
				enabled = false;

				return;
			}

			_cameraConfig = new CrossSectionCameraConfiguration(StencilPrepass, CrossSectionShader);
			CameraManager.Instance.RegisterConfiguration(_cameraConfig);

			// slice plane
			SectionPlane = Instantiate(Resources.Load<GameObject>("Prefabs/SectionPlane")).transform;

			CrossSectionUI = new GameObject("CrossSectionUI");
			CrossSectionUI.transform.SetParent(transform);
			CrossSectionUI.SetActive(false);

			// removing (Clone) from names to avoid issues when synchronising transform changes 
			
			SectionPlane.name = SectionPlane.name.Replace("(Clone)", "");
			
			// Both objects keep their world pose and move together with CrossSectionUI when it is
			// shown or hidden.
			_snapJoystick.transform.SetParent(CrossSectionUI.transform, true);
			SectionPlane.transform.SetParent(CrossSectionUI.transform, true);
			
			// plane follows the joystick
			SectionPlane.GetComponent<JoystickRotation>().Target = _snapJoystick;
		}

		private void OnApplicationPause(bool pause)
		{
			// Also deactivates a tool that is in use but not active, so the shader keywords and
			// cameras are reset.
			if (IsActive || IsInUse)
			{
				// quit active tool properly when returning from pause
				Deactivate();
			}
		}
		protected void Update()
		{
			if (IsActive)
			{
				UpdateShaderProperties();
			}
		}

		public override void Activate()
		{
			// make sure graspingtool is disabled
			GraspableManager.Instance.Deactivate();
			// Occlusion culling is off while sectioning, and Deactivate turns it back on.
			OcclusionCullingManager.Instance.SetActive(false);

			Shader.EnableKeyword("CLIP_PLANE");
			Shader.EnableKeyword("RETRACT_BACKFACES");
			Shader.DisableKeyword("CLIP_BOX");
			Shader.DisableKeyword("CLIP_CORNER");

			// A value of 255 passes all 8 stencil bits to the section shaders.
			Shader.SetGlobalInt("_StencilMask", 255);

			// The properties are pushed once here so the first rendered frame already clips in the
			// right place, before Update runs.
			UpdateShaderProperties();

			if (_cameraConfig != null)
			{
				CameraManager.Instance.ActivateConfiguration<CrossSectionCameraConfiguration>();
			}

			// set position of cutting plane
			if (!IsActive)
			{
				// Example: the joystick ends up 0.4 m along the camera's forward and 0.1 m below
				// it.
				_snapJoystick.transform.position = CameraManager.Instance.Active.transform.position + CameraManager.Instance.Active.transform.forward * 0.4f - new Vector3(0, 0.1f, 0);
            }
			CrossSectionUI.SetActive(true);
            base.Activate();
		}
		public override void Deactivate()
		{
			// After this, IsActive is presumably false, so Update stops refreshing the shader
			// properties. RETRACT_BACKFACES stays enabled.
			base.Deactivate();
			Shader.DisableKeyword("CLIP_PLANE");
			if (_cameraConfig != null)
			{
				CameraManager.Instance.DeactivateConfiguration<CrossSectionCameraConfiguration>();
			}
			if (CrossSectionUI != null)
			{
				CrossSectionUI.SetActive(false);
			}

			if (SectionPlane != null)
			{
				// Resets the plane to the world origin, but JoystickRotation moves it back to the
				// joystick on its next Update while it has a target.
				SectionPlane.SetPositionAndRotation(Vector3.zero, Quaternion.identity);
			}
			SelectionToolManager.Instance.UpdateSelection();
			OcclusionCullingManager.Instance.SetActive(true);
		}
		/// <summary>
		/// Updates the shader properties based on offset and plane position.
		/// </summary>
		private void UpdateShaderProperties()
		{
			// PlaneOffset is turned into world space by the plane's rotation, so it shifts the
			// clipping point without moving the plane transform.
			Shader.SetGlobalVector("_SectionPoint",(Vector4) (SectionPlane.position + SectionPlane.rotation * PlaneOffset));
			// The plane's local up axis, found by rotating -90° about x, serves as the clip
			// normal. JoystickRotation adds +90° about x, so this turns out to be the joystick's
			// forward.
			Shader.SetGlobalVector("_SectionPlane", (Vector4)(SectionPlane.rotation * Quaternion.Euler(-90, 0, 0) * Vector3.forward));
			// A second in-plane axis, passed alongside the normal.
			Shader.SetGlobalVector("_SectionPlane2", (Vector4)(SectionPlane.rotation * Quaternion.Euler(-90, 0, 0) * Vector3.right));
		}

		/// <summary>
		/// Returns wether a point lies within the bounds of our current clipping plane.
		/// </summary>
		/// <param name="point"> point that is tested. </param>
		/// <returns> wether the point is on the side we clip. </returns>
		public bool SectionsPoint(Vector3 point)
		{
			if (!IsActive)
			{
				return false;
			}
			// Uses the same normal as _SectionPlane, but measured from SectionPlane.position
			// without PlaneOffset. A point exactly on the plane counts as sectioned.
			return Vector3.Dot(SectionPlane.rotation * Quaternion.Euler(-90, 0, 0) * Vector3.forward, point - SectionPlane.position) >= 0;
		}
	}

}
