/*
 * Lists the audio input devices through Photon Voice's platform enumerator, using the
 * PunVoiceClient instance's logger, and picks one by integer ID. Each call enumerates the devices
 * again.
 */
using System.Collections.Generic;
using System.Linq;
using Photon.Voice.PUN;
using Photon.Voice;
using Photon.Voice.Unity;
using Photon.Pun;

namespace MellaRix
{
    public static class SoundSettings
    {
        public static int MicrophoneCount()
        {
            return MicrophoneList().Count;
        }

        public static List<DeviceInfo> MicrophoneList()
        {
            using (var enumerator = Photon.Voice.Platform.CreateAudioInEnumerator(PunVoiceClient.Instance.Logger))
            {
                return enumerator.ToList();
            }
        }

        public static DeviceInfo GetMicrophone(int id)
        {
            List<DeviceInfo> tempDeviceInfo = MicrophoneList();
            foreach (DeviceInfo info in tempDeviceInfo)
            {
                if (info.IDInt == id)
                    return info;
            }
            // Falls back to the first device when no ID matches; an empty list makes this index
            // throw.
            return tempDeviceInfo[0];
        }
    }
}
