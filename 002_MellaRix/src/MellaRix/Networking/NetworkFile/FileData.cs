/*
 * Pairs a file path with a hash as a protobuf-serialisable record, and writes the path into the
 * scene config whenever the record is built with values or checked for existence.
 */
using System.IO;
using MellaRix.Licensing;
using MellaRix.Localization;

using Newtonsoft.Json;
using MellaRix.Configuration;

namespace MellaRix.Networking.NetworkFile
{
    [ProtoBuf.ProtoContract]
    public class FileData
    {
        [ProtoBuf.ProtoMember(1)]
        public string Path;

        [ProtoBuf.ProtoMember(2)]
        public string Hash;

        public FileData()
        {
            Path = "";
            Hash = "";
        }

        public FileData(string path,string hash)
        {
            Path = path;
            Hash = hash;
            AddConfigPath(Path);
        }

        /// <summary>
        /// Touches the config only when the path differs, then sets MainThreadSaveConfig to flag
        /// the config for saving.
        /// </summary>
        private void AddConfigPath(string path)
        { 
            if(ConfigManager.Instance.General.Scene.ScenePath != path)
            {
                ConfigManager.Instance.General.Scene.ScenePath = path;
                ConfigManager.MainThreadSaveConfig = true;
            }
        }

        public bool Exists
        {
            get
            {
                AddConfigPath(Path);
                // An empty path or an empty hash counts as no file; the parameterless constructor
                // yields exactly that state.
                return Path != "" && Hash != "";
            }
            protected set { }
        }
    }
}
