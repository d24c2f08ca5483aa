// Stand-in for Unity's UnityEngine.PlayerPrefs and JsonUtility (the engine is not rebuilt here): preferences kept in a
// JSON file under persistentDataPath; JSON of public and [SerializeField] fields through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Key-value preferences saved in PlayerPrefs.json under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static readonly object _lock = new object();
        private static Dictionary<string, JToken> _values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, JToken> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, JToken>();
                try
                {
                    // Preferences are read from a JSON file under persistentDataPath rather than
                    // from Unity's per-platform store, such as the Windows registry. A file that
                    // cannot be read only logs a warning and leaves the preferences empty.
                    if (File.Exists(FilePath))
                        _values = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) ?? _values;
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
                }
                return _values;
            }
        }

        private static void Set(string key, JToken value)
        {
            lock (_lock)
            {
                Values[key] = value;
                // Unity keeps changes in memory until Save() or quitting, but here every change
                // rewrites the whole file at once. DeleteAll does the same.
                Save();
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                if (!Values.TryGetValue(key, out JToken v)) return defaultValue;
                try
                {
                    return v.ToObject<T>();
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
        }

        /// <summary>
        /// Only int and string preferences exist here. Unity also has SetFloat, GetFloat and
        /// DeleteKey.
        /// </summary>
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static bool HasKey(string key)
        {
            lock (_lock) return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            lock (_lock)
            {
                Values.Clear();
                Save();
            }
        }

        /// <summary>Writes the preferences file.</summary>
        public static void Save()
        {
            lock (_lock)
            {
                if (_values == null) return;
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values, Formatting.Indented));
            }
        }

        internal static void Forget()
        {
            lock (_lock) _values = null;
        }
    }

    /// <summary>JSON of the fields Unity serialises (public, or private with [SerializeField]).</summary>
    public static class JsonUtility
    {

        private sealed class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var names = new HashSet<string>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(flags))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (names.Add(f.Name)) members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                return c;
            }
        }
    }
}
