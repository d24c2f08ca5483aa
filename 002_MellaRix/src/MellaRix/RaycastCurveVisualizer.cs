/*
 * Draws a remote pointer's ray as a line with a small sphere at its end. The line bends into a
 * Bezier curve when the ray hits a collider and stays straight otherwise. Awake builds the line
 * renderer, the tip sphere and the curve helper, so it must run before Show, Hide or UpdateRay.
 * Each UpdateRay call first settles the hit and distance, then rewrites the line positions and
 * width, then moves and scales the sphere. Both later steps read the ray, hit and distance stored
 * by the first.
 */
using MellaRix.Geometry;
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix
{
    public class RaycastCurveVisualizer : MonoBehaviour, IRaycastVisualizer
    {
        /// <summary>
        /// The start and end widths are only the values set in Awake; UpdateLineWidth overwrites
        /// the end width on every update.
        /// </summary>
        private const float LINE_START_WIDTH = 0.001f;
        private readonly float LINE_END_WIDTH = 0.02f;
        private const float LINE_WIDTH_FACTOR = 0.5f;
        /// <summary>
        /// Lateral size grows by 0.005 per meter of distance, and distances under 1 meter are
        /// treated as 1.
        /// </summary>
        private const float POINTER_SIZE_PER_METER = 0.005f;

        [SerializeField, Tooltip("The default distance of the visual ray that is used when nothing is hit by the Raycast.")]
        private float _defaultDistance = 10;

        private LineRenderer _lineRenderer;
        private Transform _sphere;
        private Material _material;
        private float _distance;
        private IRemotePointer _remotePointer;
        private BezierCurve _bezierCurve;
        private RaycastHit _raycastHit;
        private Ray _ray;
        /// <summary>
        /// These scratch buffers are reused on every update: three Bezier control points and the
        /// sampled line positions. The positions array's length matches the renderer's position
        /// count.
        /// </summary>
        private Vector3[] _controlPoints = new Vector3[NUM_CONTROL_POINTS];
        private Vector3[] _linePositions = new Vector3[NUM_CURVE_POINTS];

        private static readonly int NUM_CONTROL_POINTS = 3;
        private static readonly int NUM_CURVE_POINTS = 20;

        #region Properties

        public float DefaultDistance
        {
            get
            {
                return _defaultDistance;
            }
            set
            {
                _defaultDistance = value;
            }
        }

        /// <summary>
        /// This is true only after Awake has created the line renderer and while Show has it
        /// enabled; the sphere's state is not checked.
        /// </summary>
        public bool IsVisible => _lineRenderer != null && _lineRenderer.enabled;

        #endregion

        #region MonoBehaviour Functions

        private void Awake()
        {
            // The IRemotePointer must be on the same GameObject, because ProcessRayCast reads its
            // LayerMask on every hit.
            _remotePointer = GetComponent<IRemotePointer>();
            InitializeMaterials();
            InitializeLineRenderer();
            InitializeSphere();
            _bezierCurve = new BezierCurve(NUM_CONTROL_POINTS, NUM_CURVE_POINTS);
        }
        #endregion

        private void InitializeMaterials()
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
            _lineRenderer.positionCount = NUM_CURVE_POINTS;

            // The colour stays white while alpha rises from 0 at the ray origin to 1 at the tip,
            // so the line fades in along its length.
            Gradient gradient = new Gradient();
            gradient.SetKeys(new GradientColorKey[]
            {
                new GradientColorKey(Color.white, 0f),
                new GradientColorKey(Color.white, 1f)
            }, new GradientAlphaKey[]
            {
                new GradientAlphaKey(0f, 0f),
                new GradientAlphaKey(1f, 1f)
            });
            _lineRenderer.colorGradient = gradient;
        }

        private void InitializeSphere()
        {
            _sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere).transform;
            _sphere.name = "Curved Pointer Tip";
            _sphere.SetParent(transform);
            _sphere.localScale = Vector3.one * 0.1f;
            // Removing the collider keeps the tip sphere from being hit by the physics raycasts it
            // is drawn for.
            Destroy(_sphere.GetComponent<Collider>());
            _sphere.GetComponent<MeshRenderer>().material = _material;
        }

        #region IRaycastVisualizer Functions

        public void Show()
        {
            _sphere.gameObject.SetActive(true);
            _lineRenderer.enabled = true;
        }

        public void Hide()
        {
            _sphere.gameObject.SetActive(false);
            _lineRenderer.enabled = false;
        }

        public void UpdateRay(Ray ray, RaycastHit raycastHit)
        {
            ProcessRayCast(ray, raycastHit);
            UpdateLineRenderer();
            UpdateSphere();
        }

        private void ProcessRayCast(Ray ray, RaycastHit raycastHit)
        {
            // On a hit, the ray is cast again with the pointer's layer mask, reaching 0.1 past the
            // reported distance. If that cast ends on the same collider, its hit replaces the
            // given one; otherwise the given hit is kept. A miss leaves handRay's collider null,
            // which never equals the non-null collider here.
            if (raycastHit.collider != null)
            {
                RaycastHit handRay;

                Physics.Raycast(ray, out handRay, raycastHit.distance + 0.1f, _remotePointer.LayerMask);

                if(handRay.collider == raycastHit.collider)
                {
                    raycastHit = handRay;
                }
            }
            _ray = ray;
            _raycastHit = raycastHit;
            // This must come after _raycastHit is set, since both the distance and the control
            // points read it.
            _distance = GetCurrentDistance();
            UpdateControlPoints();

        }

        private void UpdateControlPoints()
        {
            _controlPoints[0] = _ray.origin;
            // The middle control point lies at 90 percent of the distance along the straight ray.
            // With a hit 5 m away it sits 4.5 m out, so the curve follows the ray and bends toward
            // the hit point only near the end.
            _controlPoints[1] = _ray.GetPoint(0.9f * _distance);
            _controlPoints[2] = _raycastHit.point;
        }

        private void UpdateLineRenderer()
        {
            UpdatLinePositions();
            _lineRenderer.SetPositions(_linePositions);
            UpdateLineWidth();
        }

        private void UpdatLinePositions()
        {
            // The Bezier curve is sampled only on a hit; without a collider the line is
            // interpolated straight to the default-distance end instead.
            if (_raycastHit.collider != null)
            {
                _bezierCurve.CalculateCurvePoints(_controlPoints, _linePositions);
            }
            else
            {
                CalculateStraightLinePositions(_linePositions);
            }
        }

        private void CalculateStraightLinePositions(Vector3[] positions)
        {
            Vector3 startPoint = _ray.origin;
            Vector3 endPoint = GetCurrentEndPosition();
            for (int i = 0; i < NUM_CURVE_POINTS; i++)
            {
                // t runs from 0 to 1 in 19 equal steps, so the 20 positions start exactly at the
                // origin and end exactly at the end point.
                float t = (float)i / (NUM_CURVE_POINTS - 1);
                positions[i] = Vector3.Lerp(startPoint, endPoint, t);
            }
        }

        private void UpdateLineWidth()
        {
            // At 10 m, lateralSize is 0.05 and the end width is 0.025. At 0.4 m, the clamp to 1 m
            // gives 0.005 and 0.0025.
            float lateralSize = Mathf.Max(1, _distance) * POINTER_SIZE_PER_METER;
            _lineRenderer.startWidth = LINE_START_WIDTH;
            _lineRenderer.endWidth = lateralSize * LINE_WIDTH_FACTOR;
        }

        private void UpdateSphere()
        {
            _sphere.position = GetCurrentEndPosition();
            float lateralSize = Mathf.Max(1, _distance) * POINTER_SIZE_PER_METER;
            // The primitive sphere has a diameter of 1 unit, so the tip's diameter equals
            // lateralSize, which is 0.05 at 10 m.
            _sphere.localScale = Vector3.one * lateralSize;
        }
        #endregion

        private float GetCurrentDistance()
        {
            // A hit distance of 0, the value of a default RaycastHit, is treated as a miss, and
            // the visual ray then uses DefaultDistance.
            if (_raycastHit.distance == 0)
            {
                return DefaultDistance;
            }
            return _raycastHit.distance;
        }

        private Vector3 GetCurrentEndPosition()
        {
            // This uses the same zero-distance test as GetCurrentDistance, so the end point and
            // the width scaling agree on hit or miss.
            if (_raycastHit.distance == 0)
            {
                return _ray.GetPoint(DefaultDistance);
            }
            return _raycastHit.point;
        }
    }
}
