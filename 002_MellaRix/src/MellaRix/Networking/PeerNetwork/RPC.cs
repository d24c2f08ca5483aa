/*
 * Defines the RPC base type, which is serialized with protobuf-net, along with two concrete RPCs.
 * Serialize stamps the local peer's SourceID into the payload. Deserialize reads it back and
 * resolves it to a Peer through PeerManager, which lets receivers check who sent the RPC. Each
 * subclass is registered with a ProtoInclude tag so that deserializing as RPC yields the concrete
 * type.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using ProtoBuf;
using Unity.WebRTC;
using UnityEngine;

namespace MellaRix.Networking.PeerNetwork
{
    [ProtoContract]
    [ProtoInclude(302, typeof(CoopSession))]
    [ProtoInclude(303, typeof(RequestFileRPC))]
    [ProtoInclude(304, typeof(RequestHostRPC))]
    public abstract class RPC
    {
        [ProtoMember(1)]
        private Guid _peerID;

        /// <summary>
        /// This property has no ProtoMember, so it is not on the wire; receivers rebuild it from
        /// _peerID.
        /// </summary>
        public Peer Peer { get; private set; }

        public byte[] Serialize()
        {
            try
            {
                // Every call re-stamps the RPC with the current local peer. Any exception is
                // logged and yields null.
                Peer = Singleton<PeerManager>.Instance.LocalPeer;
                _peerID = Peer.SourceID;
                using var stream = new MemoryStream();
                Serializer.Serialize(stream, this);
                return stream.ToArray();
            }
            catch (Exception ex)
            {
                CCLogger.LogError(ex);
                return null;
            }
        }

        public static RPC Deserialize(byte[] bytes)
        {
            if (bytes == null)
                return null;
            try
            {
                using var stream = new MemoryStream(bytes);
                var rpc = Serializer.Deserialize<RPC>(stream);
                if (rpc.Peer == null)
                {
                    // Resolves the sender from the stamped ID; the result is null if PeerManager
                    // does not know that ID.
                    rpc.Peer = Singleton<PeerManager>.Instance.GetPeer(rpc._peerID);
                }
                return rpc;
            }
            catch (Exception ex)
            {
                CCLogger.LogError(ex);
                return null;
            }
        }

    }

    [ProtoContract]
    public class CoopSession : RPC
    {
        [ProtoMember(1)]
        public string SessionID { get; set; }
        [ProtoMember(2)]
        public string HostName { get; set; }
        [ProtoMember(3)]
        public string PeerMacAddress { get; set; }
        public CoopSession() { }
        public CoopSession(string id, string name, string peerMacAddress)
        {
            SessionID = id;
            HostName = name;
            PeerMacAddress = peerMacAddress;
        }
    }

    [ProtoContract]
    public class RequestHostRPC : RPC
    {
        [ProtoMember(1)]
        public bool IsInCoop { get; set; }

        public RequestHostRPC()
        {
            IsInCoop = false;
        }

        public RequestHostRPC(bool isInCoop)
        {
            IsInCoop = isInCoop;
        }
    }
}
