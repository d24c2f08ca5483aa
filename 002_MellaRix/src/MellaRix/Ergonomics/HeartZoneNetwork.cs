/*
 * Places a heart-zone marker a fixed distance below a networked avatar's camera and attaches or
 * removes the hand colourising component. SetDistanceToHead chooses the avatar and starts
 * tracking, and Activate adds and enables the HeartColorizableHand. Update moves the marker only
 * while both are in effect. If the tracked camera disappears, the parent ErgoCheckUtilites is told
 * to deactivate the check.
 */
using MellaRix.Networking;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class HeartZoneNetwork : MonoBehaviour
    {
        /// <summary>
        /// Colour handed to the HeartColorizableHand when it is created. Editing it afterwards does
        /// not change an existing component.
        /// </summary>
        public Color Color = new Color(0.996f, 1f, 0.4705f, 0.7607f);
        private int _avatarID = -1;
        private Vector3 _heart;
        /// <summary>
        /// Offset straight down in world space, not along the avatar's own axes. For example, a
        /// camera at y = 1.70 puts the marker at y = 1.40.
        /// </summary>
        private float _distanceFromHead = 0.3f;
        private Transform _avatarTransform;
        private bool _isHeartTracking;
        private HeartColorizableHand _heartColorizableHand;

        public bool Active { get; private set; }

        private ErgoCheckUtilites _ergoCheckUtilites;

        protected void Start()
        {
            _ergoCheckUtilites = GetComponentInParent<ErgoCheckUtilites>();
        }

        protected void Update()
        {
            // A destroyed camera transform compares equal to null in Unity, which is what triggers
            // the deactivation branch.
            if (_isHeartTracking && Active)
            {
                if (_avatarTransform == null)
                {
                    _ergoCheckUtilites.DeactivateErgoCheck();
                } else
                {
                    _heart = _avatarTransform.position - Vector3.up * _distanceFromHead;
                    gameObject.transform.position = _heart;
                }
            }
        }

        /// <summary>
        /// Stores the avatar ID and immediately resolves that user's main camera. The user must
        /// already be known to NetworkUserManager.
        /// </summary>
        public void SetDistanceToHead(int avatarID)
        {
            _avatarID = avatarID;
            UpdateHeartPosition();
        }

        private void UpdateHeartPosition()
        {
            _isHeartTracking = true;
            _avatarTransform = NetworkUserManager.Instance.GetNetworkUser(_avatarID).CameraRig.MainCamera;
            _heart = _avatarTransform.position - Vector3.up * _distanceFromHead;
        }

        /// <summary>
        /// Creates the hand component only when this script holds none yet, then always
        /// reinitialises and enables it. Activate can therefore be called again to refresh the hand
        /// source.
        /// </summary>
        public void Activate()
        {
            if (_heartColorizableHand == null)
            {
                AddHeartZoneDetector();
            }
            _heartColorizableHand.InitializationColorizable();
            _heartColorizableHand.SetBothHandBehaviourActive(true);

            Active = true;
        }

        /// <summary>
        /// Stops position tracking and removes the hand component after its colours have been
        /// reset.
        /// </summary>
        public void Deactivate()
        {
            DestroyHeartZone();
            _isHeartTracking = false;

            Active = false;
        }

        /// <summary>
        /// AddComponent is skipped when the object already carries a HeartColorizableHand.
        /// </summary>
        private void AddHeartZoneDetector()
        {
            if (gameObject.GetComponent<HeartColorizableHand>() == null)
            {
                _heartColorizableHand = gameObject.AddComponent<HeartColorizableHand>();
                _heartColorizableHand.InstanceHeartZone(Color);
            }
        }

        /// <summary>
        /// DeactiveHeartZoneDetector resets colours and destroys the component itself. The later
        /// Destroy targets the same component, and Unity applies destruction at the end of the
        /// frame.
        /// </summary>
        public void DestroyHeartZone()
        {
            if (_heartColorizableHand != null)
            {
                _heartColorizableHand.DeactiveHeartZoneDetector();

                Destroy(_heartColorizableHand);
            }
        }
    }
}
