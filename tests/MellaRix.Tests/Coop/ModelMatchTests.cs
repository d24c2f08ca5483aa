/*
 * Tests file matching for co-op sessions. FileManager.GetHash must give equal hashes for a copy
 * and a different hash for changed content. NetworkBridge.RequestFile must report failure when no
 * host peer is reachable and when the host peer leaves during a transfer. Files go in a temp
 * directory that Dispose removes after the base teardown. The leave test builds the session by
 * hand: a peer from a Signaling message, a WebRTC connection stored for it, and its invitation
 * passed through protobuf bytes before the request.
 */
using System;
using System.IO;
using System.Reflection;
using MellaRix.Networking.NetworkFile;
using MellaRix.Networking.NetworksBridge;
using MellaRix.Networking.PeerNetwork;
using Unity.WebRTC;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Coop
{
    public class ModelMatchTests : CoopHost
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own directory name
        /// from the fresh Guid.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "j14-model-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void ACopyOfTheHostsFileMatchesItsHashAndAChangedFileDoesNot()
        {
            Directory.CreateDirectory(_dir);
            // There are three files: the host's file, a byte copy of it, and one whose text
            // differs.
            string hostFile = Path.Combine(_dir, "part.xvr"), copy = Path.Combine(_dir, "copy.xvr"), changed = Path.Combine(_dir, "changed.xvr");
            File.WriteAllText(hostFile, "solid part\nendsolid part\n");
            File.Copy(hostFile, copy);
            File.WriteAllText(changed, "solid part2\nendsolid part2\n");
            string hostHash = null, copyHash = null, changedHash = null;

            // (FileManager.OnCreateFile is left out: it resolves the path through IOUtility.UNCPath, whose mpr.dll
            // call throws on the hash thread here and ends the process.)
            FileManager.Instance.GetHash(hostFile, h => hostHash = h);
            FileManager.Instance.GetHash(copy, h => copyHash = h);
            FileManager.Instance.GetHash(changed, h => changedHash = h);
            // The hash callbacks run on another thread, so the test waits until all three results
            // are set.
            UntilThreads(() => hostHash != null && copyHash != null && changedHash != null);

            // The hash must be exactly 32 lowercase hex characters.
            Assert.Matches("^[0-9a-f]{32}$", hostHash);
            Assert.Equal(hostHash, copyHash);
            Assert.NotEqual(hostHash, changedHash);
        }

        [Fact]
        public void AMissingFileRequestedWithNoHostPeerReachedFailsAtOnce()
        {
            bool? received = null;

            // No host peer exists here, so the callback has to run before RequestFile returns; the
            // assertion below reads the result at once.
            NetworkBridge.Instance.RequestFile(new FileData("/models/part.xvr", "0123456789abcdef0123456789abcdef"), ok => received = ok);

            // Assert.False on a bool? fails for null, so this also fails if the callback never
            // ran.
            Assert.False(received);
        }

        [Fact]
        public void ARequestedFileWhoseHostPeerLeavesDuringTheTransferFails()
        {
            JoinSessionOf("ABCDE", "Host");
            // The scene's file receiver, as the main scene's inspector places it.
            new GameObject("LocalFileReceiving").AddComponent<LocalFileReceiving>();
            // The host peer (as its LAN announce adds it), connected (as its negotiation stores the connection), and
            // its session invitation as ManagerRPCs receives it (protobuf bytes naming the sending peer).
            Guid hostId = Guid.NewGuid();
            // AddPeer returns the Peer object, which then keys the connection stored in
            // RtcPeerConnections.
            Peer host = PeerManager.Instance.AddPeer(new Message(Message.MessageType.Signaling, hostId, Guid.Empty, "Host", 0, "PC",
                "AA-01", true, false, PeerStatus.None));
            var configuration = new RTCConfiguration();
            var connection = new RTCPeerConnection(ref configuration);
            PeerNetworkManager.Instance.RtcPeerConnections.Add(host,
                new WebRTCConnection(host, connection, connection.CreateDataChannel("file"), connection.CreateDataChannel("rpc")));
            var invitation = new CoopSession { SessionID = "ABCDE", HostName = "Host", PeerMacAddress = "AA-01" };
            typeof(RPC).GetField("_peerID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(invitation, hostId);
            using var stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize<RPC>(stream, invitation);
            NetworkBridge.Instance.COOPInvitation((CoopSession)RPC.Deserialize(stream.ToArray()));
            bool? received = null;
            NetworkBridge.Instance.RequestFile(new FileData("/models/part.xvr", "0123456789abcdef0123456789abcdef"), ok => received = ok);
            Assert.Null(received); // waiting for the host's file

            // The assertion comes right after RemovePeer with no wait, so the pending request must
            // be failed during the removal itself.
            PeerManager.Instance.RemovePeer(host);

            Assert.False(received);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The directory exists only if the hashing test ran in this instance; Delete with true
            // also removes the files inside it.
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }
    }
}
