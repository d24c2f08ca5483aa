/*
 * Turns on the device-specific GameObject that matches the active XR loader while the XR manager
 * is in XR mode, and turns off all three device objects otherwise. Awake runs this selection once,
 * and on non-Android builds it runs again on every switch to desktop or XR mode. CurrentDevice
 * reports Windows when not on Android; on Android it makes the selection on first read if no
 * platform has been stored yet.
 */
using MellaRix.XRMode;
using UnityEngine;
using UnityEngine.XR.Management;

namespace MellaRix
{
    public class DeviceSoftwareManager : Singleton<DeviceSoftwareManager>
    {
        [Header("Devices")]
        [SerializeField] private GameObject _meta;

        [SerializeField] private GameObject _vive;
        [SerializeField] private GameObject _pico;
        public bool DeviceDependantManagerActivated { get; private set; }
        private XRPlatform _currentDevice = XRPlatform.None;

        public XRPlatform CurrentDevice
        {
            get
            {
                // On Android a stored None triggers the selection, but EnableRightManager only
                // assigns _currentDevice in XR mode, so this can still return None.
                if (UserPermissions.IsAndroid)
                {
                    if (_currentDevice == XRPlatform.None)
                    {
                        EnableRightManager();
                    }

                    return _currentDevice;
                }
                else
                {
                    return XRPlatform.Windows;
                }
            }
            // The setter is empty, so any assignment from a subclass is discarded.
            protected set { }
        }

        private void Awake()
        {
            base.Awake();
            EnableRightManager();

            if (!UserPermissions.IsAndroid)
            {
                // Off Android the device objects follow mode switches; on Android they are chosen
                // only in Awake or by the getter.
                Singleton<MellaRix.XRMode.XRManager>.Instance.OnSwitchToDesktopMode += EnableRightManager;
                Singleton<MellaRix.XRMode.XRManager>.Instance.OnSwitchToXRMode += EnableRightManager;
            }
        }

        private void EnableRightManager()
        {
            if (Singleton<MellaRix.XRMode.XRManager>.Instance.CurrentMode == XRMode.XRManager.Mode.XR)
            {
                // GetPlatform never returns Meta: an OpenXR loader maps to PCVR, so PCVR, None and
                // Unknown all fall to the default branch, which activates the Meta object.
                _currentDevice = XRLoaderExtensions.GetPlatform(XRGeneralSettings.Instance.AssignedSettings.activeLoader);

                // Only the matching object is activated here; objects already active from an
                // earlier call stay active.
                switch (_currentDevice)
                {
                    case XRPlatform.Pico:
                        _pico.SetActive(true);
                        break;
                    case XRPlatform.Meta:
                        _meta.SetActive(true);
                        break;
                    case XRPlatform.Vive:
                        _vive.SetActive(true);
                        break;
                    default:
                        _meta.SetActive(true);
                        Debug.Log("currentDevice = " + _currentDevice.ToString());
                        break;
                }

                DeviceDependantManagerActivated = true;
            }
            else
            {
                // _currentDevice keeps its last value here, so the Android getter will not run the
                // selection again.
                _pico.SetActive(false);
                _meta.SetActive(false);
                _vive.SetActive(false);
                DeviceDependantManagerActivated = false;
            }
        }
    }
}
