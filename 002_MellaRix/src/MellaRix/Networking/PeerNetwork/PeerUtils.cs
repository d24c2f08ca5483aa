/*
 * Builds WebRTC signaling messages from the local peer to a given remote peer and sends them
 * through the UDPNetwork singleton. One method carries a session description and the other an ICE
 * candidate. Both do nothing while UserPermissions.Transmission is false.
 */
using Unity.WebRTC;

namespace MellaRix.Networking.PeerNetwork
{
    public static class PeerUtils
    {
        public static void SendSessionDescription(Peer peer, Peer localPeer, RTCSessionDescription sessionDescription)
        {
            if (UserPermissions.Transmission == false)
                return;

            // The source is the local SourceID and the destination is the remote one, so a
            // non-empty destination makes this a directed message. The stayAlive value is 0, and
            // the coop and coop-file flags are both false.
            var message = new WebRTCSessionDescriptionMessage(
                Message.MessageType.WebRTCSessionDescription,
                     localPeer.SourceID,
                     peer.SourceID,
                            localPeer.PeerName,
                            0,
                           localPeer.PeerDevices,
                 localPeer.PeerMacAddress,
                   false,
                   false,
                   localPeer.Status,
                    sessionDescription);


            Singleton<UDPNetwork>.Instance.Send(message, "");
        }

        public static void SendIceCandidate(Peer peer, Peer localPeer, RTCIceCandidateInit iceCandidate)
        {
            if (UserPermissions.Transmission == false)
                return;

            // Uses the same header fields as the session description message; only the message
            // type and the candidate payload differ.
            var message = new IceCandidateMessage(
                  Message.MessageType.IceCandidate,
                  localPeer.SourceID,
                  peer.SourceID,
                   localPeer.PeerName,
                        0,
                             localPeer.PeerDevices,
                 localPeer.PeerMacAddress,
                   false,
                   false,
                  localPeer.Status,
                  iceCandidate);

            Singleton<UDPNetwork>.Instance.Send(message, "");
        }
    }

}
