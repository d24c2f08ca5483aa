/*
 * Produces one identifying string for the running device, cached after the first lookup. On an
 * Android device outside the editor, it reads the hardware address of the interface named wlan0
 * through Java interop, and falls back to the Android ID when that interface gives no address.
 * Every other platform, the editor included, reads the interfaces through
 * System.Net.NetworkInformation and returns the first distinct non-empty address. Start fills the
 * cache, and the GetMacAddress property also fills it on first read when called before Start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

namespace MellaRix.PhysicalMacAddress
{
    /// <summary>
    /// Class to get the mac addresses of the connected networks.
    /// On Android, the hardware address of wlan0 or the android_ID is used.
    /// </summary>
    public class LocalPhysicalAddress : Singleton<LocalPhysicalAddress>
    {
        /// <summary>
        /// An empty string means no lookup has run yet. A null result counts as filled, so the
        /// getter returns null again without repeating the lookup.
        /// </summary>
        private string _macAddress = "";
        public string GetMacAddress { get
            {
                if(_macAddress == "")
                    _macAddress = GetDeviceMacAddress();

                return _macAddress;
            } }

        private void Start()
        {
            _macAddress = GetDeviceMacAddress();
        }

        /// <summary>
        /// The Android path runs only on a real Android build, because the AndroidJavaClass calls
        /// it makes need a Java runtime. Inside the editor the .NET interface query is used even
        /// when the build target is Android.
        /// </summary>
        private string GetDeviceMacAddress()
        {
            if(UserPermissions.IsAndroid && !UserPermissions.IsEditor)
            {
                return GetMacAddressAndroid();
            }
            else
            {
                return GetMacAddressWindows();
            }
        }

        private string GetMacAddressAndroid()
        {
            string macID = "";
            var platformClass = new AndroidJavaClass("java.net.NetworkInterface");
            var networkInterfaces = platformClass.CallStatic<AndroidJavaObject>("getNetworkInterfaces");

            // Walks the Java Enumeration returned by NetworkInterface.getNetworkInterfaces with
            // hasMoreElements and nextElement. It stops at the first match, so any later
            // interfaces are never read.
            while (networkInterfaces.Call<bool>("hasMoreElements"))
            {
                AndroidJavaObject networkInterfacesCurrentElement = networkInterfaces.Call<AndroidJavaObject>("nextElement");

                byte[] netAdress = networkInterfacesCurrentElement.Call<byte[]>("getHardwareAddress");

                string netName = networkInterfacesCurrentElement.Call<string>("getName");

                // getHardwareAddress can return null, for example for loopback, so both the null
                // check and the exact name wlan0 are needed before formatting.
                if (netAdress != null && netName == "wlan0")
                {
                    macID = bytes2Mac(netAdress);
                    break;
                }
            }
            // When no wlan0 address was found, macID is still empty and the Android ID string is
            // returned in its place.
            if(macID == "")
            {
                macID = GetAndroidId();
            }
            return macID;
        }

        /// <summary>
        /// https://answers.unity.com/questions/1009604/unity-get-android-id.html
        /// Hier wird davon ausgegangen, das die Android ID pro Device einmalig ist.
        /// </summary>
        private string GetAndroidId()
        {
            // Each Java wrapper sits in a using block so its JNI reference is released once the
            // Settings.Secure lookup returns.
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver"))
                    {
                        using (AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure"))
                        {
                            return secure.CallStatic<string>("getString", contentResolver, "android_id");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds uppercase hex with two characters per byte and no separators, for example {0x3C,
        /// 0x0A} gives "3C0A".
        /// </summary>
        private string bytes2Mac(byte[] bytes)
        {
            string[] hexArray = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };
            string s = "";
            foreach (var b in bytes)
            {
                // The low nibble is b & 15 and the high nibble is (b & 240) >> 4, and the high
                // nibble is written first. For example 0x3C gives n2 = 3 and n = 12, which becomes
                // "3" + "C".
                int n = b & 15;
                int n2 = (b & 240) >> 4;
                s += hexArray[n2] + hexArray[n];
            }
            return s;
        }

        private string GetMacAddressWindows()
        {
            List<string> addresses = new List<string>();
            List<string> names = new List<string>();

            IPGlobalProperties globalProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                
                var physicalAddress = networkInterface.GetPhysicalAddress();
                string name = networkInterface.Name;
                byte[] bytes = physicalAddress.GetAddressBytes();

                string rValue = null;
                // Joins bytes as two-digit uppercase hex with dashes, for example {0x3C, 0x0A}
                // gives "3C-0A". An interface with zero address bytes leaves rValue null.
                for (int i = 0; i < bytes.Length; i++)
                {
                    rValue += string.Format("{0}", bytes[i].ToString("X2"));
                    if (i != bytes.Length - 1)
                    {
                        rValue += "-";
                    }
                }

                // Null (empty) addresses and repeats are dropped, so addresses holds distinct
                // formatted values in the order GetAllNetworkInterfaces returned them.
                if (!addresses.Contains(rValue) && rValue != null)
                {
                    addresses.Add(rValue);
                    names.Add(name);
                }

            }

            // Returns the first collected address on the first pass, or null if no interface had
            // one.
            for (int i = 0; i < addresses.Count; i++)
            {
                return addresses[i]; //einfach eins auswählen
            }

            return null;
        }

    }
}
