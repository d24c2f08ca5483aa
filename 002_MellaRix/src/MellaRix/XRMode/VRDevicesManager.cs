/*
 * Keeps the chosen PC VR device type and announces it through VRDevicesChanged. Start loads the
 * type and the auto-detect flag from config. On PC VR it also runs detection and subscribes to
 * config changes and to switches into XR mode. Detection either announces the configured type
 * directly or writes a type found from registry and process checks into config and saves it.
 * Detection never updates PCType itself; SettingsChanged does that when the config value differs
 * from PCType.
 */
using System;
using UnityEngine;
using Microsoft.Win32;
using MellaRix.Configuration;
using Object = UnityEngine.Object;


namespace MellaRix.XRMode
{
    public class VRDevicesManager : Singleton<VRDevicesManager>
    {
        /// <summary>
        /// Starts as an empty lambda, so Invoke works with no subscribers.
        /// </summary>
        public System.Action<VRDevicesType> VRDevicesChanged = x => { };


        public bool AutoCheck;
        public VRDevicesType PCType;
        public bool IsVIVEHand
        {
            get { return PCType == VRDevicesType.ViveHandVR; }
            protected set { }
        }

        private void Start()
        {
            PCType = ConfigManager.Instance.General.Interactions.VRDevice;
            AutoCheck = ConfigManager.Instance.General.Interactions.AutoVRDevices;
            if (UserPermissions.IsPCVR)
            {
                AutomaticDeviceSet();
                ConfigManager.OnSettingsChanged += SettingsChanged;
                XRManager.Instance.OnSwitchToXRMode += SwitchToXRMode;
            }
        }

        private void SwitchToXRMode()
        {
            if (UserPermissions.IsPCVR)
            {
                AutomaticDeviceSet();
            }
        }

        private void AutomaticDeviceSet()
        {
            // With AutoCheck false and PCType Vive, Vive is announced and the registry is skipped.
            // With AutoCheck false and PCType None, detection still runs.
            if (AutoCheck == false && PCType != VRDevicesType.None)
            {
                VRDevicesChanged.Invoke(PCType);
                return;
            }

            var xrRegistrySystem = Singleton<XRRegistrySystem>.Instance;
            if (xrRegistrySystem.CheckRegistry)
            {
                // Meta found in the registry without SteamVR settles on Meta without checking
                // running processes.
                if (xrRegistrySystem.Meta && xrRegistrySystem.SteamVR == false)
                {
                    ConfigManager.Instance.General.Interactions.VRDevice = VRDevicesType.Meta;
                }
                else
                {
                    switch (xrRegistrySystem.CheckProcess)
                    {
                        case ProcessType.Meta:
                            ConfigManager.Instance.General.Interactions.VRDevice = VRDevicesType.Meta;
                            break;
                        case ProcessType.Pico:
                            ConfigManager.Instance.General.Interactions.VRDevice = VRDevicesType.Pico;
                            break;
                        case ProcessType.Vive:
                            ConfigManager.Instance.General.Interactions.VRDevice = VRDevicesType.Vive;
                            break;
                        // No matching process leaves the config value as it was, yet the config is
                        // still saved below.
                        default:
                            Debug.Log("No software found to connect to VR glasses");
                            break;
                    }
                }

                ConfigManager.SaveConfig();
            }
            else
            {
                Debug.Log("No VR system found in the Registry of your computer. " +
                          "Software such as SteamVR or Meta is required to use VR glasses.");
            }
        }

        private void SettingsChanged()
        {
            // Announces only when the configured device actually differs from the current one.
            if (UserPermissions.IsPCVR && PCType != ConfigManager.Instance.General.Interactions.VRDevice)
            {
                PCType = ConfigManager.Instance.General.Interactions.VRDevice;
                VRDevicesChanged.Invoke(PCType);
            }
        }
    }
}
