/*
 * Start loads the shared material, adds a hidden LineRenderer and creates a sphere without a
 * collider. Show and Hide return early until the sphere exists, and UpdateRay needs Start to have
 * run. Each UpdateRay stores the ray and hit and derives a distance. From it, the method fills
 * three control points, the twenty line positions, the line widths, and the sphere's position and
 * scale. A hit gives a curve through the ray origin, a point at 90% of the distance along the ray,
 * and the hit point; no hit gives a straight line to DefaultDistance.
 */
using MellaRix.Geometry;
using MellaRix.Selection;
using MellaRix.Utilities;
using UnityEngine;

/// <summary>
/// Visualization for a <see cref="RemoteSelectionPointer"/>. The visualization renders a bezier curve for
/// a specified -raycast and a sphere at the end position that indicates where the ray hit an object or
/// if no object was hit.
/// </summary>
public class RemoteSelectionRaycastCurveVisualizer : MonoBehaviour, IRaycastVisualizer
{
    #region Private Members

    /// <summary>
    /// Sizes of the two position buffers, which are allocated once and reused on every update; the
    /// curve count also sets LineRenderer.positionCount.
    /// </summary>
    private static readonly int NUM_CONTROL_POINTS = 3;
    private static readonly int NUM_CURVE_POINTS = 20;
    private readonly float LINE_END_WIDTH = 0.02f;
    private const float LINE_START_WIDTH = 0.001f;
    private const float LINE_WIDTH_FACTOR = 0.5f;
    /// <summary>
    /// Scale per metre of distance for the sphere and, halved by LINE_WIDTH_FACTOR, for the line's
    /// end width.
    /// </summary>
    private const float POINTER_SIZE_PER_METER = 0.005f;

    [SerializeField]
    [Tooltip("The default distance of the visual ray that is used when nothing is hit by the Raycast.")]
    private float _defaultDistance = 10.0f;

    private LineRenderer _lineRenderer;
    private Transform _sphere;
    private Material _material;
    private Vector3[] _controlPoints = new Vector3[NUM_CONTROL_POINTS];
    private Vector3[] _linePositions = new Vector3[NUM_CURVE_POINTS];
    private float _distance;
    private RemoteSelectionPointer _remoteSelection;
    private BezierCurve _bezierCurve;
    private RaycastHit _raycastHit;
    private Ray _ray;

    #endregion


    #region Public Properties

    public float DefaultDistance { get => _defaultDistance; set => _defaultDistance = value; }

    public bool IsVisible => _lineRenderer != null && _lineRenderer.enabled;

    #endregion


    #region Protected Methods

    private void Start()
    {
        _remoteSelection = GetComponent<RemoteSelectionPointer>();

        InitializeMaterials();
        InitializeLineRenderer();
        InitializeSphere();

        _bezierCurve = new BezierCurve(NUM_CONTROL_POINTS, NUM_CURVE_POINTS);
    }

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

        Gradient gradient = new Gradient();
        // Alpha runs from 0 at the ray origin to 1 at the end, so the line fades in towards the
        // target.
        gradient.SetKeys(new GradientColorKey[] { new GradientColorKey(Color.white, 0.0f), new GradientColorKey(Color.white, 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(0.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) }
        );

        _lineRenderer.colorGradient = gradient;
    }

    private void InitializeSphere()
    {
        _sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere).transform;
        _sphere.name = "PointerSelection";
        _sphere.SetParent(transform);
        _sphere.localScale = Vector3.one * 0.1f;
        // The collider is removed so the sphere itself cannot be struck by later raycasts.
        Destroy(_sphere.GetComponent<Collider>());
        _sphere.GetComponent<MeshRenderer>().material = _material;
    }
    #endregion

    #region Public API
    public void Show()
    {
        if (_sphere == null)
        {
            return;
        }

        _sphere.gameObject.SetActive(true);
        _lineRenderer.enabled = true;
    }

    public void Hide()
    {
        if (_sphere == null)
        {
            return;
        }

        _sphere.gameObject.SetActive(false);
        _lineRenderer.enabled = false;
    }

    public void UpdateRay(Ray ray, RaycastHit raycastHit)
    {
        ProcessRayCast(ray, raycastHit);
        UpdateLineRenderer();
        UpdateSphere();
    }
    #endregion

    #region Utilities

    private void ProcessRayCast(Ray ray, RaycastHit raycastHit)
    {
        // The hit is cast again up to 0.1 beyond its distance with the pointer's LayerMask. The
        // new hit is adopted only if it strikes the same collider; otherwise the given hit is
        // kept.
        if (raycastHit.collider != null)
        {
            Physics.Raycast(ray, out RaycastHit newRaycastHit, raycastHit.distance + 0.1f, _remoteSelection.LayerMask);

            if (newRaycastHit.collider == raycastHit.collider)
            {
                raycastHit = newRaycastHit;
            }
        }

        _ray = ray;
        _raycastHit = raycastHit;
        _distance = GetCurrentDistance();

        UpdateControlPoints();
    }

    private void UpdateControlPoints()
    {
        _controlPoints[0] = _ray.origin;
        // The middle control point sits on the straight ray, so the curve leaves the origin along
        // the pointing direction before bending to the hit point.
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
        if (_raycastHit.collider != null)
        {
            _bezierCurve.CalculateCurvePoints(_controlPoints, _linePositions);
        }
        else
        {
            // Nothing hit. Draw straight line to default distance.
            CalculateStraightLinePositions(_linePositions);
        }
    }

    private void CalculateStraightLinePositions(Vector3[] positions)
    {
        Vector3 startPosition = _ray.origin;
        Vector3 endPosition = GetCurrentEndPosition();

        for (int i = 0; i < NUM_CURVE_POINTS; i++)
        {
            // t runs from 0 to 1 inclusive: with 20 points, i = 19 gives t = 1, the end position.
            float t = (float)i / (NUM_CURVE_POINTS - 1);
            positions[i] = Vector3.Lerp(startPosition, endPosition, t);
        }
    }

    private void UpdateLineWidth()
    {
        // Distances under 1 m count as 1. At 10 m the end width is 10 × 0.005 × 0.5 = 0.025; at
        // 0.3 m it is 0.0025.
        float newSize = Mathf.Max(1.0f, _distance) * POINTER_SIZE_PER_METER;

        _lineRenderer.startWidth = LINE_START_WIDTH;
        _lineRenderer.endWidth = newSize * LINE_WIDTH_FACTOR;
    }

    private void UpdateSphere()
    {
        _sphere.position = GetCurrentEndPosition();
        float newSize = Mathf.Max(1.0f, _distance) * POINTER_SIZE_PER_METER;
        _sphere.localScale = Vector3.one * newSize;
    }

    private float GetCurrentDistance()
    {
        // A distance of 0 is read as no hit, since a RaycastHit that struck nothing keeps its
        // default distance.
        if (_raycastHit.distance == 0)
        {
            return DefaultDistance;
        }

        return _raycastHit.distance;
    }

    private Vector3 GetCurrentEndPosition()
    {
        if (_raycastHit.distance == 0)
        {
            return _ray.GetPoint(DefaultDistance);
        }

        return _raycastHit.point;
    }

    #endregion
}
