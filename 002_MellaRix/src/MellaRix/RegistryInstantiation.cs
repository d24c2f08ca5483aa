/*
 * On Start, deletes the old per-user Windows App Paths entry for MellaRix.exe, then writes the
 * XR-EASY.exe entry. The new entry points to the executable in the application directory. The
 * removal runs first, so only the current entry remains. Failures are logged and do not stop
 * startup.
 */
using Microsoft.Win32;
using System.IO;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// Manage the registry so that XR-Easy is correctly instantiated on PC
    /// </summary>
    public class RegistryInstantiation : MonoBehaviour
    {
        private static readonly string _oldAppPathKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\MellaRix.exe";
        private static readonly string _newAppPathKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\XR-EASY.exe";

        private void Start()
        {
            RemoveOldRegistryKey();
            SetCurrentRegistryKey();
        }

        private void SetCurrentRegistryKey()
        {
            // CreateSubKey opens the key if it already exists, so the values are overwritten on
            // every start.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_newAppPathKey))
            {
                if (key == null)
                {
                    CCLogger.LogError("Unable to create registry key. " + _newAppPathKey); return;
                }

                string appPath = Path.Combine(IOUtility.ApplicationDirectory, Application.productName + ".exe");
                // The empty name sets the key's default value, which holds the full executable
                // path; "Path" holds its folder.
                key.SetValue("", appPath);
                key.SetValue("Path", IOUtility.ApplicationDirectory);
            }
        }

        private void RemoveOldRegistryKey()
        {
            // Returns early when the old key is absent, so an already-clean registry is left
            // untouched.
            if (Registry.CurrentUser.OpenSubKey(_oldAppPathKey) == null)
                return;

            Registry.CurrentUser.DeleteSubKey(_oldAppPathKey);

            // Re-opens the key after deletion to confirm it is gone, and logs an error if it still
            // exists.
            if (Registry.CurrentUser.OpenSubKey(_oldAppPathKey) != null)
            {
                CCLogger.LogError("Unable to delete registry key. " + _oldAppPathKey);
                return;
            }
        }

    }
}
