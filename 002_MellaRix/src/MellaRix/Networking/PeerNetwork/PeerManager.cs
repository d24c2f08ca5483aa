/*
 * Tracks the peers discovered on the network and decides when they are added, refreshed or
 * dropped. AddPeer is fed each incoming message. On first sight it creates a Peer whose UI status
 * is seeded from the saved MAC lists, and for confirmed connected peers it pushes the StayAlive
 * deadline forward. CheckPeerTimeOut raises OnPeerLeft for expired or over-tried peers, and that
 * event is wired to RemovePeer. Status changes are forwarded to PeerNetworkManager rather than
 * stored here, and the host is fixed either by creating a room or by the first co-op session.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MellaRix.Configuration;
using MellaRix.PhysicalMacAddress;

namespace MellaRix.Networking.PeerNetwork
{
    public class PeerManager : Singleton<PeerManager>
    {
        private Dictionary<Guid, Peer> _peers = new Dictionary<Guid, Peer>();
        public Dictionary<Guid, Peer> GetPeers => _peers;

        public Dictionary<string, PeerContainer> PeerContainer = new Dictionary<string, PeerContainer>();

        public Peer LocalPeer { get; private set; }
        private Peer _hostPeer;
        public Peer HostPeer => _hostPeer;
        public string _peerName;

        private List<string> _suppress;
        private List<string> _autoConnect;

        private bool _isLocalPeerHost;
        public bool IsLocalPeerHost => _isLocalPeerHost;

        public Action<Peer> OnPeerAutoConnect = delegate { };

        public Action<Peer> OnPeerJoined = delegate { };
        public Action<Peer> OnPeerLeft = delegate { };

        /// <summary>
        /// Limit on TryConnect: a peer is dropped once its count passes 7, so an unconfirmed peer
        /// goes at the next timeout check after its eighth message.
        /// </summary>
        private int _maxAttemptToConnect = 7;

        private void Awake()
        {
            base.Awake();
            NetworkManager.Instance.OnRoomCreationSuccessful += RoomCreation;
            NetworkManager.Instance.OnRoomJoinFailed += JoinRoomFailed;
            // Keeps the configured suppress and auto-connect MAC lists for NewPeer to look up when
            // a peer first appears.
            _suppress = ConfigManager.Instance.Connections.SuppressConnections;
            _autoConnect = ConfigManager.Instance.Connections.AutoConnectConnections;
            OnPeerLeft += PeerLeft;
            // The local peer is built here so that AddPeer can recognise and ignore this process's
            // own broadcasts.
            CreateLocalPeer();
        }

        private void JoinRoomFailed(short arg1, string arg2)
        {
            // After a failed join, every peer marked AutoConnect is reset to None, which through
            // AddUIStatus also removes it from the saved auto-connect list.
            SwitchPeersLocalStatus(PeerUIStatus.AutoConnect, PeerUIStatus.None);
        }

        private void RoomCreation()
        {
            if(!UserPermissions.IsOnline)
            {
                return;
            }

            _hostPeer = LocalPeer;
            _peerName = _hostPeer.PeerName;
            _isLocalPeerHost = true;
        }

        private void PeerLeft(Peer peer)
        {
            RemovePeer(peer);
        }

        public void HostPeerCoop(CoopSession coopPeer)
        {
            // Only the first host assignment counts; later sessions are ignored while a host is
            // set.
            if (_hostPeer != null)
            {
                return;
            }

            if (coopPeer == null)
            {
                return;
            }

            _hostPeer = GetPeer(coopPeer.Peer.SourceID);
            _peerName = _hostPeer.PeerName;
            _isLocalPeerHost = false;
        }

        public void SwitchPeersLocalStatus(PeerUIStatus status, PeerUIStatus switchTo)
        {
            // Matching peers are gathered first and changed afterwards, so _peers is not being
            // enumerated while AddUIStatus runs its config save and callbacks.
            List<Peer> delPeers = new List<Peer>();

            if (_peers.Count > 0)
            {
                foreach (KeyValuePair<Guid, Peer> p in _peers)
                {
                    if (p.Value.UIStatus == status)
                    {
                        delPeers.Add(p.Value);
                    }
                }

                foreach (Peer peer in delPeers)
                {
                    peer.AddUIStatus(switchTo);
                }
            }
        }

        private void CreateLocalPeer(Peer master = null)
        {
            Guid localId = Guid.NewGuid();
            IPEndPoint localEndpoint = new IPEndPoint(IPAddress.Loopback, UDPNetwork.Instance.Port);

            string localName = PlayerPrefsManager.Instance.GetUserName();

            string device = DeviceSoftwareManager.Instance.CurrentDevice.ToString();

            string macAddress = LocalPhysicalAddress.Instance.GetMacAddress;

            float timeout = UnityEngine.Time.time + UDPNetwork.Instance.TimeoutPeriod;

            this.LocalPeer = new Peer(localId, localEndpoint, timeout, localName, device, macAddress, PeerStatus.None, PeerUIStatus.None);

            // The signaling message advertises the local peer's ID, name, device, MAC address and
            // status, with an empty target ID.
            UDPNetwork.Instance.SignalingMessage = new Message(Message.MessageType.Signaling, LocalPeer.SourceID, Guid.Empty, LocalPeer.PeerName, 0, LocalPeer.PeerDevices, LocalPeer.PeerMacAddress, false, false, LocalPeer.Status);
        }

        public void RemovePeer(Peer peer)
        {
            // OnPeerLeft is also subscribed to PeerLeft, which calls back here. By then the entry
            // has already been removed, so the nested call finds no key and stops without raising
            // the event again.
            if (_peers.ContainsKey(peer.SourceID))
            {
                _peers.Remove(peer.SourceID);
                OnPeerLeft(peer);
            }
        }

        public Peer AddPeer(Message message)
        {
            // Drops messages whose source is the local peer itself and returns null to the caller.
            if (this.LocalPeer.SourceID == message.SourceID)
            {
                return null;
            }

            float timeout = UnityEngine.Time.time + UDPNetwork.Instance.TimeoutPeriod;
            return CheckingStatus(message, timeout);
        }

        private Peer CreateNewPeer(Message message, float time)
        {
            Peer peer = NewPeer(message, time);
            OnPeerJoined(peer);
            StatusChange(peer, message.Status);
            return peer;
        }

        private Peer CheckingStatus(Message message, float time)
        {
            // A first message creates the peer, adds it to _peers, raises OnPeerJoined and reports
            // the message's status to PeerNetworkManager, all before the checks below.
            if (!_peers.ContainsKey(message.SourceID))
            {
                CreateNewPeer(message, time);
            }

            Peer peer = GetExistingPeer(message, time);

            // Only a peer that PeerNetworkManager confirms as connected gets its deadline extended
            // and its TryConnect reset; a peer marked Connected without that confirmation is
            // reported as None instead.
            if (peer.Status == PeerStatus.Connected)
            {
                if (PeerNetworkManager.Instance.IsPeerConnected(peer))
                {
                    peer.StayAlive = time;
                    peer.TryConnect = 0;
                }
                else
                {
                    StatusChange(peer, PeerStatus.None);
                }
            }

            // Runs on every message, so a confirmed peer ends at 1, while an unconfirmed one
            // climbs by one per message toward the limit.
            peer.TryConnect++;

            return peer;
        }

        private Peer GetExistingPeer(Message message, float time)
        {
            Peer sourcePeer = _peers[message.SourceID];

            if (sourcePeer.SourceID.Equals(message.SourceID))
            {
                return sourcePeer;
            }

            RemovePeer(sourcePeer);
            PeerNetworkManager.Instance.RemovePeerConnections(sourcePeer);
            return CreateNewPeer(message, time);
        }

        private Peer NewPeer(Message message, float time)
        {
            string macID = message.MacID;
            PeerUIStatus peerStatus = PeerUIStatus.None;

            // Suppress is checked last, so a MAC address found in both lists ends up as Suppress.
            if (_autoConnect.Contains(macID))
            {
                peerStatus = PeerUIStatus.AutoConnect;
            }

            if (_suppress.Contains(macID))
            {
                peerStatus = PeerUIStatus.Suppress;
            }

            Peer newPeer = new Peer(message.SourceID, message.SourceEndPoint, time, message.Name, message.Device, macID, message.Status, peerStatus);
            _peers.Add(newPeer.SourceID, newPeer);

            return newPeer;
        }

        public void StatusChange(Peer peer, PeerStatus status)
        {
            PeerNetworkManager.Instance.OnPeerStatusChange(peer, status);
        }

        public Peer GetPeer(Guid sourceID)
        {
            if (!_peers.ContainsKey(sourceID))
            {
                return null;
            }

            return _peers[sourceID];
        }

        public void CheckPeerTimeOut()
        {
            List<Peer> delPeers = new List<Peer>();

            foreach (KeyValuePair<Guid, Peer> p in _peers)
            {
                if (p.Key == this.LocalPeer.SourceID)
                {
                    continue;
                }

                // StayAlive is an absolute time: with Time.time at 100 and a 5 second timeout, a
                // peer refreshed at 100 expires once the clock passes 105.
                if (p.Value.StayAlive < UnityEngine.Time.time)
                {
                    delPeers.Add(p.Value);
                    continue;
                }

                if (p.Value.TryConnect > _maxAttemptToConnect)
                {
                    delPeers.Add(p.Value);
                }
            }

            // Peers are collected first because OnPeerLeft removes them from _peers, which cannot
            // be changed while it is being enumerated.
            if (delPeers.Count != 0)
            {
                foreach (Peer peer in delPeers)
                {
                    OnPeerLeft(peer);
                }

                delPeers.Clear();
            }
        }

        public void PeerSignalingMessage(Message message)
        {
            if (message.SourcePeer == null)
            {
                return;
            }

            // Messages without a MAC address are ignored, since the container map is keyed by it.
            if (message.MacID == null || message.MacID == "")
            {
                return;
            }

            PeerContainer container = new PeerContainer()
            {
                ID = message.SourceID,
                Source = message.SourceEndPoint,
                PeerName = message.Name,
                PeerDevices = message.Device,
                PeerMacAddresse = message.MacID
            };

            if (!PeerContainer.ContainsKey(message.MacID))
            {
                PeerContainer.Add(message.MacID, container);
                return;
            }

            PeerContainer storage = PeerContainer[message.MacID];

            // An identical snapshot leaves the stored entry alone; any difference replaces it with
            // the new one.
            if (!storage.Equals(container))
            {
                PeerContainer[message.MacID] = container;
                return;
            }
        }
    }
}
