/*
 * Groups one remote peer with its WebRTC peer connection and two data channels, one for file
 * transfer and one for RPC messages. All four are set once at construction.
 */
using Unity.WebRTC;

namespace MellaRix.Networking.PeerNetwork
{
    public struct WebRTCConnection
    {
        public Peer Peer { get; private set; }
        public RTCPeerConnection PeerConnection { get; private set; }
        public RTCDataChannel FileDataChannel { get; private set; }
        public RTCDataChannel RPCDataChannel { get; private set; }

        public WebRTCConnection(Peer peer, RTCPeerConnection peerConnection, RTCDataChannel fileDataChannel, RTCDataChannel rpcDataChannel)
        {
            Peer = peer;
            PeerConnection = peerConnection;
            FileDataChannel = fileDataChannel;
            RPCDataChannel = rpcDataChannel;
        }
    }
}
