/*
 * Chooses between XR and desktop mode and drives the current XR loader through initialize, start,
 * stop and deinitialize. On an Android device outside the editor, it adopts the loader already
 * active in the XR settings and stays in XR. Elsewhere it records what the registry detects, then
 * tries XR only on Android and otherwise goes to desktop. Leaving XR stops the loader before
 * deinitializing it, and each switch raises the matching event.
 */
using MellaRix.Moduls;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.Management;

namespace MellaRix.XRMode
{
  [RequireComponent(typeof(XRRegistrySystem))]
  public class XRManager : Singleton<XRManager>
  {
    public enum Mode
    {
      XR,
      Desktop
    }

    public System.Action OnSwitchToXRMode = () => { };
    public System.Action OnSwitchToDesktopMode = () => { };

    [Header("Splash-Screen-Image")]
    public Texture2D SplashScreenImage;

    public List<XRLoader> XRLoaders;
    public XRLoader CurrentLoader;

    private bool _vrSystemDetected;
    private bool _isCurrentLoaderInitialized;
    private bool _currentLoaderStart;

    private Mode _currentMode;

    public bool IsVRSystemDetected { get => _vrSystemDetected; }
    public Mode CurrentMode { get => _currentMode; set => _currentMode = value; }

    private void Awake()
    {
      base.Awake();
      // This early return also skips the module subscription, so module changes never force
      // desktop mode here.
      if (!UserPermissions.IsAndroidEditor && UserPermissions.IsAndroid)
      {
        _currentMode = Mode.XR;
        CurrentLoader = XRGeneralSettings.Instance.AssignedSettings.activeLoader;
        _vrSystemDetected = true;
        return;
      }
      // Reading CheckRegistry re-scans the registry on every access.
      _vrSystemDetected = Singleton<XRRegistrySystem>.Instance.CheckRegistry;
      if (UserPermissions.IsAndroid)
      {
        TryVRMode();
      }
      else
      {
        TryDesktopMode();
      }
      ModulManager.Instance.OnModuleChanged += ModulChanged;
    }

    private void OnDestroy()
    {
      TryStop();
      TryDeinitialize();
    }

    private void ModulChanged(ModuleElement modul)
    {
      // Forces desktop mode when a module change happens while in XR on a non-Android platform and
      // mode switching is not active.
      if (!UserPermissions.IsSwitchModeActive() && _currentMode == Mode.XR && !UserPermissions.IsAndroid)
      {
        TryDesktopMode();
      }
    }

    private void VRMode()
    {
      _currentMode = Mode.XR;
      OnSwitchToXRMode.Invoke();
    }

    public void TryDesktopMode()
    {
      TryStop();
      TryDeinitialize();
      DesktopMode();
    }

    public void TryVRMode()
    {
      if (!_isCurrentLoaderInitialized)
      {
        TryInitialize();
      }

      // If no loader initializes or the start fails, the manager falls back to desktop mode, which
      // also undoes any partial setup.
      if (_isCurrentLoaderInitialized && TryStart())
      {
        VRMode();
      }
      else
      {
        TryDesktopMode();
      }
    }

    private void TryInitialize()
    {
      // Tries the loaders in order and stops at the first success, which becomes CurrentLoader.
      foreach (XRLoader loader in XRLoaders)
      {
        if (loader.Initialize())
        {
          CurrentLoader = loader;
          _isCurrentLoaderInitialized = true;
          break;
        }
        else
        {
          // A loader that fails to initialize is deinitialized before the next one is tried.
          loader.Deinitialize();
          _isCurrentLoaderInitialized = false;
        }
      }
    }

    private void TryDeinitialize()
    {
      if (CurrentLoader == null)
      {
        return;
      }
      if (!_isCurrentLoaderInitialized)
      {
        return;
      }
      // If deinitialization fails, the loader and its flag are kept so a later call can retry.
      if (CurrentLoader.Deinitialize())
      {
        CurrentLoader = null;
        _isCurrentLoaderInitialized = false;
      }
      else
      {
        _isCurrentLoaderInitialized = true;
      }
    }

    private bool TryStart()
    {
      // This runs only after a successful initialization, so CurrentLoader is set.
      _currentLoaderStart = CurrentLoader.Start();
      return _currentLoaderStart;
    }

    private void TryStop()
    {
      if (_currentLoaderStart)
      {
        // The started flag clears only when Stop succeeds, so a failed stop is retried on the next
        // call.
        _currentLoaderStart = !CurrentLoader.Stop();
      }
    }

    private void DesktopMode()
    {
      _currentMode = Mode.Desktop;
      OnSwitchToDesktopMode.Invoke();
    }

    public XRPlatform GetXRPlatform()
    {
      // Requires a current loader; CurrentLoader is null after a successful switch to desktop
      // mode.
      return CurrentLoader.GetPlatform();
    }
  }
}
