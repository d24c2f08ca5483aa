/*
 * Base Unity component that connects peer-network file events to overridable hooks and to
 * NetworkBridge notifications. Awake subscribes to file messages, file-request RPCs, transmission
 * success and failure, and peer departure. Success and failure both clear FileDatas before telling
 * the bridge. A request starts the transmission and calls SendingFileToPeer, and incoming bytes go
 * to LocalFileReceive. Both hooks are empty here for subclasses to fill.
 */
using AOT;
using MellaRix.Networking.PeerNetwork;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MellaRix.Networking.NetworksBridge
{
    public class LocalFileTransfer : MonoBehaviour
    {

        public Dictionary<int, byte[]> FileDatas = new Dictionary<int, byte[]>();


        protected FileInfo _curentFileInfo; 

        private void Awake()
        {
            PeerNetworkManager.Instance.OnFileMessag += LocalFileReceive;

            ManagerRPCs.Instance.AddRPCListener<RequestFileRPC>(OnFileRequestReceived);
            PeerNetworkManager.Instance.OnTransmissionFailed += TransmissionFailed;
            // Assigned rather than added, so this handler replaces any earlier
            // OnTransmissionSucceed subscriber.
            PeerNetworkManager.Instance.OnTransmissionSucceed = (x) => { TransmissionSucceed(x); };
            Singleton<PeerManager>.Instance.OnPeerLeft += PeerLeft;
        }

        private void PeerLeft(Peer obj)
        {
            StopTransfer("Session termination requested.");
        }

        protected void StopTransfer(string ms)
        {
            
            // Invokes the failure delegate directly, so every subscriber runs, including
            // TransmissionFailed, which clears the data and reports the failure to the bridge.
            PeerNetworkManager.Instance.OnTransmissionFailed(new System.ArgumentOutOfRangeException(ms));
        }

        private void TransmissionSucceed(string filePath)
        {
            LocalFileDataClear();
            NetworkBridge.Instance.OnFileReceived(filePath);
        }

        private void TransmissionFailed(System.Exception exception)
        {
            LocalFileDataClear();
            NetworkBridge.Instance.OnFileFailed();
        }

        private void OnFileRequestReceived(RequestFileRPC fileRequest)
        {
            PeerNetworkManager.Instance.OnTransmissionStarted();
            SendingFileToPeer(fileRequest.Peer);
        }

        protected virtual void SendingFileToPeer(Peer obj)
        {
        }

        protected virtual void LocalFileReceive(byte[] obj)
        {
        }

        protected virtual void LocalFileDataClear()
        {
            // Assigns a new dictionary instead of clearing the old one, so any reference held
            // elsewhere keeps the old entries.
            FileDatas = new Dictionary<int, byte[]>();
        }

        protected virtual void ReceivingError(string exception)
        {
        }

        public void RequestMissingMessages(List<int> missingMessages)
        {
            Singleton<NetworkFile.FileManager>.Instance.ResetFileData(" Missing Messages");
        }

        public bool IsPeerConnected(Peer peer)
        {
            return PeerNetworkManager.Instance.RtcPeerConnections.ContainsKey(peer);
        }

        /// <summary>
        /// Pairs with IsPeerConnected, which checks the same collection for the peer.
        /// </summary>
        public WebRTCConnection GetConnection(Peer peer)
        {
            return PeerNetworkManager.Instance.RtcPeerConnections[peer];
        }

    }
}
