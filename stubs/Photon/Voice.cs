// Stand-in for Photon Voice 2 (Photon.Voice, Photon.Voice.Unity, Photon.Voice.PUN; Photon's cloud is not rebuilt):
// the voice client joins an in-process voice room beside PUN's, no microphone is found and no remote voice plays.
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using Photon.Voice.Unity;
using UnityEngine;

namespace Photon.Voice
{
    /// <summary>An audio device.</summary>
    public struct DeviceInfo
    {

        /// <summary>The device's id.</summary>
        public int IDInt { get; }

        /// <summary>The device's name.</summary>
        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A list of devices that can be refreshed.</summary>
    public interface IDeviceEnumerator : IEnumerable<DeviceInfo>, System.IDisposable
    {
        void Refresh();
    }

    /// <summary>Platform services of Photon Voice.</summary>
    public static class Platform
    {
        /// <summary>The microphones of this machine: none.</summary>
        public static IDeviceEnumerator CreateAudioInEnumerator(VoiceLogger logger)
        {
            return new NoDevices();
        }

        private sealed class NoDevices : IDeviceEnumerator
        {
            public void Refresh()
            {
            }

            public void Dispose()
            {
            }

            public IEnumerator<DeviceInfo> GetEnumerator()
            {
                yield break;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}

namespace Photon.Voice.Unity
{
    /// <summary>The logger of a voice connection.</summary>
    public sealed class VoiceLogger
    {
    }

    /// <summary>Records and transmits the microphone (none here: nothing is recorded).</summary>
    public class Recorder : MonoBehaviour
    {
        /// <summary>Whether recorded audio is transmitted.</summary>
        public bool TransmitEnabled { get; set; }

        /// <summary>Whether the microphone is recorded.</summary>
        public bool RecordingEnabled { get; set; }

        /// <summary>The chosen microphone.</summary>
        public Photon.Voice.DeviceInfo MicrophoneDevice { get; set; }
    }
}

namespace Photon.Voice.PUN
{
    /// <summary>
    /// The voice client beside PUN. ConnectAndJoinRoom joins the voice room of PUN's current room over two frames;
    /// the primary recorder is a Recorder on the same GameObject (added if there is none).
    /// </summary>
    public class PunVoiceClient : MonoBehaviour
    {
        private static PunVoiceClient _instance;
        [SerializeField] private Recorder _primaryRecorder;
        private int _generation;

        /// <summary>The voice client; made on its own GameObject if the scene has none.</summary>
        public static PunVoiceClient Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<PunVoiceClient>();
                if (_instance == null)
                    _instance = new GameObject("PunVoiceClient").AddComponent<PunVoiceClient>();
                return _instance;
            }
        }

        /// <summary>The client of the voice connection.</summary>
        public LoadBalancingClient Client { get; } = new LoadBalancingClient();

        /// <summary>The voice client's state.</summary>
        public ClientState ClientState => Client.State;

        /// <summary>The logger of the voice connection.</summary>
        public VoiceLogger Logger { get; } = new VoiceLogger();

        /// <summary>The recorder that transmits this client's voice.</summary>
        public Recorder PrimaryRecorder
        {
            get
            {
                if (_primaryRecorder == null)
                    _primaryRecorder = GetComponent<Recorder>();
                if (_primaryRecorder == null)
                    _primaryRecorder = gameObject.AddComponent<Recorder>();
                return _primaryRecorder;
            }
            set { _primaryRecorder = value; }
        }

        /// <summary>Joins the voice room of PUN's room (Joined two frames later); false outside a PUN room.</summary>
        public bool ConnectAndJoinRoom()
        {
            if (!PhotonNetwork.InRoom || Client.IsConnected)
                return false;
            int generation = ++_generation;
            Client.State = ClientState.ConnectingToMasterServer;
            PhotonNetwork.Later(() =>
            {
                if (generation != _generation)
                    return;
                Client.State = ClientState.ConnectedToMasterServer;
                PhotonNetwork.Later(() =>
                {
                    if (generation == _generation)
                        Client.State = PhotonNetwork.InRoom ? ClientState.Joined : ClientState.ConnectedToMasterServer;
                });
            });
            return true;
        }

        /// <summary>Leaves the voice room and disconnects.</summary>
        public void Disconnect()
        {
            _generation++;
            Client.State = ClientState.Disconnected;
        }

        private void Awake()
        {
            if (_instance == null)
                _instance = this;
        }
    }

    /// <summary>The voice of a networked user (never speaking here: no remote voice).</summary>
    public class PhotonVoiceView : MonoBehaviour
    {
        /// <summary>Whether this user's voice is heard now.</summary>
        public bool IsSpeaking => false;
    }
}
