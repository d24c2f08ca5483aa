/*
 * Mirrors one hand's pinch over Photon. The owning client polls the local pinch detector for that
 * hand, sends pinch start and end as RPCs to all clients through the server, and streams the pinch
 * position while a pinch is active. Every client sets its pinch state and raises OnPinchStart or
 * OnPinchEnd from those RPCs. Remote copies glide toward the streamed, lag-extrapolated position
 * while the parent's MovementState is enabled.
 */
using System;
using MellaRix.Tools.PinchMovement;
using MellaRix.User;
using Leap.Unity;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Networking
{
    [Serializable]
    public class AvatarPinchEvent : UnityEvent<Leap.Unity.Chirality>
    {
    }

    [RequireComponent(typeof(PhotonView))]
    public class PinchDetectorNetwork : MonoBehaviour, IPunObservable
    {
        public Leap.Unity.Chirality Chirality;
        public float LerpFactor = 50.0f;
        public CCPinchDetector PinchDetector;

        public AvatarPinchEvent OnPinchStart;
        public AvatarPinchEvent OnPinchEnd;

        /// <summary>
        /// Set by the start RPC on every client, including the sender, but cleared locally at once
        /// on end. It gates position streaming and backs IsPinching.
        /// </summary>
        private bool _pinchIsActive;
        private bool _pinchIsPinching;
        private float _timeUpdate;
        private float _cycleCount;
        private double _lastFrameTime;
        private PhotonView _photonView;
        /// <summary>
        /// Target position: the detector's position on the owner, and an extrapolated streamed
        /// position on other clients.
        /// </summary>
        private Vector3 _newPinchPosition;
        private CustomPinchDetector _movementStatePinchDetector;
        private MovementState _movementStateNetwork;
        private HandModelBase _handPinchDetector;
        private float _lastReceive;

        public Vector3 Position { get => transform.position; protected set {} }

        public bool IsPinching { get => _pinchIsActive; protected set {} }

        public Chirality HandModelHandedness { get => (Chirality)Chirality; protected set {} }

        protected void Start()
        {
            _photonView = gameObject.GetComponent<PhotonView>();
            // Both lookups run on every client, because remote copies need MovementState to decide
            // whether to move.
            _movementStatePinchDetector = GetComponentInParent<CustomPinchDetector>();
            _movementStateNetwork = _movementStatePinchDetector.GetComponent<MovementState>();
            if (_photonView.IsMine)
                FindPinchDetector();
        }

        private void FindPinchDetector()
        {
            // Any value other than Left selects the right hand.
            if (Chirality == Leap.Unity.Chirality.Left)
                PinchDetector = UserManager.Instance.LeftPinchDetector;
            else
                PinchDetector = UserManager.Instance.RightPinchDetector;

            if (PinchDetector != null)
                _handPinchDetector = PinchDetector.HandModel;
        }

        public void Deactivate()
        {
        }

        private void DidPinchStateChange()
        {
            // Acts only on frames where the detector reports a change. A change that is neither a
            // start nor an end sends nothing.
            if (_handPinchDetector != null && PinchDetector != null && PinchDetector.DidChangeFromLastFrame)
            {
                if (PinchDetector.DidStartPinch)
                    PinchStartPinching();
                else if (PinchDetector.DidEndPinch)
                    PinchEndPinching();
            }
        }

        private void PinchStartPinching()
        {
            // AllViaServer also delivers the RPC to the sender, so the owner sets its flag and
            // raises OnPinchStart through the same path as everyone else, in server order.
            _photonView.RPC("PinchStartPinchingLocal", RpcTarget.AllViaServer, Chirality, PinchDetector.Position);
        }

        [PunRPC]
        private void PinchStartPinchingLocal(Leap.Unity.Chirality Handedness, Vector3 position)
        {
            _pinchIsActive = true;
            _newPinchPosition = position;
            transform.position = position;
            OnPinchStart.Invoke(Handedness);
        }

        private void PinchEndPinching()
        {
            // Cleared before the RPC round trip so OnPhotonSerializeView stops streaming positions
            // immediately.
            _pinchIsActive = false;
            _photonView.RPC("PinchEndPinchingLocal", RpcTarget.AllViaServer, Chirality, PinchDetector.Position);
        }

        [PunRPC]
        private void PinchEndPinchingLocal(Leap.Unity.Chirality Handedness, Vector3 position)
        {
            _pinchIsActive = false;
            _newPinchPosition = position;
            transform.position = position;
            OnPinchEnd.Invoke(Handedness);
        }

        private float[] Vector3ToFloatArray(Vector3 vector) =>
            new float[]
            {
                vector.x,
                vector.y,
                vector.z
            };

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // Looks up the detector again in case none was found at Start.
                if (PinchDetector == null)
                    FindPinchDetector();
                // A float[3] position is sent only during an active pinch, with the detector
                // active in the hierarchy and a hand model present.
                if (PinchDetector.gameObject.activeInHierarchy && _handPinchDetector != null && _pinchIsActive)
                {
                    float[] position = Vector3ToFloatArray(PinchDetector.Position);
                    stream.SendNext(position);
                }
            }
            else
            {
                float[] position = (float[])stream.ReceiveNext();
                Vector3 newPosition = new Vector3(position[0], position[1], position[2]);
                // Lag is the absolute gap, in seconds, between the current Photon server time and
                // the send time.
                float lag = Mathf.Abs((float)(PhotonNetwork.Time - info.SentServerTime));
                MovementSynchronization(newPosition, lag);
            }
        }

        private void MovementSynchronization(Vector3 position, float lag = 0f)
        {
            CalculatePositionWithLag(position, lag);
        }

        private void CalculatePositionWithLag(Vector3 positionPinch, float lag)
        {
            // Extrapolates along the step from the current position. With the input at (1,0,0),
            // the transform at (0,0,0) and lag 0.1, the target is (1.1,0,0); with lag 0, as on the
            // owner, the target equals the input.
            _newPinchPosition = positionPinch + (positionPinch - transform.position) * lag;
        }

        protected void Update()
        {
            // The owner drives the object from its local detector; other clients only lerp toward
            // the received target.
            if (_photonView.IsMine)
            {
                DidPinchStateChange();
                MovementSynchronization(PinchDetector.Position);
                UpdatePinchLocal();
            }
            else
            {
                UpdatePinchNetwork();
            }
        }

        private void UpdatePinchLocal()
        {
            transform.position = _newPinchPosition;
        }

        private void UpdatePinchNetwork()
        {
            // Remote copies move only while the parent's MovementState is enabled and this object
            // is active.
            if (_movementStateNetwork.enabled)
                LerpPinchPosition();
        }

        private void LerpPinchPosition()
        {
            if (_movementStateNetwork.enabled && gameObject.activeInHierarchy)
                NetworkUtility.LerpPosition(transform, _newPinchPosition);
        }
    }
}
