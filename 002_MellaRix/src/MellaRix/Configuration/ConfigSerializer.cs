/*
 * Wraps Json.NET with fixed settings: enums are written as names, or as their EnumMember values
 * where given, and output is indented.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace MellaRix.Configuration
{
    public class ConfigSerializer
    {
        JsonSerializerSettings _settings;

        public ConfigSerializer()
        {
            _settings = new JsonSerializerSettings();
            _settings.Converters.Add(new StringEnumConverter());
            _settings.Formatting = Formatting.Indented;
        }

        public string Serialize(Config config)
        {
            return JsonConvert.SerializeObject(config, _settings);
        }

        /// <summary>
        /// Generic so the caller picks the target type; ConfigIO reads a Config.
        /// </summary>
        public T Deserialize<T>(string serializedConfig)
        {
            return JsonConvert.DeserializeObject<T>(serializedConfig, _settings);
        }

    }
}
