// Stand-in for the other clients of a Photon session (Photon's cloud is not rebuilt; this process holds one client of
// its own): the host's side, used by tests, lets another client hold a room, join or leave this client's room,
// instantiate a prefab as its app does, and send RPCs to it, and tells which RPCs of this client reached that client.
// Each answer comes on a later frame, as PUN delivers the server's events.
using System.Collections.Generic;
using Photon.Realtime;

namespace Photon.Pun.StandIn
{
    /// <summary>The other clients on the in-process server.</summary>
    public static class Server
    {
        /// <summary>Another client creates a room of this name and is its master; this client can then join it.</summary>
        public static Player HostRoom(string roomName) => PhotonNetwork.RemoteCreateRoom(roomName);

        /// <summary>Another client joins the room that this client is in (OnPlayerEnteredRoom).</summary>
        public static Player Join() => PhotonNetwork.RemoteJoin();

        /// <summary>That client leaves its room (OnPlayerLeftRoom, and OnMasterClientSwitched when it was the master).</summary>
        public static void Leave(Player player) => PhotonNetwork.RemoteLeave(player);

        /// <summary>
        /// That client calls PhotonNetwork.Instantiate (at the origin, unrotated) in its room: the object is made here
        /// from Resources, owned by that client, when this client is in that room or joins it later; it is destroyed
        /// when that client leaves.
        /// </summary>
        public static void Instantiate(Player player, string prefabName, object[] data) =>
            PhotonNetwork.RemoteInstantiate(player, prefabName, data);

        /// <summary>That client calls an RPC on its copy of a view: it runs on this client's view.</summary>
        public static void Rpc(Player sender, PhotonView view, string methodName, params object[] parameters) =>
            PhotonNetwork.RemoteRpc(sender, view, methodName, parameters);

        /// <summary>The RPCs of this client that reached that client, in order.</summary>
        public static IReadOnlyList<(string Method, object[] Args)> Received(Player player) => PhotonNetwork.Delivered(player);
    }
}
