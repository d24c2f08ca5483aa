/*
 * Draws a remote-selection ray as a line from the ray origin to the hit point, or to a default
 * length on a miss, with a small sphere marking the end. Start loads the shared material and then
 * creates the line renderer and the sphere that use it, so Show, Hide and UpdateRay need Start to
 * have run first. Each UpdateRay stores the distance and the endpoints, then resizes the line end
 * and the sphere with distance so the pointer stays readable far away.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace MellaRix.Selection
{
    public class RemoteSelectionRaycastVisualizer : MonoBehaviour, MellaRix.Utilities.IRaycastVisualizer
    {
        private const float LINE_START_WIDTH = 0.001f;
        /// <summary>
        /// This is only the starting end width; UpdateLineWidth replaces it on the first ray
        /// update.
        /// </summary>
        private readonly float LINE_END_WIDTH = 0.02f;
        private const float LINE_WIDTH_FACTOR = 0.5f;
        private const float POINTER_SIZE_PER_METER = 0.005f;
        
        [SerializeField] private float _maxDistance = 100f;
        
        private float _distance;
        private Vector3 _startPosition;
        private Vector3 _endPosition;

        private LineRenderer _lineRenderer;
        private Transform _sphere;
        private Material _material;

        public float DefaultDistance
        {
            get => _maxDistance;
            set => _maxDistance = value;
        }
        
        public bool IsVisible { get; set; }
        
        private void Start()
        {
            InitializingMaterials();
            InitializeLineRenderer();
            InitializingSphere();
        }
        
        private void InitializingMaterials()
        {
            _material = Resources.Load("Materials/RemoteSelectionMaterial") as Material;
        }
        
        private void InitializeLineRenderer()
        {
            _lineRenderer = gameObject.AddComponent<LineRenderer>();
            _lineRenderer.startWidth = LINE_START_WIDTH;
            _lineRenderer.endWidth = LINE_END_WIDTH;
            _lineRenderer.enabled = false;
            _lineRenderer.sharedMaterial = _material;
        }
        
        /// <summary>
        /// The sphere's collider is destroyed so that physics casts cannot hit the marker itself.
        /// Its initial 0.1 scale is overwritten by UpdateSphereScale on the first update.
        /// </summary>
        private void InitializingSphere()
        {
            _sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere).transform;
            _sphere.name = "PointerSelection";
            _sphere.SetParent(transform);
            _sphere.localScale = Vector3.one * 0.1f;
            Destroy(_sphere.GetComponent<Collider>());
            _sphere.GetComponent<MeshRenderer>().material = _material;
        }

        public void Show()
        {
            _sphere.gameObject.SetActive(true);
            _lineRenderer.enabled = true;
            IsVisible = true;
        }

        public void Hide()
        {
            _sphere.gameObject.SetActive(false);
            _lineRenderer.enabled = false;
            IsVisible = false;
        }

        public void UpdateRay(Ray ray, RaycastHit raycastHit)
        {
            UpdateValues(ray, raycastHit);
            UpdatePointer();
        }
        
        private void UpdateValues(Ray ray, RaycastHit raycastHit)
        {
            // A default RaycastHit, which is what a miss returns, has distance 0. Zero is
            // therefore read as no hit, and the line extends to DefaultDistance (100 by default).
            // A real hit at distance 0 is treated the same way.
            if (raycastHit.distance == 0)
            {
                _distance = DefaultDistance;
            }
            else
            {
                _distance = raycastHit.distance;
            }

            _startPosition = ray.origin;
            _endPosition = CalculateCurrentEndPosition(ray, _distance);
        }
        
        private void UpdatePointer()
        {
            UpdateLinePositions(_startPosition, _endPosition);
            UpdateLineWidth(_distance);
            UpdateSpherePosition(_endPosition);
            UpdateSphereScale(_distance);
        }
        
        private void UpdateLinePositions(Vector3 startPosition, Vector3 endPosition)
        {
            _lineRenderer.SetPosition(0, startPosition);
            _lineRenderer.SetPosition(1, endPosition);
        }
        
        /// <summary>
        /// Size grows by 0.005 per metre, with a floor of 1 m. At 3 m the size is 0.015 and the end
        /// width 0.0075. At 0.4 m the floor gives 0.005 and 0.0025. A miss at 100 m gives 0.5 and
        /// 0.25.
        /// </summary>
        private void UpdateLineWidth(float distance)
        {
            var size = Mathf.Max(1, distance) * POINTER_SIZE_PER_METER;
            _lineRenderer.startWidth = LINE_START_WIDTH;
            _lineRenderer.endWidth = size * LINE_WIDTH_FACTOR;
        }
        
        private void UpdateSpherePosition(Vector3 endPosition)
        {
            _sphere.position = endPosition;
        }
        
        /// <summary>
        /// Uses the same sizing as the line, applied directly as the sphere's scale, so the marker
        /// is twice the line's end width.
        /// </summary>
        private void UpdateSphereScale(float distance)
        {
            var size = Mathf.Max(1, distance) * POINTER_SIZE_PER_METER;
            _sphere.localScale = Vector3.one * size;
        }
        
        private Vector3 CalculateCurrentEndPosition(Ray ray, float distance)
        {
            return ray.origin + ray.direction * distance;
        }

        /// <summary>
        /// The line hit is ignored; only the sphere-cast hit sets the drawn length.
        /// </summary>
        public void UpdateRay(Ray ray, RaycastHit raycastSphereHit, RaycastHit raycastLineHit)
        {
            UpdateRay(ray, raycastSphereHit);
        }
    }
}
