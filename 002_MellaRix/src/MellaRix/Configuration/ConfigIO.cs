/*
 * Moves the settings object between memory and one JSON file at IOUtility.ConfigFilePath.
 * ReadConfig parses that file through a shared ConfigSerializer. WriteConfig overwrites it with
 * the serialized object. CreateConfig seeds it by copying a bundled TextAsset over it, and the
 * CreateDefault helpers only choose which asset to copy. Writers create IOUtility.ConfigDirectory
 * first, while the reader throws when the file is missing.
 */
using System;
using System.IO;
using CAD2VR.OBJImport;
using UnityEngine;

namespace MellaRix.Configuration
{
    public class ConfigIO
    {
        /// <summary>
        /// One serializer instance serves every call, so reads and writes use the same enum and
        /// formatting settings.
        /// </summary>
        static ConfigSerializer _serializer = new ConfigSerializer();

        public static Config ReadConfig()
        {

            var path = IOUtility.ConfigFilePath;
            // A missing file raises an exception rather than returning defaults, so the caller
            // chooses the fallback; ConfigManager substitutes a new Config.
            if (!File.Exists(path)) {
                throw new Exception("Configuration file not found in " + IOUtility.ConfigDirectory);
            }

            Config config;
            using (FileStream fs = new FileStream(path, FileMode.Open))
            using (StreamReader sr = new StreamReader(fs))
            {

                var savedBinary = sr.ReadToEnd();
                config = _serializer.Deserialize<Config>(savedBinary);
            }
            return config;
        }

        public static void WriteConfig(Config config)
        {

            if (!Directory.Exists(IOUtility.ConfigDirectory)) {
                Directory.CreateDirectory(IOUtility.ConfigDirectory);
            }
            string json = _serializer.Serialize(config);
            // FileMode.Create truncates any existing file, so the serialized object fully replaces
            // the previous contents.
            using (FileStream fs = new FileStream(IOUtility.ConfigFilePath, FileMode.Create))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine(json);
            }
        }

        public static void CreateConfig(string nameConfig)
        {
            if (!Directory.Exists(IOUtility.ConfigDirectory)) {
                Directory.CreateDirectory(IOUtility.ConfigDirectory);
            }
            // The asset must exist under a Resources folder, and its name is given without
            // extension; its text is copied as is, without being parsed.
            TextAsset text = Resources.Load<TextAsset>(nameConfig);
            using (FileStream fs = new FileStream(IOUtility.ConfigFilePath, FileMode.Create))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine(text.text);
            }
        }

        public static void CreateDefaultAndroidBaseConfig()
        {
            ConfigIO.CreateConfig("default-config_android_base");
        }

        public static void CreateDefaultAndroidStudioConfig()
        {
            ConfigIO.CreateConfig("default-config_android_studio");
        }

        public static void CreateDefaultAndroidMTMConfig()
        {
            ConfigIO.CreateConfig("default-config_android_mtm");
        }

        public static void CreateDefaultPCConfig()
        {
            ConfigIO.CreateConfig("default-config_pc");
        }

        public static void CreateDefaultConfig()
        {
            ConfigIO.CreateConfig("default-config");
        }
    }
}
