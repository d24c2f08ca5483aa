/*
 * Value snapshot of what a signaling message said about a peer, which PeerManager keeps per MAC
 * address and replaces whenever a newer message differs. Equals compares every field, so a change
 * in any one of them, AutoConnect included, counts as a different snapshot.
 */
using System;
using System.Net;

namespace MellaRix.Networking.PeerNetwork
{
    public struct PeerContainer
    {
        public Guid ID;
        public IPEndPoint Source;
        public string PeerName;
        public string PeerDevices;
        public string PeerMacAddresse;
        public bool AutoConnect;

        public PeerContainer(Guid id, IPEndPoint source, string peerName, string peerDevices, string peerMacAddresse, bool autoConnect = false)
        {
            ID = id;
            Source = source;
            PeerName = peerName;
            PeerDevices = peerDevices;
            PeerMacAddresse = peerMacAddresse;
            AutoConnect = autoConnect;
        }

        public bool Equals(PeerContainer container)
        {
            if (container.ID == ID && container.Source == Source && container.PeerName == PeerName && container.PeerDevices == PeerDevices && container.PeerMacAddresse == PeerMacAddresse && container.AutoConnect == AutoConnect)
            {
                return true;  
            }
            return false;
        }
    }
}
