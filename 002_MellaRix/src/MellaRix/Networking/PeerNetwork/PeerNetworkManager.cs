/*
 * Owns the WebRTC connections to remote peers, keyed by Peer, together with the pending
 * negotiations, keyed by SourceID. When PeerManager reports a join, any old state for that peer is
 * dropped and a new negotiation starts. Once the negotiation succeeds, AddWebRTCConnection stores
 * the connection, wires up the data channel handlers, replays buffered RPCs and raises the
 * connected events. A leave, a Suppress UI status, or a Connected status without a live peer
 * connection all lead into the PeerDisconnected coroutine, which closes the channels and removes
 * the peer. The public Action fields start as no-op lambdas, so they can be invoked without null
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.WebRTC;
using UnityEngine;

namespace MellaRix.Networking.PeerNetwork
{
    public class PeerNetworkManager : Singleton<PeerNetworkManager>
    {
        public Dictionary<Peer, WebRTCConnection> RtcPeerConnections { get => _rtcPeerConnections; }

        /// <summary>
        /// The public RtcPeerConnections getter returns this same dictionary, so other classes such
        /// as ManagerRPCs read the live map directly.
        /// </summary>
        private Dictionary<Peer, WebRTCConnection> _rtcPeerConnections { get; set; } = new Dictionary<Peer, WebRTCConnection>();

        public Action OnDataClear = () => { };

        public Action OnTransmissionStarted = () => { };

        public Action<byte[]> OnFileMessag = _ => { };

        public Action<Peer> OnPeerConnected = _ => { };

        public Action<Peer> OnPeerDisconnected = _ => { };

        public Action<string> OnTransmissionSucceed = _ => { };

        public Action<Peer> OnPeerUIStatusChange = _ => { };

        public Action<Exception> OnTransmissionFailed = _ => { };

        public Action<Peer, PeerStatus> OnPeerStatusChange = (_, _) => { };

        public Action<float, string, string> OnTransmissionProgress = (_, _, _) => { };

        /// <summary>
        /// Holds the negotiation in progress for each peer's SourceID; entries are removed on
        /// rejoin and when the peer's data is removed.
        /// </summary>
        public Dictionary<Guid, WebRTCNegotiation> Negotiations = new Dictionary<Guid, WebRTCNegotiation>();

        public Action ResetP2P = () => { };

        public bool IsPeerConnected(Peer peer)
        {
            if (_rtcPeerConnections.ContainsKey(peer))
            {
                if (_rtcPeerConnections[peer].Peer == null) return false;
                // Requires that the stored connection belongs to the same SourceID before the peer
                // connection is Connected and both data channels are Open.
                if (_rtcPeerConnections[peer].Peer.SourceID.Equals(peer.SourceID))
                {
                    try
                    {
                        if (_rtcPeerConnections[peer].PeerConnection == null) return false;
                        if (_rtcPeerConnections[peer].PeerConnection.ConnectionState != RTCPeerConnectionState.Connected) return false;

                        if (_rtcPeerConnections[peer].FileDataChannel == null) return false;
                        if (_rtcPeerConnections[peer].FileDataChannel.ReadyState != RTCDataChannelState.Open) return false;
                        if (_rtcPeerConnections[peer].RPCDataChannel == null) return false;
                        if (_rtcPeerConnections[peer].RPCDataChannel.ReadyState != RTCDataChannelState.Open) return false;
                    }
                    catch (InvalidOperationException ex)
                    {
                        UnityEngine.Debug.Log("Exception = " + ex.ToString());
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        private void Awake()
        {
            base.Awake();

            // Subscribes handlers to PeerManager and ApplicationManager, so those singletons must
            // have their instances when this Awake runs.
            OnPeerUIStatusChange += PeerLocalStatusChange;

            Singleton<PeerManager>.Instance.OnPeerJoined += PeerJoined;
            Singleton<PeerManager>.Instance.OnPeerLeft += PeerLeft;
            OnPeerStatusChange += PeerStatusChange;
            Singleton<ApplicationManager>.Instance.OnApplicationRefresh += ApplicationRefresh;
            OnDataClear += DataClear;
            // OnDataClear and ResetP2P both end in CloseAllConnections; ManagerRPCs also clears
            // its RPC buffer on these same two actions.
            ResetP2P += DataClear;
        }

        private void PeerLocalStatusChange(Peer peer)
        {
            switch (peer.UIStatus)
            {
                case PeerUIStatus.Suppress:
                    // A suppressed peer takes the same path as a peer that left.
                    Singleton<PeerManager>.Instance.OnPeerLeft(peer);
                    break;
                case PeerUIStatus.None:
                case PeerUIStatus.AutoConnect:
                case PeerUIStatus.Refresh:
                    break;
            }
        }

        private void ApplicationRefresh()
        {
            OnDataClear();
        }

        private void DataClear()
        {
           CloseAllConnections();
        }

        private void OnDisable()
        {
            OnDataClear();
        }

        private void RemovePeerFromData(Peer peer)
        {
            if (_rtcPeerConnections.ContainsKey(peer))
            {
                _rtcPeerConnections.Remove(peer);
            }

            if (Negotiations.ContainsKey(peer.SourceID))
            {
                Negotiations.Remove(peer.SourceID);
            }
        }

        private void PeerJoined(Peer peer)
        {
            // Dropping any earlier negotiation or connection first keeps Negotiations.Add in
            // AddNegotiations from throwing on a rejoin with the same SourceID.
            RemovePeerConnections(peer);
            AddNegotiations(peer);
        }

        private void PeerLeft(Peer peer)
        {
            if (_rtcPeerConnections.ContainsKey(peer))
            {
                // Only peers that already have a connection go through teardown; a peer that is
                // still negotiating is ignored here.
                StartCoroutine(PeerDisconnected(peer));
            }
        }

        private IEnumerator PeerDisconnected(Peer peer)
        {
            OnPeerDisconnected(peer);
            OnPeerStatusChange(peer, PeerStatus.Diconnected);
            // Waits for RemovePeer to finish before PeerManager forgets the peer, so the
            // connection is closed and dropped from this manager's maps first.
            yield return RemovePeer(peer);
            Singleton<PeerManager>.Instance.RemovePeer(peer);
            yield return null;
        }

        private void AddNegotiations(Peer peer)
        {
            var negotiation = new WebRTCNegotiation(peer);
            // The handler is attached before negotiation starts, so a connection that completes
            // right away is still reported.
            negotiation.OnConnectionEstablished += AddWebRTCConnection;
            negotiation.NegotiateConnectionAsync();
            Negotiations.Add(peer.SourceID, negotiation);
        }

        private void AddWebRTCConnection(WebRTCConnection WRTCConnection)
        {
            // The connection must be stored before the buffered RPCs are sent, because SendRPC
            // rejects peers missing from RtcPeerConnections.
            AddConnection(WRTCConnection);
            WRTCConnection.FileDataChannel.OnMessage = (x) => { OnFileMessag(x); };
            // Closing either data channel asks PeerManager to remove the peer.
            WRTCConnection.FileDataChannel.OnClose = () => { Singleton<PeerManager>.Instance.RemovePeer(WRTCConnection.Peer); };
            WRTCConnection.RPCDataChannel.OnMessage = (x) => { RPCMessageFromPeer(WRTCConnection.Peer, x); };
            WRTCConnection.RPCDataChannel.OnClose = () => { Singleton<PeerManager>.Instance.RemovePeer(WRTCConnection.Peer); };

            WRTCConnection.Peer.AddStatus(PeerStatus.Connected);

            Singleton<ManagerRPCs>.Instance.SendBufferedRPCs(WRTCConnection.Peer);
            // Raising the status change runs PeerStatusChange, which may still send this peer
            // through PeerReConnect if its peer connection is not in the Connected state.
            OnPeerStatusChange(WRTCConnection.Peer, PeerStatus.Connected);
            OnPeerConnected(WRTCConnection.Peer);
        }

        /// <summary>
        /// Checks the sender's identity before dispatch: the SourceID stamped inside the RPC must
        /// equal the peer that owns this data channel. Accepted bytes are then deserialized a
        /// second time by ManagerRPCs for dispatch.
        /// </summary>
        private void RPCMessageFromPeer(Peer sender, byte[] data)
        {
            var rpc = RPC.Deserialize(data);
            if (rpc == null)
                return;

            if (sender == null || rpc.Peer == null || !rpc.Peer.SourceID.Equals(sender.SourceID))
            {
                CCLogger.LogError("RPC sender does not match the peer of its data channel.");
                return;
            }

            Singleton<ManagerRPCs>.Instance.OnRPCMessage(data);
        }

        private void AddConnection(WebRTCConnection connection)
        {
            if (_rtcPeerConnections.ContainsKey(connection.Peer))
            {
                // Overwrites an existing entry, so a peer has at most one stored connection; the
                // replaced connection is not closed here.
                _rtcPeerConnections[connection.Peer] = connection;
            }
            else
            {
                _rtcPeerConnections.Add(connection.Peer, connection);
            }
        }

        /// <summary>
        /// Scans by SourceID because the dictionary is keyed by Peer objects, and returns the key
        /// instance held in this manager; it returns null for a null session, a null session peer,
        /// or no match.
        /// </summary>
        public Peer GetConnectedHost(CoopSession coopSession)
        {
            if (coopSession == null)
                return null;
            if (coopSession.Peer == null)
                return null;
            foreach (var item in RtcPeerConnections)
            {
                if (item.Key.SourceID.Equals(coopSession.Peer.SourceID))
                {
                    return item.Key;
                }
            }

            return null;
        }

        public void RemovePeerConnections(Peer peer)
        {
            if (Negotiations.ContainsKey(peer.SourceID))
            {
                Negotiations.Remove(peer.SourceID);
            }

            if (_rtcPeerConnections.ContainsKey(peer))
            {
                ClosedConnection(_rtcPeerConnections[peer]);
                _rtcPeerConnections.Remove(peer);
            }
        }

        /// <summary>
        /// Closes every connection but leaves its entry in the dictionary.
        /// </summary>
        public void CloseAllConnections()
        {
            foreach (var pair in _rtcPeerConnections)
            {
                ClosedConnection(pair.Value);
            }
        }

        /// <summary>
        /// Reports a failed transmission, clears the environment and disconnects from the NetworkManager
        /// </summary>
        public void StopConnectToMaster()
        {
            // The failure is reported before the environment is cleared and the NetworkManager
            // disconnects.
            OnTransmissionFailed(new ArgumentOutOfRangeException("PeerReConnectToMaster"));
            Singleton<ApplicationManager>.Instance.ClearEnvironment();
            Singleton<NetworkManager>.Instance.Disconnect();
        }

        /// <summary>
        /// Changes the Peers Status to ReConnected and reports the peer as left
        /// </summary>
        /// <param name="peer"> The peer to who is implying a lost connection</param>
        public void PeerReConnect(Peer peer)
        {
            OnPeerStatusChange(peer, PeerStatus.ReConnected);
            // Invoking PeerManager.OnPeerLeft reaches PeerLeft through the subscription made in
            // Awake and starts the disconnect coroutine.
            Singleton<PeerManager>.Instance.OnPeerLeft(peer);
        }

        /// <summary>
        /// Changes Peer Status, to match it's actuall state
        /// When a peer is stated as PeerStatus.Connected but the peer connection is't open then the peer is considered to be Disconnected
        /// </summary>
        /// <param name="peer"> The peer to who we are changin the status</param>
        /// <param name="status"> The Peer Status</param>
        public void PeerStatusChange(Peer peer, PeerStatus status)
        {
            // The status is recorded on the peer before the connection check runs.
            peer.AddStatus(status);
            if (status == PeerStatus.Connected)
            {
                if (RtcPeerConnections.ContainsKey(peer) == true)
                {
                    if (RtcPeerConnections[peer].PeerConnection.ConnectionState != RTCPeerConnectionState.Connected)
                    {
                            // The ReConnected status raised by PeerReConnect re-enters this
                            // method, but it skips this branch because the status is not
                            // Connected, so the calls do not loop.
                            PeerReConnect(peer);
                    }
                }
                else
                {
                    PeerReConnect(peer);
                }
            }
        }

        /// <summary>
        /// Disposes the file channel, then the RPC channel, then the peer connection, and then
        /// detaches the callbacks so that later messages and closes no longer reach this manager.
        /// </summary>
        private void ClosedConnection(WebRTCConnection connection)
        {
            FileDataChannelClosed(connection);
            RPCDataChannelClosed(connection);
            PeerConnectionClosed(connection);
            connection.FileDataChannel.OnMessage = null;
            connection.FileDataChannel.OnClose = null;
            connection.RPCDataChannel.OnMessage = null;
            connection.RPCDataChannel.OnClose = null;
            connection.PeerConnection.OnConnectionStateChange = null;
        }

        private IEnumerator RemovePeer(Peer peer)
        {
            if (_rtcPeerConnections.ContainsKey(peer) == false)
                yield break;

            var connection = _rtcPeerConnections[peer];

            ClosedConnection(connection);

            // Polls once per frame until IsClosedConnection returns true.
            while (IsClosedConnection(connection) == false)
            {
                yield return null;
            }

            OnPeerStatusChange(peer, PeerStatus.Diconnected);
            // Drops both the connection entry and the negotiation, so a later join starts again
            // from nothing.
            RemovePeerFromData(peer);

            CCLogger.LogInfo(peer.PeerMacAddress + " - Is Diconnected");
        }

        private bool IsClosedConnection(WebRTCConnection connection)
        {
            var hasAllClosed = false;

            try
            {
                hasAllClosed = connection.FileDataChannel.ReadyState == RTCDataChannelState.Closed && connection.RPCDataChannel.ReadyState == RTCDataChannelState.Closed;
            }
            catch (Exception)
            {
            }
            finally
            {
                hasAllClosed = true;
            }

            return hasAllClosed;
        }

        private void PeerConnectionClosed(WebRTCConnection connection)
        {
            try
            {
                // Probes the state once so that an InvalidOperationException skips disposal
                // instead of escaping ClosedConnection.
                var state = connection.PeerConnection.ConnectionState;
            }
            catch (InvalidOperationException ex)
            {
                UnityEngine.Debug.Log("Exception = " + ex.ToString());
                return;
            }

            var pcState = connection.PeerConnection.ConnectionState;
            // Disposes only while the connection is New, Connecting or Connected; in any other
            // state it is left untouched.
            if (pcState != RTCPeerConnectionState.Connected && pcState != RTCPeerConnectionState.Connecting && pcState != RTCPeerConnectionState.New)
            {
                return;
            }

            connection.PeerConnection.Dispose();
        }

        private void RPCDataChannelClosed(WebRTCConnection connection)
        {
            try
            {
                var state = connection.RPCDataChannel.ReadyState;
            }
            catch (InvalidOperationException ex)
            {
                UnityEngine.Debug.Log("Exception = " + ex.ToString());
                return;
            }

            var dcState = connection.RPCDataChannel.ReadyState;
            // Disposes the channel only while it is Open or Connecting.
            if (dcState != RTCDataChannelState.Open && dcState != RTCDataChannelState.Connecting)
            {
                return;
            }
            connection.RPCDataChannel.Dispose();
        }

        private void FileDataChannelClosed(WebRTCConnection connection)
        {
            try
            {
                var state = connection.FileDataChannel.ReadyState;
            }
            catch (InvalidOperationException ex)
            {
                UnityEngine.Debug.Log("Exception = " + ex.ToString());
                return;
            }

            var dcState = connection.FileDataChannel.ReadyState;
            // The same state rule as the RPC channel: only an Open or Connecting file channel is
            // disposed.
            if (dcState != RTCDataChannelState.Open && dcState != RTCDataChannelState.Connecting)
            {
                return;
            }

            connection.FileDataChannel.Dispose();
        }
    }
}
