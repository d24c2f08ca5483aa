/*
 * Dispatches typed RPC objects between peers. Outgoing RPCs are serialized and sent over each
 * peer's RPC data channel, which comes from PeerNetworkManager. Incoming bytes are deserialized
 * and handed to listeners registered for the RPC's exact runtime type. Buffered RPCs are kept by
 * name, at most one per name, and replayed to each newly connected peer through SendBufferedRPCs.
 * The buffer is emptied whenever PeerNetworkManager raises OnDataClear or ResetP2P, so Awake needs
 * that manager's instance to exist already.
 */
using MellaRix.Networking.PeerNetwork;
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.WebRTC;

namespace MellaRix.Networking.PeerNetwork
{
    public class ManagerRPCs : Singleton<ManagerRPCs>
    {
        public delegate void OnRPCReceived<T>(T rpc) where T : RPC;
        /// <summary>
        /// Listeners are keyed by the RPC type they were registered for; each list keeps
        /// registration order, which is the order the callbacks run in.
        /// </summary>
        private Dictionary<Type, List<OnRPCReceived<RPC>>> _rpcListeners = new Dictionary<Type, List<OnRPCReceived<RPC>>>();
        /// <summary>
        /// Holds the latest buffered RPC per name, since SendBufferedRPC replaces any entry already
        /// stored under the same name.
        /// </summary>
        Dictionary<string, RPC> _bufferedRPCs = new Dictionary<string, RPC>();

        void Awake()
        {
            base.Awake();
            Singleton<PeerNetworkManager>.Instance.OnDataClear += Clear;
            Singleton<PeerNetworkManager>.Instance.ResetP2P += Clear;
        }

        public void AddRPCListener<T>(OnRPCReceived<T> rpcCallback) where T : RPC
        {
            // Dispatch looks listeners up by exact runtime type, so the RPC handed to this wrapper
            // is always a T when the `as` cast runs.
            void cb(RPC rpc) { rpcCallback(rpc as T); } // Needed so that the framework can add the given callback;

            Type type = typeof(T);
            if (!_rpcListeners.ContainsKey(type))
            {
                _rpcListeners[type] = new List<OnRPCReceived<RPC>>();
            }
            _rpcListeners[type].Add(cb);
        }

        private void ExecuteRPCCallbacks(RPC rpc)
        {
            Type rpcType = rpc.GetType();
            // The match is on the exact runtime type, so a listener registered for a base RPC type
            // is not called for subclass instances.
            if (_rpcListeners.ContainsKey(rpc.GetType()))
            {
                var cbs = _rpcListeners[rpcType];
                for (int i = 0; i < cbs.Count; i++)
                {
                    cbs[i](rpc);
                }
            }
        }


        public void SendBufferedRPCs(Peer newPeer)
        {
            // Each buffered RPC is sent only to the new peer, not re-broadcast to existing
            // connections.
            foreach (string key in _bufferedRPCs.Keys)
            {
                RPC rpc;
                if (_bufferedRPCs.TryGetValue(key, out rpc))
                {
                    SendRPC(newPeer, rpc);
                }
            }
        }

        private void Clear()
        {
            _bufferedRPCs.Clear();
        }

        /// <summary>
        /// Sends RPC to all connctions
        /// </summary>
        private void SendRPC(RPC rpc)
        {
            foreach (var item in Singleton<PeerNetworkManager>.Instance.RtcPeerConnections)
                SendRPC(item.Value.Peer, rpc);
        }

        /// <summary>
        /// Sends RPC to all connections and adds it to Buffer
        /// </summary>
        public void SendBufferedRPC(RPC rpc, string nameRPC)
        {
            SendRPC(rpc);
            // Removing first keeps Dictionary.Add from throwing when an RPC is already buffered
            // under this name.
            RemoveBufferedRPC(nameRPC);
            _bufferedRPCs.Add(nameRPC, rpc);
        }

        public void SendToPeerRPC(RPC rpc, Peer peer)
        {
            if (Singleton<PeerNetworkManager>.Instance.RtcPeerConnections.ContainsKey(peer))
                SendRPC(peer, rpc);
        }

        public bool RemoveBufferedRPC(string nameRPC)
        {
            // Returns false when no RPC is buffered under the name.
            return _bufferedRPCs.ContainsKey(nameRPC) && _bufferedRPCs.Remove(nameRPC);
        }

        public void SendRPC(Peer targetPeer, RPC rpc)
        {
            // The send is dropped with a logged error unless the peer has a connection whose RPC
            // channel is Open; nothing is queued for a later retry.
            if (!Singleton<PeerNetworkManager>.Instance.RtcPeerConnections.ContainsKey(targetPeer))
            {
                CCLogger.LogError("No connection for peer " + targetPeer);
                return;
            }
            if (Singleton<PeerNetworkManager>.Instance.RtcPeerConnections[targetPeer].RPCDataChannel.ReadyState != RTCDataChannelState.Open)
            {
                CCLogger.LogError(targetPeer + ": RPC data channel not open.");
                return;
            }
            byte[] data = rpc.Serialize();
            Singleton<PeerNetworkManager>.Instance.RtcPeerConnections[targetPeer].RPCDataChannel.Send(data);
        }

        public void OnRPCMessage(byte[] data)
        {
            // Null or unreadable data returns quietly, because Deserialize already logs its own
            // failure.
            RPC rpc = RPC.Deserialize(data);
            if (rpc == null)
                return;

            ExecuteRPCCallbacks(rpc);
        }
    }
}
