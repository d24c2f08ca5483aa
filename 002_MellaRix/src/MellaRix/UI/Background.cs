using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.UI
{
    /// <summary>
    /// A flat rectangular panel behind texts. Its pivot sits on one short edge: the panel runs its
    /// length away from the pivot and its height towards its Direction (DOWN: the panel hangs below
    /// the pivot). The length is given in multiples of the height.
    /// </summary>
    [RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
    public class Background : MonoBehaviour
    {
        [SerializeField]
        private Direction _direction = Direction.DOWN;
        [SerializeField]
        private float _height = 0.05f;
        [SerializeField]
        private float _length = 1f;

        private Mesh _mesh;

        public float Height => _height;

        /// <summary>
        /// The length in multiples of the height.
        /// </summary>
        public float Length => _length;

        private void Awake()
        {
            Rebuild();
        }

        public void Initialize(Direction direction, float length, float height)
        {
            _direction = direction;
            _height = Mathf.Max(height, 0f);
            _length = Mathf.Max(length, 1f);
            Rebuild();
        }

        /// <summary>
        /// Sets the length (in multiples of the height, at least 1) and rebuilds the panel.
        /// </summary>
        public void ChangeSize(float length)
        {
            _length = Mathf.Max(length, 1f);
            Rebuild();
        }

        private void Rebuild()
        {
            Vector3 across = _direction.GetDirectionVector() * _height;
            bool isVertical = _direction == Direction.LEFT || _direction == Direction.RIGHT;
            Vector3 along = (isVertical ? Vector3.up : Vector3.right) * (_length * _height);

            if (_mesh == null)
            {
                _mesh = new Mesh { name = "Background" };
                GetComponent<MeshFilter>().mesh = _mesh;
            }
            _mesh.Clear();
            _mesh.vertices = new[] { Vector3.zero, along, along + across, across };
            _mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
            // Both windings, so the panel shows from either side.
            _mesh.triangles = new[] { 0, 1, 2, 0, 2, 3, 0, 2, 1, 0, 3, 2 };
            _mesh.RecalculateNormals();
            _mesh.RecalculateBounds();
        }
    }

    /// <summary>
    /// Creates background panels as new objects.
    /// </summary>
    public static class BackgroundFactory
    {
        public static Background CreateBackground(Direction direction, float length, float height)
        {
            var panel = new GameObject("Background", typeof(MeshFilter), typeof(MeshRenderer));
            panel.GetComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Color")) { color = new Color(0f, 0f, 0f, 0.6f) };
            var background = panel.AddComponent<Background>();
            background.Initialize(direction, length, height);
            return background;
        }
    }
}
