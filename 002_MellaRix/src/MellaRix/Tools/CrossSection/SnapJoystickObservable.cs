/*
 * Keeps a snap joystick's transform and snapped state in step across a Photon room. The owning
 * client writes position, rotation and the snapped flag in OnPhotonSerializeView. Other clients
 * read these values, recolor the snap effect when the flag changes, and in Update move the
 * joystick toward the received values each frame. Exact transforms are also pushed through
 * SyncTransform RPCs when the tool activates, when a grasp on the joystick base ends, and to a
 * single actor through Synchronize. On non-owning clients Awake disables the children's
 * interaction and destroys their colliders.
 */
using MellaRix.Interaction;
using MellaRix.Networking;
using MellaRix.UI;
using Leap.Unity.Interaction;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tools.CrossSection
{
    public class SnapJoystickObservable : CCToolObservable, IPunObservable
    {
        /// <summary>
        /// Set by the first stream read and cleared in DeactivateTool; UpdateTransforms does
        /// nothing until it is true.
        /// </summary>
        private bool _receivedUpdate;
        private PhotonView _photonView;
        private SnapJoystick _snapJoystick;
        private SnappableUI _snappableUI;
        private SnappableInteractionEffect _snappableEffect;
        private Vector3 _snapJRotationOffset;
        private Vector3 _snapJoystickRotationOffset;

        private readonly PhotonTransformViewPositionModel _jPosition = new PhotonTransformViewPositionModel();
        private readonly PhotonTransformViewRotationModel _sRotation = new PhotonTransformViewRotationModel();
        private PhotonTransformViewPositionControl _jPos;
        private PhotonTransformViewRotationControl _sRot;
        private bool _isSnappedLocal;
        private InteractionBehaviour[] _childrenInteractionBehaviour;
        private Collider[] _childrenCollider;

        public override void Awake()
        {
            base.Awake();

            _photonView = GetComponent<PhotonView>();
            _snapJoystick = GetComponentInChildren<SnapJoystick>(true);
            _snappableUI = _snapJoystick.SnapJoystickBase.GetComponent<SnappableUI>();
            _snappableEffect = _snapJoystick.SnapJoystickBase.GetComponent<SnappableInteractionEffect>();
            _snapJoystick.GraspEndJoysticBaseEvent.AddListener(GraspEndJoystick);

            _jPos = new PhotonTransformViewPositionControl(_jPosition);
            _sRot = new PhotonTransformViewRotationControl(_sRotation);

            _sRotation.InterpolateRotateTowardsSpeed = 360;

            _jPosition.SynchronizeEnabled = true;
            _sRotation.SynchronizeEnabled = true;
            // Receivers append this 90 degree turn about X when writing transform.rotation, while
            // CurrentNetworkRotation gets the value without it.
            _snapJRotationOffset = new Vector3(90, 0, 0);

            // Euler difference between the joystick and its base, e.g. joystick (90, 0, 0) and
            // base (0, 0, 0) give (90, 0, 0), which is folded into CurrentRotation.
            _snapJoystickRotationOffset = _snapJoystick.transform.rotation.eulerAngles -
                                          _snapJoystick.SnapJoystickBase.transform.rotation.eulerAngles;

            _snapJoystick.CurrentRotation *= Quaternion.Euler(_snapJoystickRotationOffset);

            _childrenInteractionBehaviour = GetComponentsInChildren<InteractionBehaviour>(true);
            _childrenCollider = GetComponentsInChildren<Collider>(true);

            // Non-owners only display the joystick; the destroyed colliders are not recreated
            // anywhere in this class.
            if (!_photonView.IsMine)
            {
                EnableInteractionBehaviour(false);
                DestroyChildrenCollider();
            }
        }

        private void DestroyChildrenCollider()
        {
            foreach (var childCollider in _childrenCollider)
            {
                Destroy(childCollider);
            }
        }

        private void EnableInteractionBehaviour(bool enabled)
        {
            foreach (var interactionBehaviour in _childrenInteractionBehaviour)
            {
                interactionBehaviour.enabled = enabled;
            }
        }

        public override void Synchronize(int actorNumber)
        {
            base.Synchronize(actorNumber);
            // After the base synchronization, the current transform goes only to the given actor,
            // not to the whole room.
            SendTransform(actorNumber);
        }

        private void GraspEndJoystick(Vector3 position)
        {
            SendTransform();
        }

        protected override void OnActivated()
        {
            base.OnActivated();
            Debug.Log("Snap Joystick OnActivated");
            // On activation only admins get enabled interaction; the transform is then broadcast
            // so every client starts from this pose.
            EnableInteractionBehaviour(UserPermissions.IsAdmin);

            SendTransform();
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            Debug.Log("Snap Joystick OnDeactivated");
            EnableInteractionBehaviour(false);
        }

        private void SendTransform()
        {
            // AllViaServer also delivers the call back to the sender, so the sender runs
            // SyncTransform with its own values too.
            _photonView.RPC("SyncTransform", RpcTarget.AllViaServer, _snapJoystick.transform.position, _snapJoystick.transform.rotation);
        }

        private void SendTransform(int actorNumber)
        {
            var user = NetworkUserManager.Instance.GetNetworkUser(actorNumber);
            
            // Like the broadcast version, this sends transform.rotation. A receiver writes it
            // straight into transform.rotation.
            _photonView.RPC("SyncTransform", user.Player, _snapJoystick.transform.position, _snapJoystick.transform.rotation);
            
        }

        [PunRPC]
        private void SyncTransform(Vector3 position, Quaternion rotation)
        {
                _snapJoystick.transform.position = position;
                _snapJoystick.transform.rotation = rotation;
            
        }

        /// <summary>
        /// Being an RPC, this can be called remotely; clearing _receivedUpdate makes Update wait
        /// for fresh stream data after the next activation.
        /// </summary>
        [PunRPC]
        public override void DeactivateTool()
        {
            base.DeactivateTool();
            _receivedUpdate = false;
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Returns before touching the stream, so nothing is written or read while the tool is
            // inactive.
            if (!Tool.IsActive)
            {
                return;
            }

            var position = _snapJoystick.transform.position;
            
            // Position, rotation and then the snapped flag are handled in the same order when
            // writing and reading.
            _jPos.OnPhotonSerializeView(position, stream, info);
            _sRot.OnPhotonSerializeView(_snapJoystick.CurrentRotation, stream, info);
            
            if (stream.IsReading)
            {
                var isSnapped = (bool)stream.ReceiveNext();
                JoystickSnapped(isSnapped);
                _receivedUpdate = true;
            }
            else
            {
                stream.SendNext(_snappableUI.IsSnapped);
            }
        }

        private void JoystickSnapped(bool isSnapped)
        {
            // Colors change only on a transition; _isSnappedLocal starts false, so a first
            // received false does nothing.
            if (_isSnappedLocal != isSnapped)
            {
                if (isSnapped)
                {
                    _snappableEffect.SetSnappedEffectColors();
                }
                else
                {
                    _snappableEffect.SetDefaultEffectColors();
                }

                _isSnappedLocal = isSnapped;
            }
        }

        protected void Update()
        {
            // Only non-owners with a ready connection interpolate; the owner's transform is driven
            // locally.
            if (_photonView == null || _photonView.IsMine || !PhotonNetwork.IsConnectedAndReady)
            {
                return;
            }

            UpdateTransforms();
        }

        private void UpdateTransforms()
        {
            if (!_receivedUpdate)
            {
                return;
            }

            if (_jPosition.SynchronizeEnabled)
            {
                _snapJoystick.transform.position = _jPos.UpdatePosition(_snapJoystick.transform.position);
            }

            if (_sRotation.SynchronizeEnabled)
            {

                // The network rotation takes the interpolated value as is, while the transform
                // gets it with the X offset appended.
                _snapJoystick.CurrentNetworkRotation = _sRot.GetRotation(_snapJoystick.CurrentRotation);

                _snapJoystick.transform.rotation = _sRot.GetRotation(_snapJoystick.CurrentRotation) *
                                                   Quaternion.Euler(_snapJRotationOffset);
            }
        }
    }
}
