/*
 * Owns the client's Photon PUN connection and room lifecycle. It connects with server settings
 * configured for the game version, then creates, joins and leaves rooms, and turns PUN callbacks
 * into the public events that other code subscribes to. Once Awake registers the object as a PUN
 * callback target, the Online property drives connecting and disconnecting. OnDisconnected
 * schedules a retry five seconds later while Online is still true, and OnMasterClientSwitched
 * drops the connection with _forcedExit set. Network objects requested through Instantiate spawn
 * at once when in a room and are also kept in a list that OnJoinedRoom replays after spawning the
 * local user, so they reappear on each join.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MellaRix.Data.Import;
using MellaRix.Networking.Server;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using MellaRix.Notification;
using MellaRix.Analytics.Report;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace MellaRix.Networking
{
    /// <summary>
    /// Implements the four PUN callback interfaces; the methods below are only called once Awake
    /// has registered the instance with PhotonNetwork.AddCallbackTarget.
    /// </summary>
    public class NetworkManager : Singleton<NetworkManager>, IMatchmakingCallbacks, IConnectionCallbacks, ILobbyCallbacks, IInRoomCallbacks
    {
        /// <summary>
        /// Raised from OnPlayerEnteredRoom and OnPlayerLeftRoom; the empty default delegate lets
        /// them be invoked without a null check.
        /// </summary>
        public event Action<Player> OnUserJoined = delegate { };
        public event Action<Player> OnUserLeft = delegate { }; 

        //Events
        public Action OnRoomCreationSuccessful = delegate { };
        /// <summary>
        /// Unlike the two events above, these are public delegate fields, so a subscriber that
        /// assigns with = replaces every other handler, and assigning null makes the next unguarded
        /// invocation throw. Failure handlers get code 0 when the PUN call was rejected locally,
        /// otherwise the server's return code.
        /// </summary>
        public Action<short, string> OnRoomCreationFailed = delegate { };
        public Action OnJoinSuccessful = delegate { };
        public Action<short, string> OnJoinFailed = delegate { };
        /// <summary>
        /// Raised only for a full room; every other join failure, including a failed random join,
        /// goes to OnJoinFailed.
        /// </summary>
        public Action<short, string> OnRoomJoinFailed = delegate { };
        public Action OnRoomLeft = delegate { };
        public Action OnConnect = delegate { };
        public Action<DisconnectCause> OnDisconnect = delegate { };

        /// <summary>
        /// Handed to ServerSettingsManager on every Connect.
        /// </summary>
        private string gameVersion = "3";

        /// <summary>
        /// Its name is the prefab name passed to PhotonNetwork.Instantiate for the local user, so
        /// it has to match a prefab PUN can load by that name.
        /// </summary>
        public GameObject UserPrefabs;

        /// <summary>
        /// Intended connection state rather than the actual one; it can stay true while
        /// disconnected, which is what lets AttemptReconnect retry.
        /// </summary>
        private bool _online = false;
        /// <summary>
        /// Set when this client drops the connection itself after a master switch, so OnLeftRoom
        /// shows no notice; cleared again by Connect.
        /// </summary>
        private bool _forcedExit = false;
        /// <summary>
        /// Every request made through Instantiate, replayed on each OnJoinedRoom; entries are only
        /// added or overwritten, never removed.
        /// </summary>
        private List<InstantiationAction> _instantiateCache = new List<InstantiationAction>();

        /// <summary>
        /// Allowed a connection (however, photon can disable automatic connecting)
        /// </summary>
        public bool IsConnected
        {
            get { return PhotonNetwork.IsConnectedAndReady; }
        }

        public bool IsDisconnected
        {
            get { return PhotonNetwork.NetworkClientState == ClientState.Disconnected; }
        }

        /// <summary>
        /// True only when the low-level peer is fully disconnected, so Online does not start a
        /// second connection while one is still opening or closing.
        /// </summary>
        private bool ReadyToConnect
        {
            get { return PhotonNetwork.NetworkingClient.LoadBalancingPeer.PeerState == PeerStateValue.Disconnected; }
        }

        /// <summary>
        /// These three states are the steps PUN passes through while moving from the master server
        /// into a room on a game server.
        /// </summary>
        public bool IsSwitchingToGameServer
        {
            get
            {
                return (PhotonNetwork.NetworkClientState == ClientState.Joining ||
                        PhotonNetwork.NetworkClientState == ClientState.ConnectingToGameServer ||
                        PhotonNetwork.NetworkClientState == ClientState.Authenticating);
            }
        }

        public bool IsRoomCodeAvailable
        {
            get
            {
                return (PhotonNetwork.CurrentRoom != null && PhotonNetwork.CurrentRoom.Name != null);
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when no room name is available.
        /// </summary>
        public string RoomCode
        { 
            get
            {
                return IsRoomCodeAvailable ? PhotonNetwork.CurrentRoom.Name : "";
            }
        }

        public bool IsOffline
        {
            get { return PhotonNetwork.OfflineMode; }
        }

        public bool Online
        {
            get { return _online; }
            set
            {
                // Connection work only happens on a real change, so setting the same value twice
                // does nothing.
                bool connectionStateChanged = _online != value; //If the new connection state is different than the old state
                _online = value; //Set the online status

                if (connectionStateChanged)
                {
                    if (_online)
                    {
                        // When the peer is still busy, _online stays true without connecting and a
                        // later AttemptReconnect can pick it up; a false result from Connect
                        // clears it again.
                        if (ReadyToConnect)
                            _online = Connect(); //Connect using baked in config
                    }
                    else
                    {
                        // Disconnect returns early when PUN is not connected, so going offline
                        // while already disconnected just records the state.
                        Disconnect(); //Disconnect
                    }
                }
            }
        }

        public void Awake()
        {
            base.Awake();

            SerializationUtility.InitializeRuntimeModel(); //Do this first
            // Without this registration none of the callback methods below are called; OnDestroy
            // undoes it.
            PhotonNetwork.AddCallbackTarget(this); //Add this script to Unity callbacks

            // Starts a background diagnostic task and returns immediately, so Awake is not delayed
            // by it.
            ProxyDebugUtility.DebugConnection(); //log proxy and websocket info that PUN can't log properly
        }

        public void Start()
        {
            // An import failure while in a room makes this client leave the room; outside a room
            // it is ignored.
            ModelImportBase.Instance.OnImportFailed += HandleFailedImport;
        }

        private void HandleFailedImport(System.Exception ex)
        {
            if (PhotonNetwork.CurrentRoom != null)
            {
                CCLogger.LogError("Exit room due to import error");
                PhotonNetwork.LeaveRoom();
            }
        }

        /// <summary>
        /// Attemps to reconnect if offline
        /// </summary>
        private void AttemptReconnect()
        {
            // Scheduled by OnDisconnected; it does nothing if the client already reconnected, was
            // taken offline through Online or Disconnect, or switched to offline mode.
            if (IsDisconnected && Online && !PhotonNetwork.OfflineMode)
                Connect();
        }

        private void OnDestroy()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void Instantiate(Action<GameObject> onCreateCallback, string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            // Passes false for onlyIfMaster, so any client in a room may spawn the object.
            AddInstantiationAction(onCreateCallback, prefabName, position, rotation, group, data, false);
        }

        private void AddInstantiationAction(Action<GameObject> onCreateCallback, string prefabName, Vector3 position,
            Quaternion rotation, byte group, object[] data, bool onlyIfMaster)
        {
            // LocalGameObject starts null; InstantiateCachedObjects records the spawned object on
            // later joins.
            InstantiationAction instantiation = new InstantiationAction(null, onCreateCallback, prefabName, position, rotation, group, data, onlyIfMaster);
            // Spawns immediately when already in a room; outside a room nothing is created yet,
            // but the request is still cached for the next join.
            InstantiateAction(instantiation);
            _instantiateCache.Add(instantiation);
        }

        private void InstantiateCachedObjects()
        {
            // Called after InstantiateUser in OnJoinedRoom, so the user's own object exists before
            // the cached objects and their callbacks run.
            for (int i = 0; i < _instantiateCache.Count; i++)
            {
                InstantiationAction instantiation = _instantiateCache[i];
                // Removes the object from the previous replay so that a rejoin does not leave two
                // copies.
                DestroyExistingObject(instantiation);
                GameObject newObject = InstantiateAction(instantiation);
                // InstantiationAction is a struct, so the copy with LocalGameObject set has to be
                // written back into the list or the change is lost; a skipped spawn stores null
                // here.
                _instantiateCache[i] = CacheNewObject(instantiation, newObject);
            }
        }

        private InstantiationAction CacheNewObject(InstantiationAction instantiation, GameObject newObject)
        {
            instantiation.LocalGameObject = newObject;
            return instantiation;
        }

        private static void DestroyExistingObject(InstantiationAction instantiation)
        {
            if (instantiation.LocalGameObject != null)
                Destroy(instantiation.LocalGameObject);
        }

        private static GameObject InstantiateAction(InstantiationAction instantiation)
        {
            GameObject newGameObject = null;
            // Reduces to !OnlyIfMaster || IsMaster: master-only requests are skipped on other
            // clients, and the result is then null.
            bool instantiationAllowed = !instantiation.OnlyIfMaster || 
                                        (instantiation.OnlyIfMaster && UserPermissions.IsMaster); //If we need to be masterclient to do this, and we are -OR- if we dont need to be a masterclient to do this
            // Outside a room the method returns null and the callback is not called.
            if (PhotonNetwork.InRoom && instantiationAllowed)
            {
                newGameObject = PhotonNetwork.Instantiate(instantiation.PrefabName, instantiation.Position, instantiation.Rotation,
                    instantiation.Group, instantiation.Data);
                // The callback runs again on every replay, each time with the new object.
                instantiation.OnCreateCallback?.Invoke(newGameObject);
            }

            return newGameObject;
        }

        /// <summary>
        /// Held in _instantiateCache by value, so changes made to a copy do not reach the list.
        /// </summary>
        private struct InstantiationAction
        {
            public GameObject LocalGameObject;
            public Action<GameObject> OnCreateCallback;
            public string PrefabName;
            public Vector3 Position;
            public Quaternion Rotation;
            public byte Group;
            public object[] Data;
            public bool OnlyIfMaster;

            public InstantiationAction(GameObject localGameObject, Action<GameObject> onCreateCallback, string prefabName, Vector3 position,
                Quaternion rotation, byte group, object[] data, bool onlyIfMaster)
            {
                LocalGameObject = localGameObject;
                OnCreateCallback = onCreateCallback;
                PrefabName = prefabName;
                Position = position;
                Rotation = rotation;
                Group = group;
                Data = data;
                OnlyIfMaster = onlyIfMaster;
            }
        }

        private void InstantiateUser()
        {
            // The user's name travels as instantiation data so that other clients can read it from
            // the spawned object.
            object[] data = UserDataFactory.CreateUserData(PlayerPrefsManager.Instance.GetUserName());
            PhotonNetwork.Instantiate(UserPrefabs.name, Vector3.zero, Quaternion.identity, 0, data); //Network Instantiate user for other clients to see
        }

        public void EnterOfflineRoom()
        {
            // Refuses while connected to a real server; already being in offline mode is allowed.
            if (PhotonNetwork.IsConnected && !PhotonNetwork.OfflineMode)
            {
                CCLogger.LogError("Trying to enter offline room while connected to online server.");
                return;
            }

            PhotonNetwork.OfflineMode = true; //Launch offline mode scene
            // In offline mode PUN creates the room locally and fires OnCreatedRoom and
            // OnJoinedRoom, which spawn the user and the cached objects; OnRoomCreationSuccessful
            // is not raised for offline rooms.
            PhotonNetwork.CreateRoom(null, new RoomOptions());
        }

        public void Disconnect()
        {
            if (!PhotonNetwork.IsConnected)
                return;
            
            // Clearing Online first stops the retry that OnDisconnected schedules from
            // reconnecting.
            Online = false;
            PhotonNetwork.Disconnect(); //Disconnect
        }

        public void CreateRoom(string roomName)
        {
            // Callers must wait for a ready connection, for example via OnConnect; otherwise this
            // throws instead of reporting through OnRoomCreationFailed.
            if (!PhotonNetwork.IsConnectedAndReady) throw new Exception("Not connected!");
            RoomOptions roomOptions = new RoomOptions {MaxPlayers = (byte)UserPermissions.GetRoomMaxPlayers};
            // True only means the request was sent; the real outcome arrives later in
            // OnCreatedRoom or OnCreateRoomFailed.
            bool createRoomCallSucceeded = PhotonNetwork.CreateRoom(roomName, roomOptions);
            if (createRoomCallSucceeded)
            {
                CCLogger.LogInfo("Create room: " + roomName + " - Room Max Players: " + roomOptions.MaxPlayers);
            }
            else
            {
                CCLogger.LogError("Create room: " + roomName + " failed.");
                // Code 0 marks a local rejection, distinct from server return codes.
                OnRoomCreationFailed(0, "Create room failed locally.");
            }
        }

        public void JoinRoom(string sessionID)
        {
            if (!PhotonNetwork.IsConnectedAndReady) throw new Exception("Not connected!");
            // The server-side result arrives later in OnJoinedRoom or OnJoinRoomFailed.
            bool joinRoomCallSucceeded = PhotonNetwork.JoinRoom(sessionID);
            if (joinRoomCallSucceeded)
            {
                CCLogger.LogInfo("Join room: " + sessionID);
            }
            else
            {
                CCLogger.LogError("Join room: " + sessionID + " failed locally.");
                OnJoinFailed(0, "Join room failed locally.");
            }
        }

        /// <summary>
        /// Connect to photon then join the provided room
        /// </summary>
        /// <param name="sessionID">Name of the room to join</param>
        /// <returns></returns>
        public IEnumerator ConnectAndJoin(string sessionID)
        {
            // Must be run as a coroutine; it has no timeout, so it keeps yielding every frame
            // until the client reaches the master server.
            Online = true; //connect
            while (!PhotonNetwork.IsConnectedAndReady) yield return null; //wait for connection
            while (PhotonNetwork.NetworkClientState != ClientState.ConnectedToMasterServer) yield return null; //wait for master server
            JoinRoom(sessionID);
        }

        /// <summary>
        /// Attempt connection using the PUN config file. This also needs to connect to the MasterServer first, then a Gameserver,
        /// we just handle the connectivity details in the background.
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
           // Clearing the flag makes the next room exit count as unexpected again in OnLeftRoom.
           _forcedExit = false;
           // Must run before ConnectUsingSettings, which reads PhotonServerSettings.
           ServerSettingsManager.Instance.ConfigureServerSettings(gameVersion);

           //Double check the app settings
           CCLogger.LogInfo("Connecting to server: " +
                          PhotonNetwork.PhotonServerSettings.AppSettings.Server + ":" +
                          PhotonNetwork.PhotonServerSettings.AppSettings.Port);
            
            // The return value only says whether the attempt started; success is reported by
            // OnConnectedToMaster and failure by OnDisconnected.
            return PhotonNetwork.ConnectUsingSettings(); //Connect to do all this stuff
        }

        public string GenerateRoomCode()
        {
            string roomCode = "";

            int count = 0;
            // Draws character codes from Random.Range and keeps a letter only if it is not already
            // in the code, so the result always has five distinct characters; a repeat just costs
            // another draw.
            while (count < 5)
            {
                char letter = (char) (UnityEngine.Random.Range(65, 90));
                if (!roomCode.Contains(letter.ToString()))
                {
                    roomCode += letter;
                    count += 1;
                }
            }
            
            return roomCode;
        }

        #region IMatchmakingCallbacks

        public void OnJoinRandomFailed(short returnCode, string message)
        {
            CCLogger.LogError("OnJoinRandomFailed (" + returnCode + "): " + message);
            OnJoinFailed(returnCode, message);
        }

        public void OnJoinedRoom()
        {
            CCLogger.LogInfo($"OnJoinedRoom() called by PUN. Now this client is in {(PhotonNetwork.CurrentRoom.IsOffline ? "an offline" : ("a network (" + PhotonNetwork.ServerAddress + ")"))} room.");
            // The user is spawned before the cached objects and before OnJoinSuccessful, so
            // subscribers see a populated room.
            InstantiateUser();
            InstantiateCachedObjects();
            OnJoinSuccessful();
        }

        public void OnFriendListUpdate(List<FriendInfo> friendList)
        {
        }

        public void OnCreatedRoom()
        {
            CCLogger.LogInfo("Room created: " + PhotonNetwork.CurrentRoom?.Name);
            // Offline rooms from EnterOfflineRoom are only logged here.
            if (PhotonNetwork.CurrentRoom.IsOffline)
            {
                CCLogger.LogInfo("PhotonNetwork.CurrentRoom.IsOffline = " + PhotonNetwork.CurrentRoom.IsOffline);
            }
            else
            {
                OnRoomCreationSuccessful();
            }
        }

        public void OnCreateRoomFailed(short returnCode, string message)
        {
            CCLogger.LogError("Room creation failed: " + returnCode);
            CCLogger.LogError(message);
            OnRoomCreationFailed(returnCode, message);
        }

        public void OnJoinRoomFailed(short returnCode, string message)
        {
            // A full room gets its own notification and event; all other codes are logged and sent
            // to OnJoinFailed.
            if (returnCode == ErrorCode.GameFull)
            {
                //Room is full
                NotificationManager.Instance.ShowNotification("The room is full.", 5f);
                OnRoomJoinFailed(returnCode, message);
            }
            else
            {
                CCLogger.LogError("Joining room failed: " + returnCode);
                CCLogger.LogError(message);
                OnJoinFailed(returnCode, message);
            }
        }

        public void OnLeftRoom()
        {
            CCLogger.LogInfo("Left room");

            // Counts as unexpected only when online and not caused by this client's own disconnect
            // after a master switch.
            bool gotKickedFromRoom = !PhotonNetwork.OfflineMode && !_forcedExit && PhotonNetwork.InRoom;
            if (gotKickedFromRoom)
            {
                NotificationManager.Instance.ShowNotification("You left the room", 5f);
            }

            OnRoomLeft();
        }

        public void OnConnectedToMaster()
        {
           if (PhotonNetwork.OfflineMode)
               CCLogger.LogInfo("OnConnectedToMaster() was called by PUN in Offline Mode");
           else
               CCLogger.LogInfo("OnConnectedToMaster() was called by PUN (" + PhotonNetwork.ServerAddress + ")");
           OnConnect(); //succesfully connected to a server! tell whoever cares
        }

        public void OnDisconnected(DisconnectCause cause)
        {
            // Log disconnect message to console and analytics system
            LogDisconnectMessage(cause);
            // Subscribers are told before the retry is scheduled.
            OnDisconnect(cause);

            // Attempt to reconnect after a few seconds
            float amount = 5f;
            // AttemptReconnect decides five seconds later whether to reconnect. Invoke looks the
            // method up by name, so renaming AttemptReconnect silently stops the retry.
            Invoke("AttemptReconnect", amount);
        }

        /// <summary>
        /// Log disconnect message to console and analytics system
        /// </summary>
        /// <param name="cause"></param>
        private void LogDisconnectMessage(DisconnectCause cause)
        {
            string message = $"OnDisconnected() was called by PUN. Reason: {cause}";
            // Adds a hint for two causes; other causes keep only the base message.
            switch (cause)
            {
                case DisconnectCause.ClientTimeout:
                    message += "\nThe Client timed out trying to connect to server. Check the ip/port configuration and make sure the server application is running.";
                    break;
                case DisconnectCause.DisconnectByServerLogic:
                    message += "\nCheck the server logs for detailed information.";
                    break;
            }

            // These are normal disconnects
            if (cause == DisconnectCause.None || 
                cause == DisconnectCause.DisconnectByClientLogic)
            {
                // None and DisconnectByClientLogic count as normal and are logged as info.
                CCLogger.LogInfo(message);
            }
            else
            {
                CCLogger.LogWarning(message);
            }

            // Log unusual issues to the analytics system
            switch (cause)
            {
                case DisconnectCause.None:
                case DisconnectCause.DisconnectByClientLogic:
                    break;
                default:
                    // Every other cause is logged as an exception and also sent as a user report.
                    Debug.LogException((new Exception(message)));
                    CustomUserReport.CreateUserReport(new ReportContainer("On Disconnected", ErrorType.Exception,
                        $"{nameof(OnDisconnected)}() was called by PUN ",
                        new Dictionary<string, string>()
                        {
                            {$"{nameof(OnDisconnected)}() was called by PUN", message}
                        }, message, false, false));
                    break;
            }
        }

        public void OnConnected()
        {
        }

        public void OnRegionListReceived(RegionHandler regionHandler)
        {
        }

        public void OnCustomAuthenticationResponse(Dictionary<string, object> data)
        {
        }

        public void OnCustomAuthenticationFailed(string debugMessage)
        {
        }

        public void OnJoinedLobby()
        {
            CCLogger.LogInfo("Joined lobby.");
        }

        public void OnLeftLobby()
        {
            CCLogger.LogInfo("Left lobby.");
        }

        public void OnRoomListUpdate(List<RoomInfo> roomList)
        {
            CCLogger.LogInfo("OnRoomList Updated: room");
            for (int i = 0; i < roomList.Count; i++)
            {
                CCLogger.LogInfo("Room " + i + " :" + roomList[i].Name);
            }
        }

        public void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics)
        {
            CCLogger.LogInfo("Lobby statistic update: ");
            for (int i = 0; i < lobbyStatistics.Count; i++) {
                CCLogger.LogInfo("Lobby statistic " + i + " :" + lobbyStatistics[i].Name);
            }
        }

        #endregion

        #region IInRoomCallbacks

        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            // PUN raises this for remote players only, so OnUserJoined never fires for the local
            // user.
            OnUserJoined(newPlayer);
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            OnUserLeft(otherPlayer);
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
            CCLogger.LogInfo("Master client disconnected. Disconnecting this user...");
            // Any master switch makes this client leave too. _forcedExit suppresses the left-room
            // notice, and because Online stays true, OnDisconnected still schedules a reconnect.
            _forcedExit = true;
            PhotonNetwork.Disconnect(); //disconnect this client since the master client disconnected
        }

        #endregion
    }
}
