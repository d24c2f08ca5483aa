using UnityEngine;

namespace MellaRix.Tools
{
	/// <summary>
	/// This Script causes the cross section planes to follow the joystick rotation animations.
	/// </summary>
	public class JoystickRotation : MonoBehaviour
	{
		public bool AlignPosition = true;
		public bool AlignRotation = true;

		[SerializeField]
		private SnapJoystick _target;
		public SnapJoystick Target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}
		private void Update()
		{
			if(Target == null)
			{
				return;
			}

			if (AlignRotation)
			{
				// The extra +90° about x is undone by the -90° in CrossSectionTool, so the plane
				// normal follows the joystick's forward.
				transform.rotation = Target.CurrentRotation * Quaternion.Euler(90, 0, 0);
			}
			if( AlignPosition)
			{
				transform.position = Target.CurrentPosition;
			}
		}
	}

}
