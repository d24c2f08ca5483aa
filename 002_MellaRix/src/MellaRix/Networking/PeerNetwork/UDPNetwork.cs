using AOT;
using Newtonsoft.Json;
using System;
using System.Net.Sockets;
using System.Net;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace MellaRix.Networking.PeerNetwork
{
    /// <summary>
    /// handles local-peer network connectivity 
    /// </summary>
    public class UDPNetwork : Singleton<UDPNetwork>
    {
        private readonly Queue<Message> _messageQueue = new Queue<Message>();
        private readonly object _queueLock = new object();
        private UdpClient _udpClient = new UdpClient();
        private System.Net.IPAddress _mainIPAddress;

        public int Port
        {
            get { return PORT; }
            protected set { }
        }

        public float TimeoutPeriod
        {
            get { return FIXED_TIMEOUT_PERIOD; }
            protected set { }
        }

        public Message SignalingMessage { get; set; }

        // constants
        private const int PORT = 3833;
        private const float FIXED_TIMEOUT_PERIOD = 15.0f;
        public const float FIXED_UPDATE_PERIOD = 5;

        // stopwatch for UpdateLoop frequency control
        private float _nextUpdateLoop;

        #region LifeCycle

        private void Awake() 
        {

            base.Awake();
            _nextUpdateLoop = FIXED_UPDATE_PERIOD;
            
        }
        
        private void Start()
        {
            Singleton<PeerNetwork.PeerNetworkManager>.Instance.ResetP2P += NewUDPClient;

            NewUDPClient();
        }

        private void NewUDPClient()
        {
            // Replaced before closing, as in OnDestroy: the old client's pending receive must not receive again.
            UdpClient oldClient = _udpClient;
            _udpClient = new UdpClient();
            oldClient.Close();

            if (UserPermissions.IsAndroid)
            {
                _mainIPAddress = System.Net.IPAddress.Any;
            }
            else
            {
                System.Net.IPAddress.TryParse(Singleton<LocalIPAddress>.Instance.GetIPAddress(), out _mainIPAddress);
            }

            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _udpClient.Client.Bind(new IPEndPoint(_mainIPAddress, PORT));

            try
            {
                _udpClient.BeginReceive(new AsyncCallback(OnReceivedDatagram), _udpClient);
            }
            catch (Exception ex)
            {
                CCLogger.LogError("UDP Network Error (P2P): " + ex);
            }


            LifeSignaling();
        }
        

        private void Update()
        {
            UpdateNetwork();
            ProcessMessageQueue();

        }

        private void OnDestroy()
        {
            // Cleared before closing: closing completes the pending receive, whose callback must not receive again.
            UdpClient udpClient = _udpClient;
            _udpClient = null;
            udpClient.Close();
            udpClient.Dispose();
        }
        #endregion

        private void UpdateNetwork()
        {
            if (Time.realtimeSinceStartup < _nextUpdateLoop) return;

            UpdateNextLoop();

            // anounce the current peer to the local network
            LifeSignaling();

            // remove peers that didn't give a signal in a while
            Singleton<PeerManager>.Instance.CheckPeerTimeOut();
        }

        /// <summary>
        /// Calculate the next time that the update loop should run.
        /// </summary>
        private void UpdateNextLoop()
        {
            _nextUpdateLoop = Time.realtimeSinceStartup + FIXED_UPDATE_PERIOD;
        }


        /// <summary>
        /// Sends a message to signal the local peers that this peer exists.
        /// </summary>
        public void LifeSignaling()
        {
            SignalingMessage.Status = Singleton<PeerManager>.Instance.LocalPeer.Status;


            if (UserPermissions.IsMaster)
            {
                SignalingMessage.IsInCoop = UserPermissions.IsInOnlineRoom;
                SignalingMessage.IsCoopFile = Singleton<NetworkFile.FileManager>.Instance.GetFileData != null;
            }

            Send(SignalingMessage, "LifeSignal sending failed - ");
        }

        /// <summary>
        /// Sends a message to all peers in the local network.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"><For debug only!
        /// You can pass additonal description along an exception in case network message sending fails.></param>
        public void Send(Message message, string exception = "")
        {
            byte[] sendBytes = message.ToBytes();

            try
            {
                IPEndPoint target = new IPEndPoint(System.Net.IPAddress.Parse(Configuration.ConfigManager.Instance.Connections.AnnounceAddress), PORT);
                _udpClient.Send(sendBytes, sendBytes.Length, target);
            }         
            catch (Exception ex)
            {
                CCLogger.LogError((exception + ex.Message));
            }
        }


        /// <summary>
        /// Called when the UdpClient receives a datagram (udp broadcast).
        /// </summary>
        /// <param name="res"></param>
        private void OnReceivedDatagram(IAsyncResult res)
        {
            UdpClient client = (UdpClient)res.AsyncState;
            try
            {
                if (client == _udpClient && _mainIPAddress != null)
                {
                    IPEndPoint source = new IPEndPoint(_mainIPAddress, PORT);

                    // EndReceive ends the asynchronous request and provides the received message.
                    byte[] data = client.EndReceive(res, ref source);
                    string message = Encoding.UTF8.GetString(data);

                    ParseMessage(message, source);
                }
            }
            catch (Exception ex)
            {
#if !UNITY_STANDALONE
                Debug.LogError(ex);
#endif
            }
            finally
            {
                // Start waiting for another datagram (udp broadcast). 
                // Because this callback is always executed in a separate thread 
                // it wont block anything. OnDestroy or a reset may close the client meanwhile: then its receiving ends.
                if (client == _udpClient)
                {
                    try
                    {
                        client.BeginReceive(new AsyncCallback(OnReceivedDatagram), client);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }
        }

        private void EnqueueMessage(Message message)
        {
            lock (_queueLock)
            {
                _messageQueue.Enqueue(message);
            }
        }

        /// <summary>
        /// Returns true if the specified message has been sent by the local peer or
        /// the destination ID of the message does not match the ID of the local peer.
        /// </summary>
        /// <param name="message">The message to be checked.</param>
        /// <returns></returns>
        private bool IgnoreMainBroadcast(Message message)
        {
            if (message.SourceID.Equals(Singleton<PeerManager>.Instance.LocalPeer.SourceID)) return true;

            if (!message.DestinationID.Equals(Singleton<PeerManager>.Instance.LocalPeer.SourceID) && !message.IsBroadCastMessage) return true;

            return false;
        }

        private void ParseMessage(string msgString, IPEndPoint source)
        {
            if (!UserPermissions.Transmission) return;

            Message message = JsonConvert.DeserializeObject<Message>(msgString);

            // Always block messages that are from the local peer.
            if (IgnoreMainBroadcast(message)) return;

            if (message.MacID == null || message.MacID == "")
            {
                Debug.LogError("MacAddresse == null");
                return;
            }

            switch (message.Type)
            {
                case Message.MessageType.Signaling:
                    message = JsonConvert.DeserializeObject<SignalingMessage>(msgString);

                    Singleton<PeerManager>.Instance.PeerSignalingMessage((SignalingMessage)message);
                    break;
                case Message.MessageType.WebRTCSessionDescription:
                    message = JsonConvert.DeserializeObject<WebRTCSessionDescriptionMessage>(msgString);
                    break;
                case Message.MessageType.IceCandidate:
                    message = JsonConvert.DeserializeObject<IceCandidateMessage>(msgString);
                    break;
                case Message.MessageType.FilePath:
                    message = JsonConvert.DeserializeObject<FilePathMessage>(msgString);
                    break;
            }

            message.SetSourceEndPoint(source);
            EnqueueMessage(message);
        }

        private void ProcessMessageQueue()
        {
            lock (_queueLock)
            {
                while (_messageQueue.Count > 0)
                {
                    var message = _messageQueue.Dequeue();
                    ProcessMessage(message);
                }
            }
        }

        private void ProcessMessage(Message message)
        {
            var sourcePeer = Singleton<PeerManager>.Instance.AddPeer(message);

            if (!UserPermissions.IsLocalCollectionAllowed(sourcePeer))
            {
                return;
            }

            PeerSynchronization(sourcePeer, message);

            switch (message.Type)
            {
                case Message.MessageType.WebRTCSessionDescription:
                    if (!PeerNetworkManager.Instance.RtcPeerConnections.ContainsKey(sourcePeer))
                    {
                        PeerNetworkManager.Instance.Negotiations[sourcePeer.SourceID].OnWebRTCSessionDescriptionReceived(message as WebRTCSessionDescriptionMessage);
                    }
                    break;
                case Message.MessageType.IceCandidate:
                    if (!PeerNetworkManager.Instance.RtcPeerConnections.ContainsKey(sourcePeer))
                    {
                        PeerNetworkManager.Instance.Negotiations[sourcePeer.SourceID].OnIceCandidateReceived(message as IceCandidateMessage);
                    }
                    break;
            }
        }

        private void PeerSynchronization(Peer sourcePeer, Message message) 
        {
            if (!PeerNetworkManager.Instance.IsPeerConnected(sourcePeer)) return;
            if (UserPermissions.IsInOnlineRoom && Singleton<NetworkFile.FileManager>.Instance.GetFileData != null) return;

            if (!UserPermissions.IsPeerHost && message.IsInCoop)
            {
                if (!UserPermissions.IsInOnlineRoom)
                {
                    Singleton<NetworksBridge.NetworkBridge>.Instance.OnRequestRoomCodeFromHost(sourcePeer);
                }
                else if (message.IsCoopFile)
                {
                    Singleton<NetworksBridge.NetworkBridge>.Instance.OnRequestRoomCodeFromHost(sourcePeer);
                }
            }

        }
    }
}
