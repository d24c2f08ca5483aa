/*
 * Drives the visual aids of an ergonomics check for one tracked user: a static floor marker, a
 * head tracker, collision warnings and heart-level coloring. ActivateErgoCheck stores the user
 * transform and avatar id, then starts the tracker, the coloring and the warnings in that order.
 * DeactivateErgoCheck stops them and hides the marker. The marker is shown on all clients through
 * a Photon RPC, and only the admin sends it.
 */
using Photon.Pun;
using MellaRix.Configuration;
using MellaRix.Networking;
using MellaRix.Tools;
using MellaRix.Transformations;
using ProtoBuf;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class ErgoCheckUtilites : MonoBehaviour
    {
        [ProtoContract]
        private struct StaticMarkerMasterPosition
        {
            [ProtoMember(1)]
            public TransformContainer TransformContainer;

            public StaticMarkerMasterPosition(TransformContainer transformContainer)
            {
                TransformContainer = transformContainer;
            }
        }

        [SerializeField] private GameObject _static;
        [SerializeField] private DynamicBodyTracker _dynamic;
        [SerializeField] private WarningCollision _warningCollision;
        [SerializeField] private HeartZoneNetwork _heartZoneNetwork;

        private PhotonView _photonView;
        private int _avatarID;
        private Transform _userTransform;

        protected void Start()
        {
            // The PhotonView is looked up here, so ShowStaticUserPosition depends on Start having
            // run.
            _photonView = GetComponent<PhotonView>();
        }

        private void EnableHeartLevelColoring()
        {
            _heartZoneNetwork.Activate();
            // Reads _avatarID, which ActivateErgoCheck sets before calling this.
            _heartZoneNetwork.SetDistanceToHead(_avatarID);
 
        }

        private void DisableHeartLevelColoring()
        {
            _heartZoneNetwork.Deactivate();
        }

        public void ShowStaticUserPosition(Vector3 position, Quaternion rotation)
        {
            // RpcTarget.All includes the sender, so the admin's own marker is also placed through
            // the RPC.
            if (UserPermissions.IsAdmin)
                _photonView.RPC(nameof(ShowStaticUserPositionLocal), RpcTarget.All, position, rotation);
        }

        [PunRPC]
        private void ShowStaticUserPositionLocal(Vector3 position, Quaternion rotation)
        {
            // The incoming height is dropped and the marker is pinned to y = 0. For example, (1,
            // 0.5, 2) becomes (1, 0, 2).
            Vector3 newPosition = new Vector3(position.x,0 ,position.z);
            _static.transform.SetPositionAndRotation(newPosition,rotation);
            _static.gameObject.SetActive(true);
        }

        private void HideStaticUserPosition()
        {
            _static.gameObject.SetActive(false);
        }

        private void EnableCollisionWarnings(float offset)
        {
            // Only the admin builds collision volumes around the tracked neck with the configured
            // offset. Other clients get only the client-side effect.
            if (UserPermissions.IsAdmin)
            {
                _warningCollision.InstantiateCollision(_dynamic.Neck, offset);
            }
            else
            {
                _warningCollision.InstantiataClientEffect();
            }
        }

        private void DisableCollisionWarnings()
        {
            _warningCollision.Deactivate();
        }

        private void ActivateHeadTracker(float offset)
        {
            _dynamic.Activate(_userTransform, offset);
        }

        private void DeactivateHeadTracker()
        {
            _dynamic.Deactivate();
        }

        public void ActivateErgoCheck(Transform userTransform, float offset, int avatarID)
        {
            _avatarID = avatarID;
            // Must be stored before ActivateHeadTracker, which hands it to the dynamic tracker.
            _userTransform = userTransform;
            ActivateHeadTracker(offset);
            EnableHeartLevelColoring();
            EnableCollisionWarnings(offset);
        }

        public void DeactivateErgoCheck()
        {
            DisableHeartLevelColoring();
            DeactivateHeadTracker();
            DisableCollisionWarnings();
            HideStaticUserPosition();
        }
    }
}
