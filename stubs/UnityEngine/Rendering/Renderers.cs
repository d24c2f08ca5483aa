// Stand-in for Unity's UnityEngine.MeshFilter, Renderer and its kinds (MeshRenderer, LineRenderer,
// SpriteRenderer) (the engine is not rebuilt here): they hold their state;
// `material` gives this renderer its own copy as Unity does; bounds are the world AABB of the mesh (or line
// points) through the transform. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum LineAlignment { View = 0, TransformZ = 1, Local = 1 }

    /// <summary>Holds the mesh of an object.</summary>
    public class MeshFilter : Component
    {
        private Mesh _mesh;
        private bool _ownMesh;

        public Mesh sharedMesh
        {
            get => _mesh;
            set
            {
                _mesh = value;
                _ownMesh = false;
            }
        }

        /// <summary>This filter's own copy of the shared mesh (made on first use).</summary>
        public Mesh mesh
        {
            get
            {
                if (!_ownMesh && _mesh != null)
                {
                    var copy = _mesh.Copy();
                    copy.name = _mesh.name + " Instance";
                    _mesh = copy;
                }
                else if (_mesh == null)
                {
                    _mesh = new Mesh();
                }
                _ownMesh = true;
                return _mesh;
            }
            set => sharedMesh = value;
        }
    }

    /// <summary>Base of renderers: materials, visibility and shadow settings.</summary>
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool[] _owned = new bool[0];
        private Dictionary<int, MaterialPropertyBlock> _blocks;

        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set
            {
                // New arrays on every change: a copied renderer never shares its material slots.
                var m = _materials.Length == 0 ? new Material[1] : (Material[])_materials.Clone();
                var o = _owned.Length == 0 ? new bool[1] : (bool[])_owned.Clone();
                m[0] = value;
                o[0] = false;
                _materials = m;
                _owned = o;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set
            {
                _materials = value == null ? new Material[0] : (Material[])value.Clone();
                _owned = new bool[_materials.Length];
            }
        }

        /// <summary>The first material, copied for this renderer on first use.</summary>
        public Material material
        {
            get => _materials.Length > 0 ? Own(0) : null;
            set => sharedMaterial = value;
        }

        /// <summary>All materials, each copied for this renderer on first use.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    Own(i);
                }
                return (Material[])_materials.Clone();
            }
            set => sharedMaterials = value;
        }

        /// <summary>World-space bounds.</summary>
        public virtual Bounds bounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                var mesh = filter != null ? filter.sharedMesh : null;
                return mesh == null ? new Bounds(transform.position, Vector3.zero) : WorldBounds(mesh.bounds, transform.localToWorldMatrix);
            }
        }

        /// <summary>Overrides for all materials (index -1) or for one material.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) => SetPropertyBlock(properties, -1);

        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex)
        {
            _blocks = _blocks == null ? new Dictionary<int, MaterialPropertyBlock>() : new Dictionary<int, MaterialPropertyBlock>(_blocks);
            if (properties == null)
            {
                _blocks.Remove(materialIndex);
                return;
            }
            var copy = new MaterialPropertyBlock();
            copy.Properties.CopyFrom(properties.Properties);
            _blocks[materialIndex] = copy;
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest) => GetPropertyBlock(dest, -1);

        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex)
        {
            dest.Clear();
            if (_blocks != null && _blocks.TryGetValue(materialIndex, out var block))
            {
                dest.Properties.CopyFrom(block.Properties);
            }
        }

        /// <summary>Axis-aligned box around the eight corners of a local box moved by a matrix.</summary>
        internal static Bounds WorldBounds(Bounds local, Matrix4x4 m)
        {
            var c = m.MultiplyPoint3x4(local.center);
            var e = local.extents;
            var ax = m.MultiplyVector(new Vector3(e.x, 0f, 0f));
            var ay = m.MultiplyVector(new Vector3(0f, e.y, 0f));
            var az = m.MultiplyVector(new Vector3(0f, 0f, e.z));
            var ext = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(c, ext * 2f);
        }

        private Material Own(int i)
        {
            if (!_owned[i])
            {
                var m = (Material[])_materials.Clone();
                var o = (bool[])_owned.Clone();
                if (m[i] != null)
                {
                    m[i] = new Material(m[i]) { name = m[i].name + " (Instance)" };
                }
                o[i] = true;
                _materials = m;
                _owned = o;
            }
            return _materials[i];
        }
    }

    /// <summary>Draws the mesh of the MeshFilter (nothing drawn here).</summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>A polyline: points, widths and colours held.</summary>
    public class LineRenderer : Renderer
    {
        // A new line has two points, as in Unity.
        private Vector3[] _positions = { Vector3.zero, Vector3.forward };
        private LineRenderer _positionsOwner;
        private AnimationCurve _widthCurve = AnimationCurve.Constant(0f, 1f, 1f);
        private Gradient _colorGradient = new Gradient();

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get => _widthCurve.Evaluate(0f) * widthMultiplier; set => SetWidth(value, endWidth); }
        public float endWidth { get => _widthCurve.Evaluate(1f) * widthMultiplier; set => SetWidth(startWidth, value); }
        public float widthMultiplier { get; set; } = 1f;

        /// <summary>A copy of the width curve, as Unity gives (set stores a copy).</summary>
        public AnimationCurve widthCurve
        {
            get => new AnimationCurve(_widthCurve.keys);
            set => _widthCurve = new AnimationCurve(value.keys);
        }

        /// <summary>A copy of the colour gradient, as Unity gives (set stores a copy).</summary>
        public Gradient colorGradient
        {
            get => Copy(_colorGradient);
            set => _colorGradient = Copy(value);
        }

        public LineAlignment alignment { get; set; }

        public int positionCount
        {
            get => _positions.Length;
            set => System.Array.Resize(ref _positions, System.Math.Max(value, 0));
        }

        public void SetPosition(int index, Vector3 position) => Writable()[index] = position;

        public void SetPositions(Vector3[] positions)
        {
            var p = Writable();
            for (int i = 0; i < positions.Length && i < p.Length; i++)
            {
                p[i] = positions[i];
            }
        }

        /// <summary>Removes points closer than tolerance to the line through their neighbours (Ramer-Douglas-Peucker).</summary>
        public void Simplify(float tolerance)
        {
            if (_positions.Length < 3)
            {
                return;
            }
            var keep = new bool[_positions.Length];
            keep[0] = keep[keep.Length - 1] = true;
            var stack = new Stack<(int, int)>();
            stack.Push((0, _positions.Length - 1));
            while (stack.Count > 0)
            {
                var (a, b) = stack.Pop();
                float max = 0f;
                int idx = -1;
                for (int i = a + 1; i < b; i++)
                {
                    var ab = _positions[b] - _positions[a];
                    var ap = _positions[i] - _positions[a];
                    float d = ab.sqrMagnitude < 1e-12f ? ap.magnitude : Vector3.Cross(ab, ap).magnitude / ab.magnitude;
                    if (d > max)
                    {
                        max = d;
                        idx = i;
                    }
                }
                if (idx >= 0 && max > tolerance)
                {
                    keep[idx] = true;
                    stack.Push((a, idx));
                    stack.Push((idx, b));
                }
            }
            var result = new List<Vector3>();
            for (int i = 0; i < keep.Length; i++)
            {
                if (keep[i])
                {
                    result.Add(_positions[i]);
                }
            }
            _positions = result.ToArray();
        }

        /// <summary>World bounds of the points.</summary>
        public override Bounds bounds
        {
            get
            {
                if (_positions.Length == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                var b = new Bounds(Point(0), Vector3.zero);
                for (int i = 1; i < _positions.Length; i++)
                {
                    b.Encapsulate(Point(i));
                }
                return b;
            }
        }

        /// <summary>The point array, first copied if it came from another renderer (Instantiate copies fields).</summary>
        private Vector3[] Writable()
        {
            if (_positionsOwner != this)
            {
                _positions = (Vector3[])_positions.Clone();
                _positionsOwner = this;
            }
            return _positions;
        }

        private Vector3 Point(int i) => useWorldSpace ? _positions[i] : transform.TransformPoint(_positions[i]);

        private static Gradient Copy(Gradient g) => new Gradient { mode = g.mode, colorKeys = g.colorKeys, alphaKeys = g.alphaKeys };

        private void SetWidth(float start, float end)
        {
            widthMultiplier = 1f;
            _widthCurve = AnimationCurve.Linear(0f, start, 1f, end);
        }
    }

    /// <summary>Draws a sprite (nothing drawn here): sprite, colour and flips held.</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }
}
