using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Tools
{
	/// <summary>
	/// Represents the base of the SnapJoystick.
	/// </summary>
	public class SnapJoystickBase : MonoBehaviour
	{
		/// <summary>
		/// Position of the base.
		/// </summary>
		public Vector3 Position
		{
			get
			{
				// This is the sphere's position, not this transform's position.
				return _sphere.position;
			}
		}

		/// <summary>
		/// The rotation of the base relative to its parent.
		/// </summary>
		public Quaternion Rotation
		{
			get
			{
				// inverse our parents rotation to get the local rotation of the sphere
				return Quaternion.Inverse(_sphere.transform.parent.rotation) * _sphere.rotation;
			}
		}

		/// <summary>
		/// The sphere representing the actual base.
		/// </summary>
		public Transform Sphere
		{
			get
			{
				return _sphere;
			}
		}

		/// <summary>
		/// The grasping implementation for bases.
		/// </summary>
		public InteractionBehaviour InteractionBehaviour
		{
			get
			{
				return _intObj;
			}
		}

		[SerializeField]
		private Transform _sphere;

		[SerializeField]
		private InteractionBehaviour _intObj;
	}

}
