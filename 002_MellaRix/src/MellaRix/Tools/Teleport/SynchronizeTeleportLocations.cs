/*
 * Mirrors teleport points across a Photon room. Local additions and removals are sent to the other
 * players one point at a time, and the master sends a given player the full list, which replaces
 * that player's points. Points travel as byte arrays from NetworkUtility, and the RPC names passed
 * as strings must match the PunRPC method names.
 */
using MellaRix.Networking;
using Photon.Pun;
using Photon.Realtime;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    [RequireComponent(typeof(PhotonView))]
    public class SynchronizeTeleportLocations : MonoBehaviour
    {
        private TeleportLocations _teleportLocations;
        private TeleportToolManager _teleportToolManager;
        private PhotonView _photonView;

        public void Initialize(TeleportToolManager teleportToolManager, TeleportLocations teleportLocations)
        {
            _teleportLocations = teleportLocations;
            _teleportToolManager = teleportToolManager;
            _photonView = GetComponent<PhotonView>();
        }

        public void NetworkTeleportLocation(PointTeleport teleportPoint, bool isAdding)
        {
            if (!UserPermissions.IsOnline)
            {
                return;
            }
            var packet = SerializeData(teleportPoint);
            // Sent to RpcTarget.Others, so the sender does not apply its own change again.
            _photonView.RPC("NetworkTeleportLocationData", RpcTarget.Others, new object[] { packet, isAdding });
        }

        private void NetworkSyncTeleportLocations(Player player, List<PointTeleport> teleportPoint)
        {
            if (!UserPermissions.IsOnline)
            {
                return;
            }
            var packet = SerializeData(teleportPoint);
            _photonView.RPC("NetworkSyncTeleportLocationData", player, new object[] { packet });
        }

        [PunRPC]
        private void NetworkSyncTeleportLocationData(byte[] data)
        {
            List<PointTeleport> points = DeserializeMulti(data);
            // Clears local points first, so the received list replaces them rather than merging.
            _teleportLocations.ClearEnvironment();
            foreach (var point in points)
            {
                _teleportLocations.AddTeleportLocation(point);                
            }
        }


        [PunRPC]
        private void NetworkTeleportLocationData(byte[] data, bool isAdding)
        {
            PointTeleport point = DeserializeSingle(data);
            if (isAdding)
            {
                _teleportLocations.AddTeleportLocation(point);               
            }
            else
            {
                // Any packet with isAdding false is treated as removal of the deserialized point.
                _teleportLocations.RemoveTeleportLocation(point);
            }

        }

        private byte[] SerializeData(PointTeleport tp)
        {
            return NetworkUtility.Serialize(tp);
        }

        private byte[] SerializeData(List<PointTeleport> tps)
        {
            return NetworkUtility.Serialize(tps);
        }

        private PointTeleport DeserializeSingle(byte[] data)
        {
            return NetworkUtility.Deserialize<PointTeleport>(data);
        }

        private List<PointTeleport> DeserializeMulti(byte[] data)
        {
            return NetworkUtility.Deserialize<List<PointTeleport>>(data);
        }

        public void Synchronize(Player player)
        {
            // Only a client that owns this PhotonView and is also master sends the list, which
            // comes from the manager's TeleportPoints.
            if (!_photonView.IsMine)
            {
                return;
            }
            if (!UserPermissions.IsMaster)
            {
                return;
            }
            List<PointTeleport> teleportPoints = _teleportToolManager.TeleportPoints;
            NetworkSyncTeleportLocations(player, teleportPoints);
        }

        public void ClearEnvironment()
        {

        }
    }
}
