using System.Collections.Generic;
using UnityEngine.XR;

namespace MellaRix
{
	public static class XRUtil
	{
		/// <summary>
		/// Is the HMD present or is someone wearing it?
		/// </summary>
		/// <param name="resultWithNoHMD">If no HMD is found, return this value (default: true)</param>
		/// <returns>True if someone is wearing the HMD and false if no one is wearing the HMD</returns>
		public static bool IsUserPresent(bool resultWithNoHMD = true)
		{
			// The static list is reused to avoid an allocation per call. Only the first
			// head-mounted device is checked.
			_devices.Clear ();
			InputDevices.GetDevicesWithCharacteristics (InputDeviceCharacteristics.HeadMounted, _devices);
			if (_devices.Count > 0)
			{
				bool userPresence;
				var device = _devices [0];
				if (device.TryGetFeatureValue(CommonUsages.userPresence, out userPresence))
				{
					return userPresence;
				}
			}
			// Also returned when the headset exists but cannot report presence.
			return resultWithNoHMD;
		}

		private static List<InputDevice> _devices = new List<InputDevice>();
	}
}
