/*
 * Tests LAN peer discovery over the app's UDP socket. One test listens on a second loopback
 * address for the app's announce. The others send Signaling messages from a loopback socket to the
 * endpoint the app bound, and watch PeerManager.OnPeerJoined. The auto-connect and suppress lists
 * live on the shared ConfigManager, so tests that fill them clear them in a finally block.
 * AppSocket reads the private socket by reflection, so a test can find the endpoint the app bound
 * and see that a reset replaces it. The last test carries a LAN-added peer on into a session join
 * through NetworkBridge.COOPInvitation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using MellaRix.Configuration;
using MellaRix.Networking;
using MellaRix.Networking.NetworksBridge;
using MellaRix.Networking.PeerNetwork;
using Newtonsoft.Json;
using Xunit;

namespace MellaRix.Tests.Coop
{
    /// <summary>
    /// LAN peers through UDPNetwork. Its port is a constant of the code (3833, no setting): the tests use it. The
    /// announce target is the config's Connections.AnnounceAddress, 127.0.0.1 in tests (AppHost) unless a test sets it.
    /// </summary>
    public class LanPeerTests : CoopHost
    {
        [Fact]
        public void TheAnnounceGoesToTheConfiguredAddressWithThisPeer()
        {
            // An address of its own on the loopback network: the app's socket holds 127.0.0.1 on this port.
            var own = IPAddress.Parse("127.0.0.2");
            // The listener is bound before the announce is sent, so the datagram has a socket
            // waiting at that address and port.
            using var listener = new UdpClient();
            listener.Client.Bind(new IPEndPoint(own, UDPNetwork.Instance.Port));
            // Receive blocks for at most 5000 ms and then throws, so a missing announce fails the
            // test instead of hanging it.
            listener.Client.ReceiveTimeout = 5000;
            // This is set before LifeSignaling so that the announce is addressed to the listener
            // rather than to 127.0.0.1.
            ConfigManager.Instance.Connections.AnnounceAddress = own.ToString();

            UDPNetwork.Instance.LifeSignaling();

            IPEndPoint from = null;
            // Receive fills from with the sender's endpoint and returns the payload, which is read
            // as UTF-8 JSON of a Message.
            var announce = JsonConvert.DeserializeObject<Message>(Encoding.UTF8.GetString(listener.Receive(ref from)));
            Assert.Equal(PeerManager.Instance.LocalPeer.SourceID, announce.SourceID);
            Assert.True(announce.IsBroadCastMessage);
            Assert.Equal(Message.MessageType.Signaling, announce.Type);
        }

        [Fact]
        public void AReceivedAnnounceAddsThePeerWithTheAutoConnectOrSuppressChoiceOfTheConfig()
        {
            ConfigManager.Instance.Connections.AutoConnectConnections.AddRange(new[] { "AA-01", "CC-03" });
            ConfigManager.Instance.Connections.SuppressConnections.AddRange(new[] { "BB-02", "CC-03" });
            try
            {
                var joined = new Dictionary<string, PeerUIStatus>();
                // The new handler is combined in front of the existing delegate, so it runs first.
                // Keying by MAC means a second announce from the same MAC overwrites its entry
                // rather than adding one.
                PeerManager.Instance.OnPeerJoined = ((Peer p) => joined[p.PeerMacAddress] = p.UIStatus) + PeerManager.Instance.OnPeerJoined;
                // Port 0 lets the OS pick a free port for the sending socket.
                using var sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                // The app's socket is bound to the address routed towards the probe address: 127.0.0.1 in tests.
                var target = (IPEndPoint)AppSocket().Client.LocalEndPoint;
                foreach (string mac in new[] { "AA-01", "BB-02", "CC-03", "DD-04" })
                {
                    // Each announce gets a fresh Guid and one of the four MACs: AA-01 is only
                    // auto-connect, BB-02 only suppressed, CC-03 in both lists and DD-04 in
                    // neither.
                    byte[] bytes = new Message(Message.MessageType.Signaling, Guid.NewGuid(), Guid.Empty, "Peer " + mac, 0, "PC", mac,
                        false, false, PeerStatus.None).ToBytes();
                    sender.Send(bytes, bytes.Length, target);
                }

                // The announces are handled off the test thread, so the test waits until all four
                // peers have joined before it asserts.
                UntilThreads(() => joined.Count == 4);

                Assert.Equal(PeerUIStatus.AutoConnect, joined["AA-01"]);
                Assert.Equal(PeerUIStatus.Suppress, joined["BB-02"]);
                Assert.Equal(PeerUIStatus.Suppress, joined["CC-03"]); // suppress wins over auto-connect
                Assert.Equal(PeerUIStatus.None, joined["DD-04"]);
            }
            finally
            {
                // These Clear calls empty both lists entirely, so entries do not carry over into
                // later tests that share the config.
                ConfigManager.Instance.Connections.AutoConnectConnections.Clear();
                ConfigManager.Instance.Connections.SuppressConnections.Clear();
            }
        }

        [Fact]
        public void ANetworkResetClosesTheOldSocketAndAnnouncesStillAddPeers()
        {
            var joined = new List<string>();
            PeerManager.Instance.OnPeerJoined = ((Peer p) => joined.Add(p.PeerMacAddress)) + PeerManager.Instance.OnPeerJoined;
            UdpClient old = AppSocket();

            PeerNetworkManager.Instance.ResetP2P.Invoke(); // as the reset button of Settings > Network does

            Assert.Null(old.Client); // closed: it no longer holds the port nor receives
            using var sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            byte[] bytes = new Message(Message.MessageType.Signaling, Guid.NewGuid(), Guid.Empty, "Peer EE-05", 0, "PC", "EE-05",
                false, false, PeerStatus.None).ToBytes();
            // AppSocket is read again after the reset, because the old socket's Client is now null
            // and the new socket holds the endpoint.
            sender.Send(bytes, bytes.Length, (IPEndPoint)AppSocket().Client.LocalEndPoint);
            UntilThreads(() => joined.Contains("EE-05"));
        }

        [Fact]
        public void AnInvitationFromAnAutoConnectPeerJoinsItsSession()
        {
            StartOffline();
            Host("ABCDE"); // the other host's room on the in-process server
            // The user leaves the room just hosted and starts offline again, so that ABCDE is
            // joined below as a guest of another host.
            NetworkManager.Instance.Disconnect();
            Until(() => NetworkManager.Instance.IsDisconnected);
            StartOffline();
            // AA-01 is the MAC the host's announce carries below, which makes that host an
            // auto-connect peer.
            ConfigManager.Instance.Connections.AutoConnectConnections.Add("AA-01");
            try
            {
                Guid hostId = Guid.NewGuid();
                using var sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                byte[] bytes = new Message(Message.MessageType.Signaling, hostId, Guid.Empty, "Host", 0, "PC", "AA-01", true, false,
                    PeerStatus.None).ToBytes();
                sender.Send(bytes, bytes.Length, (IPEndPoint)AppSocket().Client.LocalEndPoint);
                // The invitation names hostId as its sender, so the test waits for that peer to be
                // registered before delivering the invitation.
                UntilThreads(() => PeerManager.Instance.GetPeer(hostId) != null);

                // The host's invitation as ManagerRPCs receives it (protobuf bytes naming the sending peer).
                var invitation = new CoopSession { SessionID = "ABCDE", HostName = "Host", PeerMacAddress = "AA-01" };
                // _peerID is private to RPC and is set by reflection, so the serialized bytes name
                // the host peer as the sender.
                typeof(RPC).GetField("_peerID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(invitation, hostId);
                using var stream = new MemoryStream();
                ProtoBuf.Serializer.Serialize<RPC>(stream, invitation);
                // Deserialize returns an RPC, and the cast requires it to come back as a
                // CoopSession.
                NetworkBridge.Instance.COOPInvitation((CoopSession)RPC.Deserialize(stream.ToArray()));

                // The join completes asynchronously, so the test waits until the user is in an
                // online room before it checks the code.
                Until(() => UserPermissions.IsInOnlineRoom);
                Assert.Equal("ABCDE", NetworkManager.Instance.RoomCode);
            }
            finally
            {
                ConfigManager.Instance.Connections.AutoConnectConnections.Clear();
            }
        }

        /// <summary>
        /// The field is read on every call, so after a reset this returns the new socket rather
        /// than a closed one.
        /// </summary>
        private static UdpClient AppSocket()
        {
            return (UdpClient)typeof(UDPNetwork).GetField("_udpClient", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(UDPNetwork.Instance);
        }
    }
}
