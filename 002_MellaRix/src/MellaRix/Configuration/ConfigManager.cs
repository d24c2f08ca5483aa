/*
 * Holds the process-wide settings object and loads it on first access to Instance, falling back to
 * a fresh Config when the file cannot be read. Saving writes through ConfigIO and then raises
 * OnSettingsChanged. Setting MainThreadSaveConfig defers the save to this component's next Update,
 * which Unity runs on the main thread.
 */
using System;
using UnityEngine;

namespace MellaRix.Configuration
{
    public class ConfigManager : MonoBehaviour
    {
        static Config _instance;
        public static Config Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = ReadConfig();
                }
                return _instance;
            }
        }

        public static Action OnSettingsChanged = () => { };

        public static bool MainThreadSaveConfig { get => _mainThreadSaveConfig; set => _mainThreadSaveConfig = value; }

        static bool _mainThreadSaveConfig = false;

        void Update()
        {
            if (ConfigManager.MainThreadSaveConfig)
            {
                ConfigManager.MainThreadSaveConfig = false;
                ConfigManager.SaveConfig();
            }
        }
        public static void SaveConfig()
        {
            // Nothing is written until Instance has been read at least once.
            if (_instance == null) { return; }
            try
            {
                ConfigIO.WriteConfig(_instance);
                OnSettingsChanged();
            }
            catch (Exception e)
            {
                CCLogger.LogError(e);
            }
        }

        static Config ReadConfig()
        {
            try
            {
                _instance = ConfigIO.ReadConfig();
            }
            catch (Exception e)
            {
                CCLogger.LogError(e);
                // On a failed read the defaults of a new Config are used, and OnSettingsChanged
                // still fires below.
                if (_instance == null)
                {
                    _instance = new Config();
                }
            }
            OnSettingsChanged();
            return _instance;
        }
    }
}
