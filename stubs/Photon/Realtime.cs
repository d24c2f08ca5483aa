// Stand-in for Photon Realtime (Photon's cloud is not rebuilt): the client state, callbacks and room/player types
// that PUN's stand-in (PhotonNetwork) drives. A room lives in this process only.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    /// <summary>States of a client on its way to and from a room.</summary>
    public enum ClientState
    {
        PeerCreated,
        Authenticating,
        ConnectingToGameServer,
        Joining,
        Joined,
        Leaving,
        ConnectingToMasterServer,
        Disconnecting,
        Disconnected,
        ConnectedToMasterServer,
        ConnectingToNameServer
    }

    /// <summary>Why a client was disconnected.</summary>
    public enum DisconnectCause
    {
        None,
        ClientTimeout,
        DisconnectByServerLogic,
        DisconnectByServerReasonUnknown,
        DisconnectByClientLogic
    }

    /// <summary>Return codes of failed operations.</summary>
    public class ErrorCode
    {
        /// <summary>The room is full.</summary>
        public const int GameFull = 32765;

        /// <summary>No room of that name exists.</summary>
        public const int GameDoesNotExist = 32758;
    }

    /// <summary>Callbacks of the connection.</summary>
    public interface IConnectionCallbacks
    {
        void OnConnected();
        void OnConnectedToMaster();
        void OnDisconnected(DisconnectCause cause);
    }

    /// <summary>Callbacks of matchmaking (creating, joining and leaving rooms).</summary>
    public interface IMatchmakingCallbacks
    {
        void OnCreatedRoom();
        void OnJoinedRoom();
        void OnJoinRoomFailed(short returnCode, string message);
        void OnLeftRoom();
    }

    /// <summary>Callbacks of the lobby.</summary>
    public interface ILobbyCallbacks
    {
    }

    /// <summary>Callbacks inside a room.</summary>
    public interface IInRoomCallbacks
    {
        void OnPlayerEnteredRoom(Player newPlayer);
        void OnPlayerLeftRoom(Player otherPlayer);
        void OnMasterClientSwitched(Player newMasterClient);
    }

    /// <summary>A friend's online state (never listed here).</summary>
    public class FriendInfo
    {
    }

    /// <summary>Regions of the name server (never received here).</summary>
    public class RegionHandler
    {
    }

    /// <summary>Statistics of a lobby (never received here).</summary>
    public class TypedLobbyInfo
    {
        /// <summary>The lobby's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>A client in a room.</summary>
    public class Player
    {
        internal Player(int actorNumber, bool isLocal)
        {
            ActorNumber = actorNumber;
            IsLocal = isLocal;
        }

        /// <summary>The number of this player in its room (-1 outside a room).</summary>
        public int ActorNumber { get; internal set; }

        /// <summary>Whether this is the player of this client.</summary>
        public bool IsLocal { get; }
    }

    /// <summary>A room as listed in a lobby.</summary>
    public class RoomInfo
    {
        /// <summary>The room's name.</summary>
        public string Name { get; protected set; }
    }

    /// <summary>The room this client is in.</summary>
    public class Room : RoomInfo
    {
        internal Room(string name, byte maxPlayers, bool isOffline)
        {
            Name = name;
            MaxPlayers = maxPlayers;
            IsOffline = isOffline;
        }

        /// <summary>Whether this room was made in offline mode.</summary>
        public bool IsOffline { get; }

        /// <summary>The players by actor number.</summary>
        public Dictionary<int, Player> Players { get; } = new Dictionary<int, Player>();

        /// <summary>The room's capacity (0: no limit).</summary>
        public byte MaxPlayers { get; }

        /// <summary>The actor number of the master client.</summary>
        internal int MasterClientId { get; set; }

        /// <summary>The player of an actor number, or null.</summary>
        internal Player GetPlayer(int actorNumber)
        {
            return Players.TryGetValue(actorNumber, out Player player) ? player : null;
        }
    }

    /// <summary>Options of a room to create.</summary>
    public class RoomOptions
    {
        /// <summary>The room's capacity (0: no limit).</summary>
        public byte MaxPlayers;
    }

    /// <summary>The settings of a connection (held only: nothing goes to a network).</summary>
    public class AppSettings
    {
        public string AppIdRealtime;
        public string AppVersion;
        public bool UseNameServer = true;
        public string FixedRegion;
        public string Server;
        public int Port;
        public string ProxyServer;
        public ConnectionProtocol Protocol = ConnectionProtocol.Udp;
    }

    /// <summary>The peer of a load-balancing client.</summary>
    public class LoadBalancingPeer : PhotonPeer
    {
    }

    /// <summary>A client's state on its way between master server and rooms.</summary>
    public class LoadBalancingClient
    {
        /// <summary>The application id the client connects with.</summary>
        public string AppId { get; set; }

        /// <summary>The client's state.</summary>
        public ClientState State { get; internal set; } = ClientState.PeerCreated;

        /// <summary>The low-level peer.</summary>
        public LoadBalancingPeer LoadBalancingPeer { get; } = new LoadBalancingPeer();

        /// <summary>The player of this client.</summary>
        public Player LocalPlayer { get; } = new Player(-1, true);

        /// <summary>Whether a connection is made or being made.</summary>
        public bool IsConnected => State != ClientState.PeerCreated && State != ClientState.Disconnected;

        /// <summary>Whether the client is connected and between operations.</summary>
        public bool IsConnectedAndReady =>
            State == ClientState.ConnectedToMasterServer || State == ClientState.Joined;

        /// <summary>Sets state and peer state together.</summary>
        internal void SetState(ClientState state, PeerStateValue peerState)
        {
            State = state;
            LoadBalancingPeer.PeerState = peerState;
        }
    }
}
