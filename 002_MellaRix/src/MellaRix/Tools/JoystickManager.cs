using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Interaction;
using Leap.Unity.Interaction;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Tools
{
	/// <summary>
	/// Event fired when the SnapJoystick is released.
	/// </summary>
	public class GraspEndJoysticBaseEvent : UnityEvent<Vector3> 
	{

	}
	/// <summary>
	/// Consists of a base and a handle, the base being oriented towards the handle and snapping to the nearest axis.
	/// </summary>
	public class SnapJoystick : MonoBehaviour
	{
		/// <summary>
		/// The base of the SnapJoystick.
		/// </summary>
		[Tooltip("The base of the SnapJoystick.")]
		public SnapJoystickBase SnapJoystickBase;
		/// <summary>
		/// The SnapJoystickHandle, which the SnapJoystick is oriented towards.
		/// </summary>
		[Tooltip("The SnapJoystickHandle, which the SnapJoystick is oriented towards.")]
		public SnapJoystickHandle SnapJoystickHandle;
		/// <summary>
		/// Gizmo to activate when the joystick locks rotating around the x axis.
		/// </summary>
		[Tooltip("Gizmo to activate when the joystick locks rotating around the x axis.")]
		public GameObject CircleGizmo;
		/// <summary>
		/// The angle at which the joystick starts snapping to the nearest world space axis (90°)
		/// </summary>
		[Tooltip("The angle at which the joystick starts snapping to the nearest world space axis (90°)")]
		[SerializeField]
		protected float _snapAngle = 12.5f;

        [SerializeField]
        [Tooltip("The distance to the snapped bounds after which the snap is bein released.")]
        protected float _unsnapDistance = 0.2f;

        /// <summary>
        /// Event fired when the SnapJoystickBase is released.
        /// </summary>
		public GraspEndJoysticBaseEvent GraspEndJoysticBaseEvent = new GraspEndJoysticBaseEvent();

        /// <summary>
        /// Holds the value that remote clients read in CurrentRotation. Only the owner writes
        /// _currentRotation.
        /// </summary>
        private Quaternion _currentNetworkRotation;
		private Quaternion _currentRotation;
		private PhotonView _photonView;
		private InteractionBehaviour _intObj;
		private MellaRix.UI.SnappableUI _snappable;
		private CAD2VR.UnityExport.ObjectScripts.ComponentScript _snappedComponent;
        private Quaternion _snappedRotation = Quaternion.identity;

        private Vector3 up;
        /// <summary>
        /// The angle at which the joystick starts snapping to the nearest world space axis (90°)
        /// </summary>
        public float SnapAngle
		{
			get
			{
				return _snapAngle;
			}
		}
		public Vector3 CurrentPosition { get; protected set; }
		/// <summary>
		/// Returns the current rotation, for the owner of the object it is the local rotation, otherwise the synchronised network rotation.
		/// </summary>
		public Quaternion CurrentRotation
		{
			get
			{
                // Remote clients show the synced rotation, and the owner shows its local one.
                if (PhotonView.IsMine)
                {
                    return _currentRotation;
                }
                else
                {
                    return _currentNetworkRotation;
                }

            }
            set
            {
                _currentRotation = value;
            }
        }
        public Quaternion CurrentNetworkRotation
        {
            set
            {
                _currentNetworkRotation = value;
            }
        }

        /// <summary>
        /// The network identifier for the transform synchronisation.
        /// </summary>
        public PhotonView PhotonView
		{
			get
			{
				// Resolved lazily in case it is read before Awake has run.
				if (_photonView == null)
				{
					// get parent view, as position, rotation and photonview are siblings
					_photonView = GetComponentInParent<PhotonView>();
				}
				
				return _photonView;
			}
		}

		
		private void Awake()
		{
			// get parent view, as position, rotation and photonview are siblings
			_photonView = GetComponentInParent<PhotonView>();
		}

        private void Start()
        {
			_intObj = SnapJoystickBase.GetComponent<InteractionBehaviour>();
			_intObj.OnGraspEnd += EndGraspBase;

			_snappable = SnapJoystickBase.GetComponent <MellaRix.UI.SnappableUI>();
			_snappable.OnSnapped.AddListener(HandleObjectSnap);

			SnapJoystickHandle.GraspEnd += OnJoystickHandleGraspEnd;
        }

        private void EndGraspBase()
        {
            GraspEndJoysticBaseEvent.Invoke(transform.position);
        }

		/// <summary>
		/// Moves the joystick base and updates the rotation.
		/// </summary>
		/// Important to overwrite the movement before updating the rotation.
        private void Update()
		{
			CurrentPosition = transform.position;

			// Only the owner moves and snaps the joystick. Other clients only refresh
			// CurrentPosition.
			if (PhotonView.IsMine)
			{
				// Unsnapping is checked first, so the rotation step below sees the current snap
				// state.
				ReconsiderSnap();
				// This must run before HandleMovement and HandleRotation, which read
				// Sphere.position after it has been corrected.
				UpdateMovementInHierarchy();
				HandleMovement();
				HandleRotation();
			}
		}

		private void HandleMovement()
		{
			if (_intObj.isGrasped)
			{
				_currentRotation = SnapJoystickBase.Sphere.rotation;

				// Keeps the handle at its fixed distance along the base's forward while the base
				// is grasped.
				SnapJoystickHandle.transform.position = SnapJoystickBase.Sphere.position + SnapJoystickBase.Sphere.forward * SnapJoystickHandle.Distance;
			}
		}

		private void HandleRotation()
		{
			// only rotate the joystick if it is active
			if (SnapJoystickHandle.InteractionObject.isGrasped)
			{
				// direction handle --> base
				Quaternion rotation = Quaternion.LookRotation((SnapJoystickHandle.transform.position - SnapJoystickBase.Sphere.position).normalized, up);

                // Snaps to the nearest multiple of 90°, which is the nearest axis direction.
                Quaternion snapRotation = TransformUtility.GetSnapRotation(rotation, 90);
                Vector3 snapForward = snapRotation * Vector3.forward;

                // snap rotation to the nearest performable snapping angle
                if (_snappable.IsSnapped && Vector3.Angle((SnapJoystickHandle.transform.position - SnapJoystickBase.Sphere.position).normalized, _snappable.SnappingNormal) < _snapAngle)
				{
                    rotation = Quaternion.LookRotation(_snappable.SnappingNormal);
                }
                else if (Vector3.Angle((SnapJoystickHandle.transform.position - SnapJoystickBase.Sphere.position).normalized, snapForward) < _snapAngle)
                {
                    rotation = snapRotation;
                }

				Vector3 forward = rotation * Vector3.forward;

                // calculate every degree that is changed in the deltarotation
                Quaternion deltaRotation = Quaternion.Inverse(transform.rotation) * rotation;

                //calculate x axis one locked when at 0. circumvent flipping at 90
                float deltaXAngle = Mathf.Abs(Mathf.DeltaAngle(deltaRotation.eulerAngles.x,0));
				Vector3 localForward = transform.InverseTransformDirection(forward);
                //snap rotation around x to 0
                if (!_snappable.IsSnapped && deltaXAngle < 15)
                {
                    localForward.y = 0;
                    ActivateGizmo();
   
                    up = Vector3.up;
                }
                else
				{
                    DeactivateGizmo();
                    //use base for up for non zero turning
                    up = transform.up;
                }
                // If localForward points straight up, flattening y leaves a zero vector, and
                // normalizing it gives zero.
                forward = transform.TransformDirection(localForward.normalized);

                // rotate joystick base towards handle
                SnapJoystickBase.Sphere.LookAt(SnapJoystickBase.Sphere.position + forward * SnapJoystickHandle.Distance, up);

                _currentRotation = SnapJoystickBase.Sphere.rotation;

			}
		}

		private void ReconsiderSnap()
		{
			if (_snappable.IsSnapped)
			{
				if (_snappedComponent != null)
				{
					// Squared distances are compared to avoid a square root. Example: with the
					// default 0.2 m, unsnapping happens beyond 0.04 squared meters.
					if (Vector3.SqrMagnitude(_snappedComponent.Bounds.ClosestPoint(CurrentPosition) - CurrentPosition) > _unsnapDistance * _unsnapDistance)
					{
						_snappable.enabled = true;
						_snappable.IsSnapped = false;
					}
				}
				else
				{
					// A snap with no component is released at once.
					_snappable.enabled = true;
					_snappable.IsSnapped = false;
				}
			}
		}

		private void UpdateMovementInHierarchy()
		{
			// changes during movement of the hierarchy are ignored
			// i.e. it acts as if the parent isn't changing position

			// reset the joystick base's local rotation
			SnapJoystickBase.transform.localRotation = Quaternion.identity;
			// store original states
			Vector3 spherePosition = SnapJoystickBase.Sphere.transform.position;
			Vector3 joystickPosition = SnapJoystickBase.transform.position;
			// set ourselves to the joystick base transform
			transform.position = SnapJoystickBase.Position;
			// reset the joystick base position, as it should not move
			SnapJoystickBase.transform.position = joystickPosition;
			// reset the sphere position. This is not necessary, as the base changing this wouldn't change the sphere,
			// but it is safer for the combination with other scripts.
			SnapJoystickBase.Sphere.transform.position = spherePosition;
		}

		/// <summary>
		/// Activates gizmo for rotating around the x axis.
		/// </summary>
		private void ActivateGizmo()
		{
			if (SnapJoystickHandle.InteractionObject.isGrasped && !CircleGizmo.activeInHierarchy)
			{
				CircleGizmo.SetActive(true);
			}

		}
		/// <summary>
		/// Deactivates gizmo for rotating around the x axis.
		/// </summary>
		private void DeactivateGizmo()
		{
			if (CircleGizmo.activeInHierarchy)
			{
				CircleGizmo.SetActive(false);
			}
		}

		private void HandleObjectSnap()
		{
			// This throws if the snapped object has no component script.
			_snappedComponent = _snappable.SnappedObject.GetComponentScript();
			_snappedComponent.RecalculateBounds();
			_snappedRotation = _snappedComponent.transform.rotation;

			// Snapping is turned off while snapped, and ReconsiderSnap turns it back on when
			// unsnapping.
			_snappable.enabled = false;
		}

		private void OnJoystickHandleGraspEnd()
		{
			// up is the last value chosen in HandleRotation.
			SnapJoystickBase.transform.LookAt(SnapJoystickHandle.transform, up);
			DeactivateGizmo();
		}
	}

}
