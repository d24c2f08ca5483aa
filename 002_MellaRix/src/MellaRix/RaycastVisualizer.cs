/*
 * Draws a straight two-point line from a ray's origin to its hit, or to DefaultDistance along the
 * ray when nothing is hit, and widens the far end with distance. Awake loads two materials and
 * adds a disabled LineRenderer, and Show and Hide toggle it. UpdateRay computes the endpoints and
 * distance before writing them to the line.
 */
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix
{
    public class RaycastVisualizer : MonoBehaviour, IRaycastVisualizer
    {
        private const float LINE_START_WIDTH = 0.001f;
        private readonly float LINE_END_WIDTH = 0.02f;
        const float LINE_WIDTH_FACTOR = 0.5f;
        const float POINTER_SIZE_PER_METER = 0.005f;

        /// <summary>
        /// Both loaded materials are assigned together as the renderer's material list; a failed
        /// load leaves a null entry.
        /// </summary>
        private Material[] _materials = new Material[2];

        [SerializeField]
        private float _maxDistance = 100f;

        private float _distance;
        private Vector3 _startPosition;
        private Vector3 _endPosition;
        private LineRenderer _lineRenderer;
        private IRemotePointer _remotePointer;

        #region Properties

        public float DefaultDistance
        {
            get
            {
                return _maxDistance;
            }
            set
            {
                _maxDistance = value;
            }
        }
        /// <summary>
        /// Show and Hide set this flag; it is tracked separately from the renderer's enabled state.
        /// </summary>
        public bool IsVisible { get; set; }
        #endregion

        #region MonoBehaviour Functions

        private void Awake()
        {
            _remotePointer = GetComponent<IRemotePointer>();
            InitializeMaterials();
            InitializeLineRenderer();
        }

        #endregion

        private void InitializeMaterials()
        {
            _materials[0] = Resources.Load("Materials/RemoteSelectionMaterial") as Material;
            _materials[1] = Resources.Load("Materials/PointerSilhouette") as Material;
        }

        private void InitializeLineRenderer()
        {
            _lineRenderer = gameObject.AddComponent<LineRenderer>();
            _lineRenderer.startWidth = LINE_START_WIDTH;
            _lineRenderer.endWidth = LINE_END_WIDTH;
            _lineRenderer.enabled = false;
            _lineRenderer.materials = _materials;
        }

        #region IRaycastVisualizer Functions

        public void Show()
        {
            _lineRenderer.enabled = true;
            IsVisible = true;
        }

        public void Hide()
        {
            _lineRenderer.enabled = false;
            IsVisible = false;
        }

        public void UpdateRay(Ray ray, RaycastHit raycastHit)
        {
            UpdateValues(ray, raycastHit);
            UpdateLine();
        }

        private void UpdateValues(Ray ray, RaycastHit raycastHit)
        {
            // A zero hit distance counts as a miss, and _maxDistance, 100 by default, then sets
            // the line length.
            if (raycastHit.distance == 0)
            {
                _distance = DefaultDistance;
            }
            else
            {
                _distance = raycastHit.distance;
            }
            _startPosition = ray.origin;

            // Ray directions are unit length, so the end lands distance meters along the ray,
            // which on a hit is the hit point.
            _endPosition = CalculateCurrentEndPosition(ray, _distance);
        }

        private void UpdateLine()
        {
            UpdateLinePositions(_startPosition, _endPosition);
            UpdateLineWidth(_distance);
        }

        private void UpdateLinePositions(Vector3 startPosition, Vector3 endPosition)
        {
            // Only indices 0 and 1 are written, so the line is a single straight segment.
            _lineRenderer.SetPosition(0, startPosition);
            _lineRenderer.SetPosition(1, endPosition);
        }

        private void UpdateLineWidth(float distance)
        {
            // Width grows by 0.005 per meter, with distances under 1 m clamped to 1. At the 100 m
            // default the end width is 0.25.
            float lateralSize = Mathf.Max(1, distance) * POINTER_SIZE_PER_METER;
            _lineRenderer.startWidth = LINE_START_WIDTH;
            _lineRenderer.endWidth = lateralSize * LINE_WIDTH_FACTOR;
        }
        #endregion

        private Vector3 CalculateCurrentEndPosition(Ray ray, float distance)
        {
            return ray.origin + ray.direction * distance;
        }
    }
}
