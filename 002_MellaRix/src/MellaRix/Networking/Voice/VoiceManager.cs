/*
 * Keeps the Photon Voice client in a room while the main session is in an online room.
 * NetworkManager's join and disconnect events set the desired state. Update reconnects or
 * disconnects the voice client whenever its state drifts from that desired state.
 */
using Photon.Pun;
using Photon.Realtime;
using Photon.Voice.PUN;
using System.Collections;
using UnityEngine;

namespace MellaRix.Networking.Voice
{
    [RequireComponent(typeof(PunVoiceClient))]
    public class VoiceManager : Singleton<VoiceManager>
    {
        public PunVoiceClient VoiceNetwork { get; private set; }

        /// <summary>
        /// Desired voice state: set by Connect and cleared by Disconnect.
        /// </summary>
        private bool _shouldConnect = false;

        public bool IsConnected
        {
            get { return VoiceNetwork.Client.IsConnected; }
            protected set { }
        }

        protected void Awake()
        {
            base.Awake();
            VoiceNetwork = GetComponent<PunVoiceClient>();
            Singleton<NetworkManager>.Instance.OnJoinSuccessful += Connect;
            Singleton<NetworkManager>.Instance.OnDisconnect += Disconnect;
        }

        private void Update()
        {
            // Reconnects only from Disconnected and disconnects only from ConnectedToMasterServer;
            // transitional states are left alone.
            if (_shouldConnect && VoiceNetwork.ClientState == ClientState.Disconnected)
                Connect();
            else if (!_shouldConnect && VoiceNetwork.ClientState == ClientState.ConnectedToMasterServer)
                Disconnect(DisconnectCause.None);
        }

        public void Connect()
        {
            if (UserPermissions.IsInOnlineRoom)
            {
                StartCoroutine(SetMicrophoneStateOnStart());
                _shouldConnect = true;
                VoiceNetwork.ConnectAndJoinRoom();
            }
        }

        /// <summary>
        /// The cause parameter is unused; it gives the method the signature needed to subscribe to
        /// OnDisconnect.
        /// </summary>
        void Disconnect(DisconnectCause cause = DisconnectCause.None)
        {
            _shouldConnect = false;
            if (VoiceNetwork.Client.IsConnected)
                VoiceNetwork.Disconnect();
        }

        private IEnumerator SetMicrophoneStateOnStart()
        {
            // Waits until the voice client has joined and has a primary recorder.
            while (VoiceNetwork.ClientState != ClientState.Joined)
                yield return null;
            while (VoiceNetwork.PrimaryRecorder == null)
                yield return null;
        }
    }
}
