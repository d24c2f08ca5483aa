// Stand-in for Unity's UnityEngine.Shader, Material and MaterialPropertyBlock (the engine is not rebuilt
// here): a shader is a named object; a material holds its shader, named properties and keywords.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>Depth/stencil comparison, used as an int material property.</summary>
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }

    /// <summary>How a renderer casts shadows.</summary>
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    /// <summary>A shader known by name; global properties are held here.</summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly List<string> _names = new List<string>();
        private static readonly Dictionary<string, object> _globals = new Dictionary<string, object>();
        private static readonly HashSet<string> _globalKeywords = new HashSet<string>();

        private Shader(string shaderName) { name = shaderName; }

        /// <summary>The shader of that name (made on first use; the renderer's shaders are not here to check).</summary>
        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            // Any name, known or not, gives a shader here: it is made on the first call and
            // cached, so later calls with the same name return the same object. Unity returns null
            // for a shader name it cannot find.
            if (!_shaders.TryGetValue(name, out var shader))
            {
                shader = new Shader(name);
                _shaders[name] = shader;
            }
            return shader;
        }

        /// <summary>
        /// Every shader reports queue 2000 here. In Unity the value comes from the shader's own
        /// Queue tag, such as 3000 for transparent shaders.
        /// </summary>
        public int renderQueue => 2000;

        public static int PropertyToID(string name)
        {
            lock (_ids)
            {
                if (!_ids.TryGetValue(name, out int id))
                {
                    id = _names.Count;
                    _names.Add(name);
                    _ids[name] = id;
                }
                return id;
            }
        }

        internal static string IdToName(int id)
        {
            lock (_ids)
            {
                return id >= 0 && id < _names.Count ? _names[id] : "#" + id;
            }
        }

        public static void SetGlobalColor(string name, Color value) => _globals[name] = value;
        public static void SetGlobalFloat(string name, float value) => _globals[name] = value;
        public static void SetGlobalInt(string name, int value) => _globals[name] = (float)value;
        public static void SetGlobalVector(string name, Vector4 value) => _globals[name] = value;
        public static void SetGlobalTexture(string name, Texture value) => _globals[name] = value;
        public static void EnableKeyword(string keyword) => _globalKeywords.Add(keyword);
        public static void DisableKeyword(string keyword) => _globalKeywords.Remove(keyword);
    }

    /// <summary>Named shader properties (shared by Material and MaterialPropertyBlock).</summary>
    internal class ShaderProperties
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal T Get<T>(string name, T fallback) => Values.TryGetValue(name, out var v) && v is T t ? t : fallback;

        internal void CopyFrom(ShaderProperties other)
        {
            Values.Clear();
            foreach (var kv in other.Values)
            {
                Values[kv.Key] = kv.Value;
            }
        }
    }

    /// <summary>A material: shader, named properties, keywords and render queue.</summary>
    public class Material : Object
    {
        private ShaderProperties _ownProps = new ShaderProperties();
        private HashSet<string> _ownKeywords = new HashSet<string>();
        private int _ownerId;
        private int _renderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        /// <summary>A copy of the material (its shader, properties, keywords and queue).</summary>
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            Props.CopyFrom(source.Props);
            Keywords.UnionWith(source.Keywords);
            _renderQueue = source._renderQueue;
        }

        public Shader shader { get; set; }

        /// <summary>The properties, first copied if this material is a member-wise copy (Instantiate) of another.</summary>
        private ShaderProperties Props
        {
            get
            {
                Own();
                return _ownProps;
            }
        }

        private HashSet<string> Keywords
        {
            get
            {
                Own();
                return _ownKeywords;
            }
        }

        public int renderQueue
        {
            get => _renderQueue >= 0 ? _renderQueue : (shader != null ? shader.renderQueue : 2000);
            set => _renderQueue = value;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        /// <summary>True for a property set on this material or one that every shader here has (_Color, _MainTex).</summary>
        public bool HasProperty(string name) => Props.Values.ContainsKey(name) || name == "_Color" || name == "_MainTex";

        public void SetColor(string name, Color value) => Props.Values[name] = value;
        public void SetColor(int nameID, Color value) => SetColor(Shader.IdToName(nameID), value);
        public Color GetColor(string name) => Props.Get(name, name == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f));
        public void SetFloat(string name, float value) => Props.Values[name] = value;
        public float GetFloat(string name) => Props.Get(name, 0f);
        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetVector(string name, Vector4 value) => Props.Values[name] = value;
        public void SetTexture(string name, Texture value) => Props.Values[name] = value;
        public Texture GetTexture(string name) => Props.Get<Texture>(name, null);
        public void SetTextureScale(string name, Vector2 value) => Props.Values[name + "_ST.scale"] = value;
        public Vector2 GetTextureScale(string name) => Props.Get(name + "_ST.scale", Vector2.one);
        public void SetTextureOffset(string name, Vector2 value) => Props.Values[name + "_ST.offset"] = value;
        public Vector2 GetTextureOffset(string name) => Props.Get(name + "_ST.offset", Vector2.zero);

        public void EnableKeyword(string keyword) => Keywords.Add(keyword);
        public void DisableKeyword(string keyword) => Keywords.Remove(keyword);

        private void Own()
        {
            if (_ownerId != GetInstanceID())
            {
                var props = new ShaderProperties();
                props.CopyFrom(_ownProps);
                _ownProps = props;
                _ownKeywords = new HashSet<string>(_ownKeywords);
                _ownerId = GetInstanceID();
            }
        }

        /// <summary>No GPU pass to activate; reported as done.</summary>
        public bool SetPass(int pass) => true;
    }

    /// <summary>Per-renderer property overrides.</summary>
    public sealed class MaterialPropertyBlock
    {
        internal readonly ShaderProperties Properties = new ShaderProperties();

        public void Clear() => Properties.Values.Clear();
        public void SetColor(string name, Color value) => Properties.Values[name] = value;
        public Color GetColor(string name) => Properties.Get(name, new Color(0f, 0f, 0f, 0f));
        public void SetFloat(string name, float value) => Properties.Values[name] = value;
    }
}
