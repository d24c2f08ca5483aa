/*
 * Keeps the voice recorder's microphone list up to date, switches its input device, and mutes or
 * unmutes the microphone and the other users' voice audio. Every frame, Update compares cached and
 * current microphone counts; on a change it rebuilds the display names and raises
 * OnMicrophoneListChanged. A UI can then fill a dropdown with SetMicrophoneDevices and report the
 * choice back through ChangeMicrophoneValue. Selection indices refer to
 * SoundSettings.MicrophoneList, so the names list and that list must stay in the same order. Start
 * caches the voice client that the other members use.
 */
using MellaRix.Configuration;
using MellaRix.Networking;
using Photon.Voice;
using Photon.Voice.PUN;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix
{
    public class SoundDeviceSettings : Singleton<SoundDeviceSettings>
    {
        /// <summary>
        /// This is the microphone count seen at the last rebuild. Starting at 0 means the first
        /// frame with any microphone triggers a rebuild.
        /// </summary>
        private int _recorderCount = 0;
        private List<AudioSource> _audioSources;
        private PunVoiceClient _photonPunVoiceClient;
        private IDeviceEnumerator _microphoneEnumerator;
        private List<DeviceInfo> _microphones;
        private List<string> _microphoneDeviceNames = new List<string>();

        private bool _initialized = false;

        public UnityEvent OnMicrophoneListChanged = new UnityEvent();
        public DropdownValueChanged OnMicrophoneSelectionChanged = new DropdownValueChanged();
        public UnityEvent<bool> OnMuteStateChanged = new UnityEvent<bool>();

        /// <summary>
        /// Index of the selected microphone in the names list, -1 until a device is chosen.
        /// </summary>
        public int CurrentValue { get; private set; } = -1;
        public bool IsSpeakerEnabled { get; private set; } = true;

        public bool IsRecorderEnabled
        {
            get
            {
                // The recorder counts as enabled only when both transmitting and recording are on;
                // without a client or recorder it is false.
                if (_photonPunVoiceClient == null)
                {
                    return false;
                }
                if (_photonPunVoiceClient.PrimaryRecorder == null)
                {
                    return false;
                }
                return _photonPunVoiceClient.PrimaryRecorder.TransmitEnabled &&
                       _photonPunVoiceClient.PrimaryRecorder.RecordingEnabled;
            }
        }

        /// <summary>
        /// Each read rebuilds _audioSources from the AudioSource on every network user's voice
        /// character, then reports whether any were found. The mute methods rely on that side
        /// effect.
        /// </summary>
        private bool GetAudioSource
        {
            get
            {
                _audioSources = new List<AudioSource>();
                foreach (IUser networkUser in NetworkUserManager.Instance.NetworkUsers)
                {
                    _audioSources.Add(networkUser.VoiceCharacter.GetComponent<AudioSource>());
                }

                return _audioSources.Count > 0;
            }
        }

        private void Start()
        {
            _photonPunVoiceClient = PunVoiceClient.Instance;
        }

        private void Update()
        {
            if (IsChangeRecordingDevices())
            {
                UpdateRecordingDevices();
            }
        }

        private void UpdateRecordingDevices()
        {
            _microphoneEnumerator.Refresh();
            _recorderCount = SoundSettings.MicrophoneCount();
            UpdateMicrophoneDevices();
            OnMicrophoneListChanged.Invoke();
        }

        private bool IsChangeRecordingDevices()
        {
            // The audio input enumerator is disposed and recreated on every frame's check, so the
            // previous instance is released before the field is replaced.
            _microphoneEnumerator?.Dispose();
            _microphoneEnumerator =
                Platform.CreateAudioInEnumerator(_photonPunVoiceClient.Logger);
            // A rebuild is triggered when the count differs from the last rebuild, or when Unity's
            // Microphone.devices count disagrees with SoundSettings.
            return _recorderCount != SoundSettings.MicrophoneCount() ||
                   Microphone.devices.Length != SoundSettings.MicrophoneCount();
        }

        private void UpdateMicrophoneDevices()
        {
            // Names are rebuilt from scratch, so index i of this list matches index i of
            // microphoneList.
            _microphoneDeviceNames.Clear();
            List<DeviceInfo> microphoneList = SoundSettings.MicrophoneList();

            for (int i = 0; i < microphoneList.Count; i++)
            {
                int deviceId = microphoneList[i].IDInt;
                string deviceName = microphoneList[i].Name;
                int copyNumber = 0;
                // copyNumber counts earlier entries that begin with this device's name; a nonzero
                // count is appended after a space.
                for (int j = 0; j < _microphoneDeviceNames.Count; j++)
                {
                    if (_microphoneDeviceNames[j].StartsWith(deviceName))
                    {
                        copyNumber += 1;
                    }
                }

                // Entries read "id - name", for example "2 - Headset" for ID 2.
                _microphoneDeviceNames.Add(string.Format("{0} - {1}{2}", deviceId, deviceName,
                    copyNumber == 0 ? string.Empty : string.Format(" {0}", copyNumber)));

                //change the initial microphone based on configManager
                if (!_initialized && ConfigManager.Instance.Audio.Microphone != "" &&
                    _microphoneDeviceNames[i].Contains(ConfigManager.Instance.Audio.Microphone.Trim()))
                {
                    // The configured device is applied at most once: after the first match,
                    // _initialized stops later entries and later rebuilds from reapplying it.
                    ChangeMicrophoneValue(i);
                    _initialized = true;
                }
            }
        }

        public void SetMicrophoneDevices(TMP_Dropdown dropdown)
        {
            // An open dropdown is hidden before its options are replaced, and then CurrentValue is
            // selected.
            dropdown.Hide();
            dropdown.ClearOptions();
            dropdown.AddOptions(_microphoneDeviceNames);
            dropdown.value = CurrentValue;
        }

        public void ChangeMicrophoneValue(int dropdownValue)
        {
            CurrentValue = dropdownValue;
            if (_photonPunVoiceClient.PrimaryRecorder != null)
            {
                // If recording was active, transmit and recording are stopped before the device is
                // swapped and restarted afterwards. If it was off, it stays off.
                bool isEnabled = _photonPunVoiceClient.PrimaryRecorder.RecordingEnabled;
                if (isEnabled)
                {
                    _photonPunVoiceClient.PrimaryRecorder.TransmitEnabled = false;
                    _photonPunVoiceClient.PrimaryRecorder.RecordingEnabled = false;
                }

                // dropdownValue must be a valid index into SoundSettings.MicrophoneList.
                _photonPunVoiceClient.PrimaryRecorder.MicrophoneDevice =
                    SoundSettings.MicrophoneList()[dropdownValue];

                if (isEnabled)
                {
                    _photonPunVoiceClient.PrimaryRecorder.TransmitEnabled = true;
                    _photonPunVoiceClient.PrimaryRecorder.RecordingEnabled = true;
                }
            }

            // This is raised even when there is no recorder, so listeners see every selection.
            OnMicrophoneSelectionChanged.Invoke(CurrentValue);
        }

        public void MuteMicrophone()
        {
            if (_photonPunVoiceClient == null)
            {
                return;
            }

            // Both transmitting and recording are turned off. Nothing happens without a client or
            // recorder, and no event is raised.
            if (_photonPunVoiceClient.PrimaryRecorder != null)
            {
                _photonPunVoiceClient.PrimaryRecorder.TransmitEnabled = false;
                _photonPunVoiceClient.PrimaryRecorder.RecordingEnabled = false;
            }
        }

        public void UnmuteMicrophone()
        {
            if (_photonPunVoiceClient == null)
            {
                return;
            }

            if (_photonPunVoiceClient.PrimaryRecorder != null)
            {
                _photonPunVoiceClient.PrimaryRecorder.TransmitEnabled = true;
                _photonPunVoiceClient.PrimaryRecorder.RecordingEnabled = true;
            }
        }

        public void MuteSpeaker()
        {
            // IsSpeakerEnabled changes only when at least one voice source was found, and every
            // volume is forced to 0.
            if (GetAudioSource)
            {
                IsSpeakerEnabled = false;
                foreach (AudioSource audioSource in _audioSources)
                {
                    audioSource.volume = 0;
                }
            }
        }

        public void UnmutedSpeaker()
        {
            if (GetAudioSource)
            {
                IsSpeakerEnabled = true;
                foreach (AudioSource audioSource in _audioSources)
                {
                    // Sets each volume to full volume 1 rather than restoring any earlier volume.
                    audioSource.volume = 1;
                }
            }
        }
    }
}
