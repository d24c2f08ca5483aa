// Stand-in for Unity's UnityEngine.ScriptableObject, TextAsset and Resources (the engine is not rebuilt here):
// Resources reads the folder "Resources" beside the program, or a resource the host registered (StandIn.Player).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>Data object that is not attached to a GameObject.</summary>
    public class ScriptableObject : Object
    {
        public ScriptableObject() { }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>Creates the object and calls its Awake and OnEnable.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = string.Empty;
            EngineLoop.Register(so);
            EngineLoop.CallMessage(so, "Awake");
            EngineLoop.CallMessage(so, "OnEnable");
            return so;
        }
    }

    /// <summary>A text or binary file loaded as an asset.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;
        internal TextAsset(byte[] bytes) => _bytes = bytes;

        /// <summary>The file as UTF-8 text (without a byte order mark).</summary>
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    /// <summary>Loads assets from the "Resources" folder beside the program.</summary>
    public static class Resources
    {
        private static readonly string[] _textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt", ".md" };
        private static readonly string[] _imageExtensions = { ".png", ".jpg", ".jpeg" };
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>The asset at the path (with '/' or '\\', with or without extension) of the given type, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = Normalize(path);
            lock (_cache)
            {
                if (_cache.TryGetValue(key + "|" + systemTypeInstance.FullName, out Object cached) && cached != null) return cached;
            }
            string bare = Path.HasExtension(key) ? key.Substring(0, key.Length - Path.GetExtension(key).Length) : key;
            Object asset = Player.CreateResource(key, systemTypeInstance) ?? Player.CreateResource(bare, systemTypeInstance)
                           ?? LoadFile(key, systemTypeInstance) ?? Player.CreateFallbackResource(bare, systemTypeInstance)
                           ?? BlankArt(bare, systemTypeInstance);
            if (asset != null && !systemTypeInstance.IsInstanceOfType(asset)) asset = null;
            if (asset != null)
            {
                if (string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileName(bare);
                lock (_cache) _cache[key + "|" + systemTypeInstance.FullName] = asset;
            }
            return asset;
        }

        internal static void ClearCache()
        {
            lock (_cache) _cache.Clear();
        }

        /// <summary>
        /// Missing art is a blank placeholder: a plain material (also for an untyped load of an asset named as a
        /// material, e.g. "Materials/SolidMaterialOpaque") or a named shader (prefabs stay missing).
        /// </summary>
        private static Object BlankArt(string bare, Type type)
        {
            if (type == typeof(Material) || (type == typeof(Object) && bare.Contains("Material"))) return new Material(Shader.Find("Standard")) { name = Path.GetFileName(bare) };
            return type == typeof(Shader) ? Shader.Find(Path.GetFileName(bare)) : null;
        }

        private static string Normalize(string path) => path.Replace('\\', '/').Trim('/');

        /// <summary>The file at the path itself, or the file named so with any extension.</summary>
        private static Object LoadFile(string key, Type type)
        {
            string basePath = Path.Combine(Root, key);
            string dir = Path.GetDirectoryName(basePath);
            if (!Directory.Exists(dir)) return null;
            var candidates = new List<string>();
            if (File.Exists(basePath)) candidates.Add(basePath);
            string fileName = Path.GetFileName(basePath);
            foreach (string file in Directory.GetFiles(dir, fileName + ".*"))
                if (string.Equals(Path.GetFileNameWithoutExtension(file), fileName, StringComparison.Ordinal)) candidates.Add(file);
            foreach (string file in candidates)
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (Array.IndexOf(_imageExtensions, ext) >= 0 && (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Object)))
                {
                    var tex = new Texture2D(2, 2);
                    if (tex.LoadImage(File.ReadAllBytes(file))) return tex;
                }
                if (Array.IndexOf(_textExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllBytes(file));
            }
            return null;
        }
    }
}
