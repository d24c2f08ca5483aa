/*
 * Passes a Photon room's code between peers. The master sends a CoopSession holding the room code,
 * its peer name and its address through SendBufferedRPC, and other peers store it and receive an
 * invitation. A session goes out when a room is created or a peer connects. A peer that asks for
 * the code either gets the stored invitation again, if it is the stored host, or is sent a
 * RequestHostRPC saying whether this side is in an online room. The receiver of that RPC then asks
 * for the file or sends the session again.
 */
using System;
using MellaRix.Networking.NetworkFile;
using MellaRix.Networking.PeerNetwork;
using UnityEngine;

namespace MellaRix.Networking.NetworksBridge
{
    public class CreatePeerRoom : MonoBehaviour
    {
        [SerializeField]
        private string _sessionID;

        private Peer _hostPeer;

        private CoopSession _coopSession;

        [SerializeField]
        private string _peerMacAddress;

        private void Start()
        {
            NetworkManager.Instance.OnRoomCreationSuccessful += RoomSend;
            PeerNetworkManager.Instance.OnPeerConnected += PeerConnected;
            PeerNetworkManager.Instance.OnDataClear += DataClear;
            NetworkBridge.Instance.OnCoopSessionClear += DataClear;
            NetworkBridge.Instance.OnRequestRoomCodeFromHost += RequestRoomCodeFromHost;
            RPCsRegistration();
        }

        #region RoomRPCs

        private void RPCsRegistration()
        {
            ManagerRPCs.Instance.AddRPCListener<CoopSession>(RoomCodeReceived);
            ManagerRPCs.Instance.AddRPCListener<RequestHostRPC>(RequestToHost);
        }

        private void DataClear()
        {
            _sessionID = "";
            _hostPeer = null;
        }

        private void RoomCodeReceived(CoopSession rpc)
        {
            // A repeat of the same host and session ID is ignored, so the invitation appears only
            // once per session.
            if (_hostPeer != null && _sessionID != "")
            {
                if (_hostPeer.SourceID.Equals(rpc.Peer.SourceID) && _sessionID == rpc.SessionID) return;
            }
            _sessionID = rpc.SessionID;
            _hostPeer = rpc.Peer;
            _coopSession = rpc;

            PeerManager.Instance.HostPeerCoop(rpc);
            NetworkBridge.Instance.COOPInvitation(rpc);

            CCLogger.LogInfo("Receiving a room code (" + _sessionID + ") and invitation to join.");
        }

        private void PeerConnected(Peer obj)
        {
            RoomSend();
        }

        public void RoomSend()
        {
            // Only a connected master in a room with an available room code sends anything;
            // otherwise the call does nothing.
            if (!UserPermissions.IsMaster) return;
            if (!UserPermissions.InRoom) return;
            if (!UserPermissions.IsConnected) return;
            if(!NetworkManager.Instance.IsRoomCodeAvailable) return;
            
            _sessionID = NetworkManager.Instance.RoomCode;
            Peer localPeer = PeerManager.Instance.LocalPeer;
            _hostPeer = localPeer;
            _peerMacAddress = localPeer.PeerMacAddress;

            CoopSession rpc = new CoopSession(_sessionID , localPeer.PeerName , _peerMacAddress);
            PeerManager.Instance.HostPeerCoop(rpc);

            ManagerRPCs.Instance.SendBufferedRPC(rpc, "MasterSession");

            CCLogger.LogInfo("The host sends a room code (" + _sessionID + ") to everyone.");
        }

        private void RequestRoomCodeFromHost(Peer peer)
        {
            if (_hostPeer == null) return;
            // If the asking peer is the stored host and a session is stored, the invitation is
            // shown again locally instead of contacting that peer.
            if(_hostPeer.SourceID.Equals(peer.SourceID) && _coopSession!=null)
            {
                NetworkBridge.Instance.COOPInvitation(_coopSession);
                return;
            }
            var rpc = new RequestHostRPC(UserPermissions.IsInOnlineRoom);
            ManagerRPCs.Instance.SendToPeerRPC(rpc, peer);
        }

        private void RequestToHost(RequestHostRPC rpc)
        {
            if (_hostPeer == null) return;
            if (_hostPeer.SourceID.Equals(PeerManager.Instance.LocalPeer)) return;

            // An in-coop reply makes this side request the file from the host; otherwise the
            // session is sent again, which has an effect only on the master.
            if(rpc.IsInCoop) FileManager.Instance.OnRequestFileToHost();
            else RoomSend();
        }
        #endregion
    }
}
