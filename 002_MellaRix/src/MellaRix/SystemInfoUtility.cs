/*
 * Logs the application version and every SystemInfo property at startup, and lets the user open
 * the player log from the keyboard. Awake builds the log folder and file paths that Update later
 * passes to Process.Start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace MellaRix
{
    public class LogSystemInfo : MonoBehaviour
    {
        private static string LogFileFolder;
        private static string LogFilePath;
        private void Awake()
        {
            // The path follows the Windows player log location under the user's LocalLow folder,
            // using the company and product names.
            LogFileFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile),
                "AppData", "LocalLow", Application.companyName, Application.productName);
            LogFilePath = Path.Combine(LogFileFolder, "Player.log");
        }

        private void Start()
        {
            // Doubled braces print literal braces, giving an "{INFO}" tag after the timestamp.
            Debug.Log($"{DateTime.Now} {{INFO}}    [LogSystemInfo] {Application.productName} version {Application.version}");
            SystemInfoUtility.DebugInfo();
        }

        private void Update()
        {
            // Ctrl+Shift+L opens the log folder and Ctrl+L without Shift opens Player.log.
            // Checking for Shift first keeps Ctrl+Shift+L from also opening the file, and
            // GetKeyDown fires once per press.
            if ((Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)) &&
                (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift)))
            {
                if (Input.GetKeyDown(KeyCode.L))
                {
                    Process.Start(LogFileFolder);
                }
            }
            else if (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl))
            {
                if (Input.GetKeyDown(KeyCode.L))
                {
                    Process.Start(LogFilePath);
                }
            }
        }
    }
    public static class SystemInfoUtility
    {
        public static void DebugInfo()
        {
            Debug.Log($"{DateTime.Now} {{INFO}}    [SystemInfoUtility] Logging SystemInfo:");
            var systemInfo = new SystemInfo();
            // GetProperties without flags returns public instance and static properties, so
            // Unity's static SystemInfo members are listed. GetValue ignores the instance for
            // static ones.
            foreach (var property in systemInfo.GetType().GetProperties())
            {
                Debug.Log($"{DateTime.Now} {{INFO}}    [SystemInfoUtility] {property.Name}: {property.GetValue(systemInfo, null)}");
            }
        }
    }
}
