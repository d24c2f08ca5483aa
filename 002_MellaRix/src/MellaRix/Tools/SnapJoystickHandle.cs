/*
 * Keeps a grasped joystick handle on a sphere around its parent, whose radius is the distance
 * measured in Start. On each grasped movement step, the handle's direction is smoothed toward the
 * hand and the rigidbody is put back onto that sphere. The handle can optionally turn green when
 * it is near an axis. On release, the handle is placed along the joystick's current rotation and
 * GraspEnd is raised, which the joystick uses to reorient its base.
 */
using Leap.Unity.Interaction;
using UnityEngine;
using MellaRix.Interaction;

namespace MellaRix.Tools
{
	/// <summary>
	/// The handle of the SnapJoystick.
	/// </summary>
	[RequireComponent(typeof(InteractionBehaviour))]
	public class SnapJoystickHandle : MonoBehaviour
	{
		/// <summary>
		/// Damps the movement of the handle. Effectively prevents shakiness.
		/// </summary>
		private static float Damping = 15;

		public bool VisualizeSnap;

		/// <summary>
		/// Positional offset added to the handle while it is grasped.
		/// </summary>
		public Vector3 position = Vector3.zero;

		public SnapJoystick JoyStick;

		public InteractionBehaviour InteractionObject
		{
			get
			{
				return _intObj;
			}
		}

		public float Distance
		{
			get
			{
				return _distance;
			}
		}

		private InteractionBehaviour _intObj;
		private float _distance;
		
		public System.Action GraspEnd;

		private Material _handleMaterial;
		private Color _defaultColor;
        
		private Vector3 _smoothedDirection;


		private void Awake()
		{
			_intObj = GetComponent<InteractionBehaviour>();
			_handleMaterial = GetComponent<MeshRenderer>().material;
			_defaultColor = _handleMaterial.color;
		}

        private void Start()
        {
			// This is the radius the handle keeps from its parent. It is measured once, so the
			// initial spacing in the scene fixes it.
			_distance = Vector3.Distance(transform.position, transform.parent.position);

			_intObj.OnGraspBegin += OnGraspBegin;
			_intObj.OnGraspedMovement += OnGraspedMovement;
			_intObj.OnGraspEnd += OnGraspEnd;
        }

        private void OnGraspBegin()
        {
			// Seeds the smoothing from where this grasp starts, so the first Slerp does not start
			// from the previous grasp's direction.
			_smoothedDirection = (_intObj.rigidbody.position - transform.parent.position).normalized;
        }
        private void OnGraspedMovement(Vector3 presolvedPos, Quaternion presolvedRot, Vector3 solvedPos, Quaternion solvedRot, System.Collections.Generic.List<InteractionController> graspingControllers)
        {
            Vector3 rotation = (solvedPos - transform.parent.position).normalized;
            // The factor is deltaTime times Damping. For example, 0.016 * 15 = 0.24 of the way per
            // frame at 60 fps. Slerp clamps the factor, so frames longer than 1/15 s jump fully to
            // the raw direction.
            _smoothedDirection = Vector3.Slerp(_smoothedDirection, rotation, Time.deltaTime * Damping);

            //Visualizes that the handle is snapped as green
			Vector3 snappedDir = TransformUtility.NearestAxis(rotation);
			if (VisualizeSnap)
			{
                // The nearest axis comes from the raw direction, but the angle test uses the
                // smoothed one.
                if (Vector3.Angle(_smoothedDirection, snappedDir) < JoyStick.SnapAngle)
                {
                    GetComponent<MeshRenderer>().material.color = Color.green;
                }
                else
                {
                    GetComponent<MeshRenderer>().material.color = _defaultColor;
                }
            }

			// Replaces the solved position, so the hand's distance from the parent is discarded.
			// The handle stays at _distance along the smoothed direction, plus the fixed position
			// offset.
			_intObj.rigidbody.position = transform.parent.position + _smoothedDirection * _distance + position;

        }

        private void OnGraspEnd()
        {
			// Uses the joystick's rotation, which may already be snapped, instead of the smoothed
			// direction, so the handle settles on the final joystick orientation.
			_intObj.rigidbody.position = transform.parent.position + JoyStick.CurrentRotation * Vector3.forward * _distance;

			// Raised after the handle has been repositioned, so listeners see its final place.
			GraspEnd.Invoke();
        }
    }
}
