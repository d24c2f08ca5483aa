/*
 * A protobuf-serializable RPC message that carries a single file name, set through the constructor
 * or the property.
 */
using UnityEngine;
using ProtoBuf;

namespace MellaRix.Networking.PeerNetwork
{
    [ProtoContract]
    public class RequestFileRPC: RPC
    {
        /// <summary>
        /// Field number 1 identifies this value in the serialized bytes, so changing it breaks
        /// compatibility with existing peers.
        /// </summary>
        [ProtoMember(1)]
        public string FileName { get; set; }

        public RequestFileRPC()
        {

        }

        public RequestFileRPC(string fileName)
        {
            FileName = fileName;
        }
    }
}
