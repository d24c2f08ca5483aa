/*
 * Reads the current user's Internet Settings registry key to find a manually set proxy. GetProxy
 * checks ProxyEnable first, and only when it is non-zero does it read ProxyServer, querying the
 * size and then reading into a buffer of that size. It returns 0 or a registry error code, and
 * proxyUrl stays null unless a proxy is enabled and read.
 */
using System;
using System.Runtime.InteropServices;

namespace ExitGames.Client.Photon {
    public class ProxySystemSettings {
        /// <summary>
        /// Predefined root key handle values, cast to UIntPtr when passed to RegOpenKeyEx.
        /// </summary>
        public const uint HKEY_CURRENT_USER = 0x80000001;
        public const uint HKEY_LOCAL_MACHINE = 0x80000002;
        public const int KEY_READ = 0x20019;
        public const int KEY_QUERY_VALUE = 0x0001;
        public const int KEY_WOW64_64KEY = 0x0100;
        public const int KEY_WOW64_32KEY = 0x0200;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int ulOptions, int samDesired, out UIntPtr hkResult);

        [DllImport("advapi32.dll")]
        static extern int RegCloseKey(UIntPtr hKey);

        // http://pinvoke.net/default.aspx/advapi32/RegQueryValueEx.html, https://msdn.microsoft.com/en-us/library/windows/desktop/ms724911(v=vs.85).aspx
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, IntPtr type, IntPtr lpData, ref int lpcbData);

        public static int GetProxy(out string proxyUrl) {
            proxyUrl = null;
            UIntPtr registry_key;
            // Opens the key with query rights only; on failure the error code is returned before
            // the try, so there is nothing to close.
            int returnValue = RegOpenKeyEx((UIntPtr)HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings", 0, KEY_QUERY_VALUE, out registry_key);
            if (returnValue != 0) {
                return returnValue;
            }

            int bufferSize = sizeof(int);
            IntPtr data = Marshal.AllocHGlobal(bufferSize);
            try {
                // ProxyEnable is expected to be a 4-byte DWORD; bufferSize goes in as the buffer
                // size and comes back as the number of bytes written.
                returnValue = RegQueryValueEx(registry_key, "ProxyEnable", 0, IntPtr.Zero, data, ref bufferSize);
                if (returnValue != 0) {
                    return returnValue;
                }

                if (bufferSize != 4) {
                    // -4 is a custom code that sets a value of unexpected size apart from the
                    // error codes the registry calls return.
                    return -4;
                }

                // When the proxy is disabled the method reports success and leaves proxyUrl null.
                if (Marshal.ReadInt32(data) == 0) {
                    return 0;
                }

                // The buffer is freed and zeroed here so that the finally block does not free the
                // same block a second time.
                Marshal.FreeHGlobal(data);
                data = IntPtr.Zero;

                // Passing null data with a size of 0 makes RegQueryValueEx report the required
                // byte count.
                bufferSize = 0; // Get the buffer size first, so request null
                returnValue = RegQueryValueEx(registry_key, "ProxyServer", 0, IntPtr.Zero, IntPtr.Zero, ref bufferSize);
                if (returnValue != 0) {
                    return returnValue;
                }

                data = Marshal.AllocHGlobal(bufferSize);
                returnValue = RegQueryValueEx(registry_key, "ProxyServer", 0, IntPtr.Zero, data, ref bufferSize);
                if (returnValue != 0) {
                    return returnValue;
                }

                // bufferSize is number of bytes
                proxyUrl = Marshal.PtrToStringUni(data, bufferSize / 2).TrimEnd('\0');  // Remove end of string char(s)
                return 0;
            }
            finally {
                // Runs on every path once the key is open, releasing whichever buffer is current
                // and closing the key.
                Marshal.FreeHGlobal(data);
                RegCloseKey(registry_key);
            }
        }
    }
}
