// Stand-in for Photon PUN (Photon's cloud is not rebuilt): PhotonNetwork with offline mode and a "server" that lives
// in this process only. Nothing goes to a network: address, port and region are only held. Online, callbacks come
// on later frames through PhotonHandler (a DontDestroyOnLoad MonoBehaviour made on demand), as PUN delivers them
// when the server answers; offline mode answers at once, as PUN does. Rooms made by CreateRoom are kept in a
// static registry, so this process can join them by name; any other room does not exist. The other clients'
// instantiations are kept in their room and reach this client as PUN's instantiation events do.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Photon.Pun
{
    /// <summary>PUN's settings asset.</summary>
    public class ServerSettings
    {
        /// <summary>The connection settings that ConnectUsingSettings uses.</summary>
        public AppSettings AppSettings = new AppSettings();
    }

    /// <summary>The main class of PUN: connection, matchmaking, instantiation and RPCs.</summary>
    public static class PhotonNetwork
    {
        private sealed class RoomEntry
        {
            public byte MaxPlayers;
            public int LastActorNumber;
            /// <summary>The other clients in the room (see StandIn.Server).</summary>
            public readonly List<Player> Others = new List<Player>();
            /// <summary>The other clients' instantiations, kept for the clients that join later.</summary>
            public readonly List<Instantiation> Instantiations = new List<Instantiation>();
        }

        private sealed class Instantiation
        {
            public Player Owner;
            public string PrefabName;
            public object[] Data;
            public int Timestamp;
        }

        private static readonly Dictionary<Player, List<(string Method, object[] Args)>> _delivered =
            new Dictionary<Player, List<(string Method, object[] Args)>>();

        private static readonly Dictionary<string, RoomEntry> _rooms = new Dictionary<string, RoomEntry>();
        private static readonly List<object> _callbackTargets = new List<object>();
        private static readonly List<GameObject> _instantiated = new List<GameObject>();
        private static readonly Queue<Action> _pending = new Queue<Action>();
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        private static bool _offlineMode;
        private static int _generation;

        static PhotonNetwork()
        {
            PhotonPeer.RegisterType(typeof(Vector3), (byte)'V', o => Floats(((Vector3)o).x, ((Vector3)o).y, ((Vector3)o).z),
                b => new Vector3(Float(b, 0), Float(b, 1), Float(b, 2)));
            PhotonPeer.RegisterType(typeof(Quaternion), (byte)'Q',
                o => Floats(((Quaternion)o).x, ((Quaternion)o).y, ((Quaternion)o).z, ((Quaternion)o).w),
                b => new Quaternion(Float(b, 0), Float(b, 1), Float(b, 2), Float(b, 3)));
            PhotonPeer.RegisterType(typeof(Player), (byte)'P', o => BitConverter.GetBytes(((Player)o).ActorNumber),
                b => CurrentRoom?.GetPlayer(BitConverter.ToInt32(b, 0)));
            UnityEngine.StandIn.Player.AfterReset += Reset;
        }

        /// <summary>PUN's settings.</summary>
        public static ServerSettings PhotonServerSettings { get; } = new ServerSettings();

        /// <summary>The client under PUN.</summary>
        public static LoadBalancingClient NetworkingClient { get; } = new LoadBalancingClient();

        /// <summary>The version string that keeps clients apart.</summary>
        public static string GameVersion { get; set; }

        /// <summary>Sends per second.</summary>
        public static int SendRate { get; set; } = 30;

        /// <summary>OnPhotonSerializeView calls per second.</summary>
        public static int SerializationRate { get; set; } = 10;

        /// <summary>The player of this client (actor number -1 outside a room).</summary>
        public static Player LocalPlayer => NetworkingClient.LocalPlayer;

        /// <summary>The room this client is in, or null.</summary>
        public static Room CurrentRoom { get; private set; }

        /// <summary>The master client of the current room, or null.</summary>
        public static Player MasterClient => CurrentRoom?.GetPlayer(CurrentRoom.MasterClientId);

        /// <summary>Whether the client is in a room.</summary>
        public static bool InRoom => NetworkClientState == ClientState.Joined;

        /// <summary>Whether this client is the master client (always in offline mode).</summary>
        public static bool IsMasterClient =>
            _offlineMode || (CurrentRoom != null && CurrentRoom.MasterClientId == LocalPlayer.ActorNumber);

        /// <summary>The client's state; offline mode is "on master" or "joined".</summary>
        public static ClientState NetworkClientState =>
            _offlineMode ? (CurrentRoom != null ? ClientState.Joined : ClientState.ConnectedToMasterServer) : NetworkingClient.State;

        /// <summary>Whether a connection is made or being made (always in offline mode).</summary>
        public static bool IsConnected => _offlineMode || NetworkingClient.IsConnected;

        /// <summary>Whether the client is connected and between operations (always in offline mode).</summary>
        public static bool IsConnectedAndReady => _offlineMode || NetworkingClient.IsConnectedAndReady;

        /// <summary>The address of the server that the client is on.</summary>
        public static string ServerAddress =>
            !_offlineMode && NetworkingClient.IsConnected
                ? PhotonServerSettings.AppSettings.Server + ":" + PhotonServerSettings.AppSettings.Port
                : "<not connected>";

        /// <summary>The server's time in milliseconds (this process's clock).</summary>
        public static int ServerTimestamp => (int)_clock.ElapsedMilliseconds;

        /// <summary>The server's time in seconds; Time.time in offline mode.</summary>
        public static double Time => _offlineMode ? UnityEngine.Time.time : (uint)ServerTimestamp / 1000.0;

        /// <summary>
        /// Offline mode: no connection, rooms made locally. Setting it answers OnConnectedToMaster at once;
        /// clearing it leaves the offline room (destroying what was instantiated in it).
        /// </summary>
        public static bool OfflineMode
        {
            get { return _offlineMode; }
            set
            {
                if (value == _offlineMode)
                    return;
                if (value && NetworkingClient.IsConnected)
                {
                    Debug.LogError("Can't start OFFLINE mode while connected!");
                    return;
                }

                _generation++;
                if (CurrentRoom != null)
                    ClearRoom();
                _offlineMode = value;
                NetworkingClient.SetState(ClientState.Disconnected, PeerStateValue.Disconnected);
                if (value)
                    Notify<IConnectionCallbacks>(c => c.OnConnectedToMaster());
            }
        }

        /// <summary>Registers an object for the callback interfaces it implements.</summary>
        public static void AddCallbackTarget(object target)
        {
            if (!_callbackTargets.Contains(target))
                _callbackTargets.Add(target);
        }

        /// <summary>Unregisters a callback target.</summary>
        public static void RemoveCallbackTarget(object target)
        {
            _callbackTargets.Remove(target);
        }

        /// <summary>
        /// Connects to the in-process master server with the held settings: OnConnected on the next frame,
        /// OnConnectedToMaster on the one after. Ends offline mode.
        /// </summary>
        public static bool ConnectUsingSettings()
        {
            if (NetworkingClient.IsConnected)
            {
                Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " +
                                 NetworkingClient.State);
                return false;
            }

            if (_offlineMode)
            {
                OfflineMode = false;
                Debug.LogWarning("ConnectUsingSettings() disabled the offline mode. No longer offline.");
            }

            AppSettings settings = PhotonServerSettings.AppSettings;
            NetworkingClient.AppId = settings.AppIdRealtime;
            _generation++;
            NetworkingClient.SetState(settings.UseNameServer ? ClientState.ConnectingToNameServer : ClientState.ConnectingToMasterServer,
                PeerStateValue.Connecting);
            Step(() =>
            {
                NetworkingClient.SetState(ClientState.Authenticating, PeerStateValue.Connected);
                Notify<IConnectionCallbacks>(c => c.OnConnected());
                Step(() => ArriveOnMaster());
            });
            return true;
        }

        /// <summary>
        /// Disconnects: OnLeftRoom (if in a room) and OnDisconnected(DisconnectByClientLogic) on the next frame;
        /// in offline mode, at once.
        /// </summary>
        public static void Disconnect()
        {
            if (_offlineMode)
            {
                OfflineMode = false;
                Notify<IConnectionCallbacks>(c => c.OnDisconnected(DisconnectCause.DisconnectByClientLogic));
                return;
            }

            ClientState state = NetworkingClient.State;
            if (state == ClientState.PeerCreated || state == ClientState.Disconnected || state == ClientState.Disconnecting)
                return;
            _generation++;
            NetworkingClient.SetState(ClientState.Disconnecting, PeerStateValue.Disconnecting);
            Step(() =>
            {
                bool wasInRoom = CurrentRoom != null;
                ClearRoom();
                NetworkingClient.SetState(ClientState.Disconnected, PeerStateValue.Disconnected);
                if (wasInRoom)
                    Notify<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                Notify<IConnectionCallbacks>(c => c.OnDisconnected(DisconnectCause.DisconnectByClientLogic));
            });
        }

        /// <summary>
        /// Creates a room with this client as master (OnCreatedRoom, OnJoinedRoom). A null name gets a generated
        /// one online. Offline, the room is made at once.
        /// </summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null)
        {
            byte maxPlayers = roomOptions?.MaxPlayers ?? 0;
            if (_offlineMode)
                return EnterOfflineRoom(roomName, maxPlayers, true);
            if (!CanMatchmake("CreateRoom"))
                return false;
            string name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
            NetworkingClient.State = ClientState.Joining;
            Step(() =>
            {
                _rooms[name] = new RoomEntry { MaxPlayers = maxPlayers };
                GoToGameServer(name, true);
            });
            return true;
        }

        /// <summary>
        /// Joins a room of the in-process server by name (OnJoinedRoom); a room this process does not hold fails
        /// with OnJoinRoomFailed(GameDoesNotExist). Offline, a room is made at once.
        /// </summary>
        public static bool JoinRoom(string roomName)
        {
            if (_offlineMode)
                return EnterOfflineRoom(roomName, 0, false);
            if (string.IsNullOrEmpty(roomName))
            {
                Debug.LogError("JoinRoom failed. A roomname is required.");
                return false;
            }

            if (!CanMatchmake("JoinRoom"))
                return false;
            NetworkingClient.State = ClientState.Joining;
            Step(() =>
            {
                if (!_rooms.ContainsKey(roomName))
                {
                    NetworkingClient.State = ClientState.ConnectedToMasterServer;
                    Notify<IMatchmakingCallbacks>(c => c.OnJoinRoomFailed(ErrorCode.GameDoesNotExist, "Game does not exist"));
                    return;
                }

                GoToGameServer(roomName, false);
            });
            return true;
        }

        /// <summary>
        /// Leaves the room: what was instantiated in it is destroyed, OnLeftRoom comes, then the client is back on
        /// the master server (OnConnectedToMaster). Offline, at once.
        /// </summary>
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (CurrentRoom == null)
            {
                Debug.LogWarning("PhotonNetwork.CurrentRoom is null. You don't have to call LeaveRoom() when you're not in one. State: " +
                                 NetworkClientState);
                return false;
            }

            if (_offlineMode)
            {
                ClearRoom();
                Notify<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                Notify<IConnectionCallbacks>(c => c.OnConnectedToMaster());
                return true;
            }

            NetworkingClient.State = ClientState.Leaving;
            Step(() =>
            {
                ClearRoom();
                NetworkingClient.State = ClientState.ConnectingToMasterServer;
                Notify<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                Step(() => ArriveOnMaster());
            });
            return true;
        }

        /// <summary>
        /// Instantiates a prefab of Resources with its PhotonViews owned by this client (ViewIDs, instantiation
        /// data and group set before the object wakes), then calls OnPhotonInstantiate on its components.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (CurrentRoom == null)
            {
                Debug.LogError("Can not Instantiate before the client joined/created a room. State: " + NetworkClientState);
                return null;
            }

            GameObject prefab = NetworkPrefab(prefabName);
            return prefab == null ? null : Spawn(prefab, LocalPlayer, position, rotation, group, (object[])PhotonPeer.RoundTrip(data), ServerTimestamp);
        }

        /// <summary>A prefab of Resources that holds a PhotonView, or null (logged).</summary>
        private static GameObject NetworkPrefab(string prefabName)
        {
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            if (prefab == null)
            {
                Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify that it is in a Resources folder.");
                return null;
            }

            if (prefab.GetComponent<PhotonView>() == null)
            {
                Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects with a PhotonView component. This prefab does not have one: " +
                               prefabName);
                return null;
            }

            return prefab;
        }

        /// <summary>
        /// Instantiates a prefab with its PhotonViews owned by a player (ViewIDs, instantiation data and group set
        /// before the object wakes), then calls OnPhotonInstantiate on its components with that player as sender.
        /// </summary>
        private static GameObject Spawn(GameObject prefab, Player owner, Vector3 position, Quaternion rotation, byte group,
            object[] instantiationData, int timestamp)
        {
            bool wasActive = prefab.activeSelf;
            if (wasActive)
                prefab.SetActive(false);
            GameObject instance;
            try
            {
                instance = UnityEngine.Object.Instantiate(prefab, position, rotation);
            }
            finally
            {
                if (wasActive)
                    prefab.SetActive(true);
            }

            PhotonView[] views = instance.GetComponentsInChildren<PhotonView>(true);
            foreach (PhotonView view in views)
                view.SetUpInstantiated(owner.ActorNumber, instantiationData, group);
            _instantiated.Add(instance);
            if (wasActive)
                instance.SetActive(true);

            var info = new PhotonMessageInfo(owner, timestamp, views[0]);
            foreach (MonoBehaviour behaviour in instance.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (behaviour is IPunInstantiateMagicCallback callback)
                    callback.OnPhotonInstantiate(info);
            }

            return instance;
        }

        /// <summary>
        /// Sends an RPC: its arguments go through Photon's serialisation, and it runs here when its target includes
        /// this client (through the server, i.e. on the next frame, for the ...ViaServer targets online).
        /// </summary>
        internal static void RpcSend(PhotonView view, string methodName, RpcTarget? target, Player player, object[] parameters)
        {
            object[] args = (object[])PhotonPeer.RoundTrip(parameters ?? new object[0]);
            if (CurrentRoom == null)
                Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
            var sender = LocalPlayer;
            int timestamp = ServerTimestamp;
            if (CurrentRoom != null && !_offlineMode)
            {
                foreach (Player other in CurrentRoom.Players.Values)
                {
                    if (!other.IsLocal && (player != null ? player == other
                            : target.HasValue && (target != RpcTarget.MasterClient || other.ActorNumber == CurrentRoom.MasterClientId)))
                        Delivered(other).Add((methodName, args));
                }
            }

            if (player != null)
            {
                if (player.IsLocal)
                    view.ExecuteRpc(methodName, args, sender, timestamp);
                return;
            }

            switch (target)
            {
                case RpcTarget.All:
                case RpcTarget.AllBuffered:
                    view.ExecuteRpc(methodName, args, sender, timestamp);
                    break;
                case RpcTarget.AllViaServer:
                case RpcTarget.AllBufferedViaServer:
                    Room room = CurrentRoom;
                    if (_offlineMode || room == null)
                    {
                        view.ExecuteRpc(methodName, args, sender, timestamp);
                        break;
                    }

                    Later(() =>
                    {
                        if (CurrentRoom == room && view != null)
                            view.ExecuteRpc(methodName, args, sender, timestamp);
                    });
                    break;
                case RpcTarget.MasterClient:
                    if (IsMasterClient)
                        view.ExecuteRpc(methodName, args, sender, timestamp);
                    break;
            }
        }

        /// <summary>Runs the callbacks that came since the last frame (called by PhotonHandler.Update).</summary>
        internal static void Dispatch()
        {
            for (int count = _pending.Count; count > 0 && _pending.Count > 0; count--)
                _pending.Dequeue()();
        }

        /// <summary>A reset engine (a new run) starts with a new client and an empty server.</summary>
        private static void Reset()
        {
            _rooms.Clear();
            _delivered.Clear();
            _callbackTargets.Clear();
            _instantiated.Clear();
            _pending.Clear();
            _offlineMode = false;
            _generation++;
            CurrentRoom = null;
            LocalPlayer.ActorNumber = -1;
            NetworkingClient.SetState(ClientState.PeerCreated, PeerStateValue.Disconnected);
        }

        /// <summary>Queues an action for the next frame.</summary>
        internal static void Later(Action action)
        {
            _pending.Enqueue(action);
            PhotonHandler.Ensure();
        }

        private static void Step(Action action)
        {
            int generation = _generation;
            Later(() =>
            {
                if (generation == _generation)
                    action();
            });
        }

        /// <summary>Another client creates a room on the server (its master) that this client can join.</summary>
        internal static Player RemoteCreateRoom(string roomName)
        {
            var entry = _rooms[roomName] = new RoomEntry();
            var host = new Player(++entry.LastActorNumber, false);
            entry.Others.Add(host);
            return host;
        }

        /// <summary>Another client joins the room that this client is in (OnPlayerEnteredRoom on the next frame).</summary>
        internal static Player RemoteJoin()
        {
            Room room = CurrentRoom;
            RoomEntry entry = _rooms[room.Name];
            var player = new Player(++entry.LastActorNumber, false);
            entry.Others.Add(player);
            Later(() =>
            {
                if (CurrentRoom != room)
                    return;
                room.Players[player.ActorNumber] = player;
                Notify<IInRoomCallbacks>(c => c.OnPlayerEnteredRoom(player));
            });
            return player;
        }

        /// <summary>
        /// Another client leaves its room (next frame): OnPlayerLeftRoom here, and OnMasterClientSwitched when it was
        /// the master (the player in the room longest becomes master); its instantiated objects are destroyed (at the
        /// frame's end) and the server forgets its instantiations.
        /// </summary>
        internal static void RemoteLeave(Player player)
        {
            foreach (RoomEntry entry in _rooms.Values)
            {
                entry.Others.Remove(player);
                entry.Instantiations.RemoveAll(i => i.Owner == player);
            }

            Room room = CurrentRoom;
            Later(() =>
            {
                if (CurrentRoom != room || !room.Players.Remove(player.ActorNumber))
                    return;
                Notify<IInRoomCallbacks>(c => c.OnPlayerLeftRoom(player));
                foreach (GameObject instance in _instantiated.FindAll(i => i != null && i.GetComponent<PhotonView>().OwnerActorNr == player.ActorNumber))
                {
                    _instantiated.Remove(instance);
                    UnityEngine.Object.Destroy(instance);
                }

                if (room.MasterClientId != player.ActorNumber)
                    return;
                room.MasterClientId = int.MaxValue;
                foreach (int actor in room.Players.Keys)
                    room.MasterClientId = Math.Min(room.MasterClientId, actor);
                Notify<IInRoomCallbacks>(c => c.OnMasterClientSwitched(MasterClient));
            });
        }

        /// <summary>
        /// Another client instantiates a prefab in its room (at the origin, unrotated): the server keeps it for the
        /// clients that join later, and it reaches this client (next frame) when this client is in that room.
        /// </summary>
        internal static void RemoteInstantiate(Player owner, string prefabName, object[] data)
        {
            var instantiation = new Instantiation
            {
                Owner = owner, PrefabName = prefabName, Data = (object[])PhotonPeer.RoundTrip(data), Timestamp = ServerTimestamp
            };
            foreach (KeyValuePair<string, RoomEntry> entry in _rooms)
            {
                if (!entry.Value.Others.Contains(owner))
                    continue;
                entry.Value.Instantiations.Add(instantiation);
                if (CurrentRoom != null && !CurrentRoom.IsOffline && CurrentRoom.Name == entry.Key)
                    Receive(CurrentRoom, instantiation);
            }
        }

        /// <summary>Another client's instantiation reaches this client on the next frame, if it is still in that room.</summary>
        private static void Receive(Room room, Instantiation instantiation)
        {
            Later(() =>
            {
                if (CurrentRoom != room || !room.Players.ContainsKey(instantiation.Owner.ActorNumber))
                    return;
                GameObject prefab = NetworkPrefab(instantiation.PrefabName);
                if (prefab != null)
                    Spawn(prefab, instantiation.Owner, Vector3.zero, Quaternion.identity, 0,
                        (object[])PhotonPeer.RoundTrip(instantiation.Data), instantiation.Timestamp);
            });
        }

        /// <summary>An RPC that another client sends to this client's copy of a view (next frame).</summary>
        internal static void RemoteRpc(Player sender, PhotonView view, string methodName, object[] parameters)
        {
            object[] args = (object[])PhotonPeer.RoundTrip(parameters ?? new object[0]);
            int timestamp = ServerTimestamp;
            Room room = CurrentRoom;
            Later(() =>
            {
                if (CurrentRoom == room && view != null)
                    view.ExecuteRpc(methodName, args, sender, timestamp);
            });
        }

        /// <summary>The RPCs of this client that reached another client.</summary>
        internal static List<(string Method, object[] Args)> Delivered(Player player)
        {
            if (!_delivered.TryGetValue(player, out var list))
                _delivered[player] = list = new List<(string Method, object[] Args)>();
            return list;
        }

        private static void ArriveOnMaster()
        {
            NetworkingClient.SetState(ClientState.ConnectedToMasterServer, PeerStateValue.Connected);
            Notify<IConnectionCallbacks>(c => c.OnConnectedToMaster());
        }

        private static bool CanMatchmake(string operation)
        {
            if (NetworkingClient.State == ClientState.ConnectedToMasterServer)
                return true;
            Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnConnectedToMaster. State: " +
                           NetworkingClient.State);
            return false;
        }

        private static void GoToGameServer(string name, bool created)
        {
            NetworkingClient.State = ClientState.ConnectingToGameServer;
            Step(() =>
            {
                if (!_rooms.TryGetValue(name, out RoomEntry entry))
                    entry = _rooms[name] = new RoomEntry();
                EnterRoom(new Room(name, entry.MaxPlayers, false), ++entry.LastActorNumber, created, entry.Others);
                foreach (Instantiation cached in entry.Instantiations)
                    Receive(CurrentRoom, cached);
            });
        }

        private static bool EnterOfflineRoom(string roomName, byte maxPlayers, bool created)
        {
            if (CurrentRoom != null)
            {
                Debug.LogError("In offline mode you still have to leave a room to enter another.");
                return false;
            }

            EnterRoom(new Room(roomName, maxPlayers, true), 1, created, new List<Player>());
            return true;
        }

        /// <summary>Enters a room with the other clients in it; its master is the player who has been in it longest.</summary>
        private static void EnterRoom(Room room, int actorNumber, bool created, List<Player> others)
        {
            LocalPlayer.ActorNumber = actorNumber;
            room.Players[actorNumber] = LocalPlayer;
            foreach (Player other in others)
                room.Players[other.ActorNumber] = other;
            room.MasterClientId = Math.Min(actorNumber, others.Count > 0 ? others[0].ActorNumber : actorNumber);
            CurrentRoom = room;
            if (!room.IsOffline)
                NetworkingClient.SetState(ClientState.Joined, PeerStateValue.Connected);
            if (created)
                Notify<IMatchmakingCallbacks>(c => c.OnCreatedRoom());
            Notify<IMatchmakingCallbacks>(c => c.OnJoinedRoom());
        }

        private static void ClearRoom()
        {
            foreach (GameObject instance in _instantiated)
            {
                if (instance != null)
                    UnityEngine.Object.Destroy(instance);
            }

            _instantiated.Clear();
            CurrentRoom = null;
            LocalPlayer.ActorNumber = -1;
        }

        private static void Notify<T>(Action<T> call)
        {
            foreach (object target in _callbackTargets.ToArray())
            {
                if (target is T callbacks)
                    call(callbacks);
            }
        }

        private static byte[] Floats(params float[] values)
        {
            var bytes = new byte[values.Length * 4];
            for (int i = 0; i < values.Length; i++)
                BitConverter.GetBytes(values[i]).CopyTo(bytes, i * 4);
            return bytes;
        }

        private static float Float(byte[] bytes, int index)
        {
            return BitConverter.ToSingle(bytes, index * 4);
        }
    }

    /// <summary>PUN's frame hook: made on demand, kept across scenes; its Update runs the queued callbacks.</summary>
    internal sealed class PhotonHandler : MonoBehaviour
    {
        private static PhotonHandler _instance;

        /// <summary>Makes the handler if there is none.</summary>
        internal static void Ensure()
        {
            if (_instance != null)
                return;
            var handlerObject = new GameObject("PhotonMono");
            _instance = handlerObject.AddComponent<PhotonHandler>();
            DontDestroyOnLoad(handlerObject);
        }

        private void Update()
        {
            PhotonNetwork.Dispatch();
        }
    }
}
