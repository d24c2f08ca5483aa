/*
 * Detects VR runtimes on Windows in two ways: registry launch commands whose executable still
 * exists on disk, and running client processes found through ProcessChecker. CheckRegistry and
 * CheckProcess rescan on every read and store their results in the public inspector flags.
 * CheckRegistry counts Oculus alone, or Steam together with SteamVR. CheckProcess reduces the
 * running-process flags to one ProcessType, and each read starts eight PowerShell processes one
 * after another.
 */
using MellaRix.ProcessCheck;
using System.IO;
using Microsoft.Win32;
using UnityEngine;

namespace MellaRix.XRMode
{
  public class XRRegistrySystem : Singleton<XRRegistrySystem>
  {
    [Header("Registry System")]
    public bool Meta = false;
    public bool SteamVR = false;
    public bool Steam = false;

    [Header("Running Process SteamVR")]
    public bool SteamVRProcess = false;
    [Header("Running Process Meta")]
    public bool OculusClient = false;
    [Header("Running Process VIVE")]
    public bool VIVEStreaming = false;
    [Header("Running Process PICO")]
    public bool PICOBusinessStreaming = false;
    public bool PicoVRStreamingAssistant = false;
    public bool StreamingAssistant = false;
    public bool PicoLink = false;
    public bool PICOConnect = false;
    [Header("Plugin Registry System")]
    public bool ValveSteamVR = false;

    public bool CheckRegistry { get { GetRegistryKey(); return Meta || (Steam && SteamVR); } protected set { } }
    public ProcessType CheckProcess { get { GetProcess(); return GetPriorityProcess(); } protected set { } }

    /// <summary>
    /// The priority is fixed: Meta first, then any Pico client, then Vive. SteamVRProcess is
    /// recorded but not considered.
    /// </summary>
    private ProcessType GetPriorityProcess()
    {
      if (OculusClient)
      {
        return ProcessType.Meta;
      }
      if (PICOBusinessStreaming || PicoVRStreamingAssistant || StreamingAssistant || PicoLink || PICOConnect)
      {
        return ProcessType.Pico;
      }
      if (VIVEStreaming)
      {
        return ProcessType.Vive;
      }
      return ProcessType.None;
    }

    private void GetProcess()
    {
      // Names are matched as given, spaces included, because each one is passed inside a single
      // quoted -Name argument.
      SteamVRProcess = ProcessChecker.IsProcessRunning("vrmonitor");
      OculusClient = ProcessChecker.IsProcessRunning("OculusClient");
      PICOBusinessStreaming = ProcessChecker.IsProcessRunning("Business StreamingUW");
      PicoVRStreamingAssistant = ProcessChecker.IsProcessRunning("PicoVR Streaming Assistant");
      StreamingAssistant = ProcessChecker.IsProcessRunning("Streaming Assistant");
      PicoLink = ProcessChecker.IsProcessRunning("Pico Link");
      PICOConnect = ProcessChecker.IsProcessRunning("PICO Connect");
      VIVEStreaming = ProcessChecker.IsProcessRunning("RRConsole");
    }

    private void GetRegistryKey()
    {
      Meta = GetKeyValueNames(OculusRegistryKey());
      SteamVR = GetKeyValueNames(SteamVRRegistryKey());
      Steam = GetKeyValueNames(SteamRegistryKey());
      // ValveSteamVR is stored but does not feed into CheckRegistry.
      ValveSteamVR = CheckValveSteamVR(ValveSteamVRRegistryKey());
    }

    private bool CheckValveSteamVR(RegistryKey key)
    {
      if (key == null)
      {
        return false;
      }
      try
      {
        // Each Steam app subkey is reopened by its full path under Apps and matched on its trimmed
        // Name value.
        string[] subKeys = key.GetSubKeyNames();
        foreach (string subKey in subKeys)
        {
          key = ValveSteamVRRegistryKey(subKey);
          if (key != null)
          {
            object value = key.GetValue("Name");
            if (value != null)
            {
              if (value.ToString().Trim() == "Windows Mixed Reality for SteamVR")
                return true;
            }
          }
        }
      }
      catch
      {
        return false;
      }
      return true;
    }

    public bool GetKeyValueNames(RegistryKey key)
    {
      if (key == null)
      {
        return false;
      }
      try
      {
        // Takes the command stored in the key's first value; a key with no values throws, which
        // yields false.
        var file = key.GetValue(key.GetValueNames()[0]).ToString();
        // Example: from "C:\Program Files\x\app.exe" "%1" the colon is at index 2, so removing one
        // character drops the opening quote, and the next step cuts after .exe, leaving C:\Program
        // Files\x\app.exe. A string without a colon or without .exe makes Remove throw, which is
        // caught as false.
        file = file.Remove(0, file.IndexOf(":") - 1);
        file = file.Remove(file.IndexOf(".exe") + 4);
        if (File.Exists(file))
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// With an app name this opens that app's subkey; without one it opens the Apps key itself.
    /// </summary>
    public RegistryKey ValveSteamVRRegistryKey(string app = "")
    {
      string path = app == "" ? "SOFTWARE\\Valve\\Steam\\Apps"
                              : "SOFTWARE\\Valve\\Steam\\Apps\\" + app;
      return WindowsRegistry(path);
    }

    public RegistryKey OculusRegistryKey(string app = "")
    {
      // These paths are the shell open commands of URL protocol handlers, and the app variants
      // append a subkey.
      string path = app == ""
          ? @"oculus\shell\open\command"
          : @"oculus\Shell\Open\Command\" + app;
      return WindowsRegistry(path);
    }

    public RegistryKey SteamRegistryKey(string app = "")
    {
      string path = app == ""
          ? @"steam\Shell\Open\Command"
          : @"steam\Shell\Open\Command\" + app;
      return WindowsRegistry(path);
    }

    public RegistryKey SteamVRRegistryKey(string app = "")
    {
      string path = app == ""
          ? @"steamvr\Shell\Open\Command"
          : @"steamvr\Shell\Open\Command\" + app;
      return WindowsRegistry(path);
    }

    public RegistryKey MRRegistryKey(string app = "")
    {
      string path = app == ""
          ? @"SOFTWARE\Microsoft\Windows\CurrentVersion\Holographic"
          : @"SOFTWARE\Microsoft\Windows\CurrentVersion\Holographic\" + app;
      return WindowsRegistry(path);
    }

    private RegistryKey WindowsRegistry(string path)
    {
      // Looks in HKCU first, then HKCR, where the URL-protocol command keys live; a platform without
      // the registry has neither hive, and the key is not found.
      RegistryKey key = Registry.CurrentUser?.OpenSubKey(path);

      if (key == null)
        key = Registry.ClassesRoot?.OpenSubKey(path);

      return key;
    }
  }
}
