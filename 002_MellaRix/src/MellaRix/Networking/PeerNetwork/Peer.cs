/*
 * Holds one participant's identity, endpoint and connection bookkeeping, and applies the user's
 * per-peer choice. AddUIStatus writes that choice into the configuration's auto-connect and
 * suppress lists, keyed by MAC address, and saves the configuration. It then notifies the peer's
 * own listener and PeerNetworkManager. Equality and hashing rest only on SourceID, so two Peer
 * objects with the same ID match in sets and dictionaries even if their name or endpoint differ.
 */
using System;
using System.Net;
using MellaRix.Configuration;

namespace MellaRix.Networking.PeerNetwork
{
    public class Peer
    {
        public Guid SourceID { get; private set; }
        public IPEndPoint EndPoint { get; private set; }
        /// <summary>
        /// Deadline in Unity time seconds after which PeerManager drops the peer; it is set to the
        /// current time plus the UDP timeout period.
        /// </summary>
        public float StayAlive;
        /// <summary>
        /// Counts signaling messages seen since the peer was last confirmed connected; PeerManager
        /// drops the peer once this exceeds its limit.
        /// </summary>
        public int TryConnect;
        public PeerStatus Status { get; private set; }
        public PeerUIStatus UIStatus { get; private set; }
        public Action<PeerUIStatus> OnUIStatusChange = delegate { };

        public string PeerName = "";
        public string PeerDevices = "";

        public string PeerMacAddress = "";

        public Peer(Guid id, IPEndPoint endpoint, float stayAlive, string peerName, string peerDevices, string peerMacAddress, PeerStatus status, PeerUIStatus statusUI = PeerUIStatus.None)
        {
            SourceID = id;
            EndPoint = endpoint;
            StayAlive = stayAlive;
            PeerName = peerName;
            PeerDevices = peerDevices;
            PeerMacAddress = peerMacAddress;
            Status = status;
            TryConnect = 0;
            UIStatus = statusUI;
        }

        public void AddStatus(PeerStatus status)
        {
            Status = status;
        }

        public void AddUIStatus(PeerUIStatus statusUI)
        {
            // Without a MAC address there is no config key to store the choice under, so the call
            // returns without changing UIStatus or raising any event.
            if (PeerMacAddress == "")
            {
                return;
            }

            ForbiddenConnections config = ConfigManager.Instance.Connections;
            // Each case keeps the MAC address in at most one list: AutoConnect adds it to
            // auto-connect and removes it from suppress, Suppress does the reverse, and None
            // removes it from both. A value outside these three changes nothing but still raises
            // both notifications below.
            switch (statusUI)
            {
                case PeerUIStatus.AutoConnect:

                    AddAutoConnectPeer(config, PeerMacAddress);
                    RemoveSuppressPeer(config, PeerMacAddress);
                    UIStatus = statusUI;
                    ConfigManager.SaveConfig();
                    break;

                case PeerUIStatus.Suppress:

                    AddSuppressPeer(config, PeerMacAddress);
                    RemoveAutoConnectPeer(config, PeerMacAddress);
                    UIStatus = statusUI;
                    ConfigManager.SaveConfig();
                    break;

                case PeerUIStatus.None:

                    RemoveSuppressPeer(config, PeerMacAddress);
                    RemoveAutoConnectPeer(config, PeerMacAddress);
                    UIStatus = statusUI;
                    ConfigManager.SaveConfig();
                    break;
            }

            OnUIStatusChange(statusUI);
            PeerNetworkManager.Instance.OnPeerUIStatusChange(this);
        }

        /// <summary>
        /// The add helpers check Contains first, so repeated calls never put the same MAC address
        /// in a list twice.
        /// </summary>
        private void AddAutoConnectPeer(ForbiddenConnections config, string PeerMacAddress)
        {
            if (!config.AutoConnectConnections.Contains(PeerMacAddress))
            {
                config.AutoConnectConnections.Add(PeerMacAddress);
            }
        }

        private void RemoveAutoConnectPeer(ForbiddenConnections config, string PeerMacAddress)
        {
            if (config.AutoConnectConnections.Contains(PeerMacAddress))
            {
                config.AutoConnectConnections.Remove(PeerMacAddress);
            }
        }

        private void AddSuppressPeer(ForbiddenConnections config, string PeerMacAddress)
        {
            if (!config.SuppressConnections.Contains(PeerMacAddress))
            {
                config.SuppressConnections.Add(PeerMacAddress);
            }
        }

        private void RemoveSuppressPeer(ForbiddenConnections config, string PeerMacAddress)
        {
            if (config.SuppressConnections.Contains(PeerMacAddress))
            {
                config.SuppressConnections.Remove(PeerMacAddress);
            }
        }

        public override int GetHashCode()
        {
            return SourceID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            Peer p = obj as Peer;
            if (p == null)
            {
                return false;
            }

            return SourceID.Equals(p.SourceID);
        }

        public override string ToString()
        {
            return SourceID.ToString();
        }
    }
}
