/*
 * Keeps Photon Voice's primary recorder in line with the saved audio settings: whether it records
 * and transmits, and which input device it uses. Start applies the stored microphone state, lists
 * the devices, then selects the saved device by name, falling back to index 0. SetMute and AddMic
 * write back to ConfigManager and save only when a value differs.
 */
using MellaRix.Configuration;

using Photon.Voice;
using Photon.Voice.PUN;
using Photon.Voice.Unity;

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace MellaRix.Audio
{
    public class VoicePUNDevices : Singleton<VoicePUNDevices>
    {

        /// <summary>
        /// Raised by AddMic only when the chosen device name differs from the saved one.
        /// </summary>
        public System.Action OnMicrophoneChanged = () => { };
        /// <summary>
        /// Display strings from ToString, kept at the same indexes as _microphones, so an index
        /// chosen from this list can be passed to AddMic.
        /// </summary>
        public List<string> MicDevices = new List<string>(); //aux list to show devices avaible
        public string CurrentMicrophoneName = ""; // the current mic name

        private PunVoiceClient _punVoiceClient;
        private List<Photon.Voice.DeviceInfo> _microphones = new List<Photon.Voice.DeviceInfo>();
        private int _currentMic;
        public int CurrentMicID => _currentMic;

        public bool Mute;

        private void Awake()
        {
            base.Awake();
            
            _punVoiceClient = GetComponentInChildren<PunVoiceClient>();
        }

        private void Start()
        {
            SetMute(ConfigManager.Instance.Audio.MicrophoneState);
            
            RecordingEnabled(!Mute);
            // Must run before GetMicID, which searches the device list filled here.
            MicDevices = GetMicDevices();
            AddMic(GetMicID());
        }

        int GetMicID()
        {
            string currentMic = ConfigManager.Instance.Audio.Microphone;
            // An empty saved name, or one that matches no current device, selects the first
            // device.
            if (currentMic == "")
                return 0;
            for (int i = 0; i < _microphones.Count; i++)
            {
                if(currentMic == _microphones[i].Name)
                    return i;
            }
            return 0;
        }

        public void Refresh()
        {
            MicDevices = GetMicDevices();
        }

        public void SetMute(bool value) 
        {
            if (ConfigManager.Instance.Audio.MicrophoneState != value)
            {
                ConfigManager.Instance.Audio.MicrophoneState = value;
                ConfigManager.SaveConfig();
            }
            // The argument means microphone on: SetMute(true) leaves Mute false and turns
            // recording and transmitting on.
            Mute = !value; 
            RecordingEnabled(!Mute);
        }   // voice input on/off

        public bool IsRecording()
        {
            return _punVoiceClient.PrimaryRecorder.RecordingEnabled && _punVoiceClient.PrimaryRecorder.TransmitEnabled;
        }

        void RecordingEnabled(bool enable)
        {
            _punVoiceClient.PrimaryRecorder.RecordingEnabled = enable;
            _punVoiceClient.PrimaryRecorder.TransmitEnabled = enable;
        }

        public List<string> GetMicDevices()
        {
            List<string> ret = new List<string>();

            // Lists the input devices again and replaces the cached list that AddMic indexes into.
            _microphones = Platform.CreateAudioInEnumerator(_punVoiceClient.Logger).ToList();
            
            foreach (var device in _microphones)
            {
                ret.Add(device.ToString());
            }
            return ret;
        }

        public void AddMic(int id)
        {
            if (_microphones.Count == 0)
            {
                return;
            }
            // An id past the end, such as 3 with two devices, falls back to 0.
            if (_microphones.Count - 1 < id)
                id = 0;
            _currentMic = id;
            CurrentMicrophoneName = _microphones[id].Name;
            if (ConfigManager.Instance.Audio.Microphone != CurrentMicrophoneName)
            {
                ConfigManager.Instance.Audio.Microphone = CurrentMicrophoneName;
                OnMicrophoneChanged.Invoke();
                ConfigManager.SaveConfig();
            }
            _punVoiceClient.PrimaryRecorder.MicrophoneDevice = _microphones[id];
        }
    }
}
