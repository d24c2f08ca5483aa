/*
 * On Start, when not on Android and the config's SteamVR autostart flag is on, opens SteamVR's
 * manifest file from the Steam install folder to launch SteamVR. The Steam executable path is read
 * from the first value under a registry key supplied by XRRegistrySystem and trimmed to run from
 * the drive letter to ".exe". Any failure to find the path, folder or manifest means nothing is
 * launched.
 */
using MellaRix.Configuration;
using Microsoft.Win32;
using System;
using System.IO;
using UnityEngine;

namespace MellaRix.XRMode
{
    [RequireComponent(typeof(XRRegistrySystem))]
    public class XRAutoStartSteamVR : MonoBehaviour
    {
        private void Start()
        {
            StartSteamVR();
        }
        private void StartSteamVR()
        {
            if (UserPermissions.IsAndroid)
                return;
            if (!ConfigManager.Instance.General.Interactions.SteamVRAutostart)
                return;
            if (CheckSteam(out string steamDirFilepath))
            {
                // The folder that contains the Steam executable, which holds the config subfolder.
                var steamDir = Path.GetDirectoryName(steamDirFilepath);
                if (Directory.Exists(steamDir))
                {
                    string vrmanifestPath = steamDir + "/config/steamapps.vrmanifest";
                    if (File.Exists(vrmanifestPath))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(vrmanifestPath);
                        }
                        catch (Exception e)
                        {
                            // A failure to launch is logged and otherwise ignored.
                            Debug.LogError("Failed to start SteamVR: " + e.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only when the parsed path names an existing file; steamPath keeps the
        /// parsed text even when false is returned after parsing.
        /// </summary>
        bool CheckSteam(out string steamPath)
        {
            steamPath = "";
            RegistryKey reg = Singleton<XRRegistrySystem>.Instance.SteamRegistryKey("");
            if (reg == null)
            {
                return false;
            }
            try
            {
                string registryValue = reg.GetValue(reg.GetValueNames()[0]).ToString();
                // For the value "C:\Steam\steam.exe" -silent, IndexOf(":") is 2, so the leading
                // quote is dropped, and the next line cuts everything after ".exe", giving
                // C:\Steam\steam.exe. A value with no ":" makes Remove throw, which the catch
                // turns into false.
                registryValue = registryValue.Remove(0, registryValue.IndexOf(":") - 1);
                registryValue = registryValue.Remove(registryValue.IndexOf(".exe") + 4);
                steamPath = registryValue;
                if (!File.Exists(registryValue))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
