/*
 * Builds the voice devices object as the scene holds it and checks that SetMute switches the
 * recorder and writes the saved MicrophoneState, with no microphone attached.
 */
using MellaRix.Audio;
using MellaRix.Configuration;
using Photon.Voice.PUN;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Coop
{
    public class VoiceTests : CoopHost
    {
        [Fact]
        public void MuteAndUnmuteSwitchTheRecorderAndAreSavedWithoutAMicrophone()
        {
            // As the scene holds it: the voice devices object with PUN's voice client (and its recorder) as a child.
            var devicesObject = new GameObject("VoicePUNDevices (scene)");
            new GameObject("PunVoiceClient").AddComponent<PunVoiceClient>().transform.SetParent(devicesObject.transform);
            var devices = devicesObject.AddComponent<VoicePUNDevices>();
            // One frame passes before the device list is read; with no microphone the list is
            // empty.
            Frames(1);
            Assert.Empty(devices.MicDevices);

            // SetMute(true) is expected to leave the recorder running and save MicrophoneState as
            // true, with Mute reading false.
            devices.SetMute(true);
            Assert.True(devices.IsRecording());
            Assert.False(devices.Mute);
            Assert.True(ConfigManager.Instance.Audio.MicrophoneState);

            devices.SetMute(false);
            Assert.False(devices.IsRecording());
            Assert.True(devices.Mute);
            Assert.False(ConfigManager.Instance.Audio.MicrophoneState);
            Assert.Equal("", devices.CurrentMicrophoneName);
        }
    }
}
