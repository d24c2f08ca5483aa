/*
 * Builds and drives the reach-zone visualization: four spheres, an inner and an outer one around
 * each of two shoulder points. Their radii, centers and colors are pushed to shader globals and to
 * the spheres' materials. Awake wires in the required ReachAreaТracking, creates the spheres and
 * registers a ReachAreaCameraConfiguration. Enabling and disabling the component activates or
 * deactivates that configuration and makes the tracker look up its hand bones again.
 * SetCalibration places the origin from a head pose and, when a HumanModel is given, derives the
 * shoulder offset, zone spacing and radii from its body sizes. Update refreshes the zone centers
 * and partner-sphere data every frame.
 */
using MellaRix.Rendering;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Ergonomics
{
    [RequireComponent(typeof(ReachAreaТracking))]
    public class ReachAreaEffect : MonoBehaviour
    {
        /// <summary>
        /// Index layout of the sphere and renderer arrays: the inner pair comes first, left before
        /// right, then the outer pair.
        /// </summary>
        private const int INNER_LEFT = 0;
        private const int INNER_RIGHT = 1;
        private const int OUTER_LEFT = 2;
        private const int OUTER_RIGHT = 3;

        [SerializeField]
        [Tooltip("The color for the outer zone (affects both parts of the visualization).")]
        private Color _outerZoneColor = Color.blue;

        [SerializeField]
        [Tooltip("The color for the inner zone (affects both parts of the visualization).")]
        private Color _innerZoneColor = new Color(1.0f, 0.5f, 0.0f, 1.0f);

        [SerializeField]
        [Tooltip("The color for the intersection of the outer spheres.")]
        private Color _intersectionZoneColor = new Color(0.0f, 0.5f, 0.0f, 1.0f);

        [SerializeField]
        [Tooltip("The radius of the two inner reach area spheres.")]
        private float _innerRadius = 0.4f;

        [SerializeField]
        [Tooltip("The radius of the two outer reach area spheres.")]
        private float _outerRadius = 0.6f;

        [Tooltip("Shader to use for rendering CAD objects when the effect is active.")]
        public Shader ReachZoneReplacementShader;

        [Tooltip("Material for the two inner spheres.")]
        public Material SphereMaterialInner;

        [Tooltip("Material for the two outer spheres.")]
        public Material SphereMaterialOuter;

        [SerializeField] private Camera _reachAreaCamera;

        private Transform _leftZone, _rightZone;
        private GameObject[] _reachAreaSpheres;
        private MeshRenderer[] _reachAreaRenderers;

        private ReachAreaCameraConfiguration _cameraConfig;

        private ReachAreaТracking _reachAreaТracking;

        /// <summary>
        /// Each color setter also writes the matching shader global at once, so a change shows
        /// without waiting for another call.
        /// </summary>
        public Color OuterZoneColor
        {
            get => _outerZoneColor;
            set
            {
                _outerZoneColor = value;
                Shader.SetGlobalColor("_OuterZone", _outerZoneColor);
            }
        }

        public Color InnerZoneColor
        {
            get => _innerZoneColor;
            set
            {
                _innerZoneColor = value;
                Shader.SetGlobalColor("_InnerZone", _innerZoneColor);
            }
        }

        public Color IntersectionZoneColor
        {
            get => _intersectionZoneColor;
            set
            {
                _intersectionZoneColor = value;
                Shader.SetGlobalColor("_IntersectionZone", _intersectionZoneColor);
            }
        }

        /// <summary>
        /// Setting a radius rescales both spheres of that ring and updates its shader global;
        /// SetRadius relies on OuterRadius being set before InnerRadius.
        /// </summary>
        public float InnerRadius
        {
            get => _innerRadius;
            set
            {
                _innerRadius = value;
                UpdateInnerRadius(value);
            }
        }

        public float OuterRadius
        {
            get => _outerRadius;
            set
            {
                _outerRadius = value;
                UpdateOuterRadius(value);
            }
        }

        void Awake()
        {
            // The tracker must be initialized before CreateReachAreaObjects, which hands it the
            // spheres at its end.
            _reachAreaТracking = GetComponent<ReachAreaТracking>();
            _reachAreaТracking.Initialize(this);

            CreateReachAreaObjects();
            // The configuration is only registered here; OnEnable, which runs after Awake,
            // activates it.
            _cameraConfig = new ReachAreaCameraConfiguration(ReachZoneReplacementShader);
            CameraManager.Instance.RegisterConfiguration(_cameraConfig);
        }

        private void OnEnable()
        {
            // Clearing the tracked bones makes the tracker resolve them again for the current user
            // role on its next fixed step.
            _reachAreaТracking.UpdateTracking();
            if (_cameraConfig != null)
            {
                CameraManager.Instance.ActivateConfiguration<ReachAreaCameraConfiguration>();
            }
        }

        private void OnDisable()
        {
            _reachAreaТracking.UpdateTracking();
            // Deactivation only happens while a CameraManager exists.
            if (_cameraConfig != null && CameraManager.Exists())
            {
                CameraManager.Instance.DeactivateConfiguration<ReachAreaCameraConfiguration>();
            }
        }

        /// <summary>
        /// Without a model the origin is placed at the head with its yaw only; radii and zones keep
        /// their current values.
        /// </summary>
        public void SetCalibration(Vector3 headPosition, Quaternion headRotation, HumanModel model)
        {
            // If we have a model, we can adjust the y-height of the shoulder origin using the eye height
            if (model != null)
            {
                // Only the height is replaced; x and z still come from the tracked head.
                headPosition.y = model.EyeHeight;
            }

            // Create a rotation based only on the tracked y-rotation, we do not want to follow head tilts here
            Quaternion shoulderRotation = Quaternion.Euler(0, headRotation.eulerAngles.y, 0);

            // Without a model there are no body sizes to offset or scale by
            if (model == null)
            {
                transform.SetPositionAndRotation(headPosition, shoulderRotation);
                return;
            }

            // Offset the origin node to align with the bellybutton position, 5 cm below the shoulders, lengths are in meters
            float yOffset = model.ShoulderHeight - 0.05f - model.EyeHeight;
            float zOffset = model.HeadLength / 3f;
            Vector3 shoulderOffset = new Vector3(0, yOffset, 0) + (shoulderRotation * new Vector3(0, 0, -zOffset));

            //update origin position
            transform.SetPositionAndRotation(headPosition + shoulderOffset, shoulderRotation);

            // With a model, the radii are recomputed from body sizes and overwrite the inspector
            // values before the zones are moved.
            SetRadius(model);
            UpdateReachAreaObjects(model);
        }

        private void UpdateReachAreaObjects(HumanModel model)
        {
            // Each zone center sits half the shoulder width to its side of the origin; a 0.40 m
            // biacromial width puts them at x = -0.20 and +0.20 in the origin's local space.
            float shoulderDistanceFromBelly = model.ShoulderWidthBiacromial / 2;

            // Move the spheres
            _leftZone.transform.localPosition = Vector3.left * shoulderDistanceFromBelly;
            _rightZone.transform.localPosition = Vector3.right * shoulderDistanceFromBelly;
        }

        private void CreateReachAreaObjects()
        {
            // Each zone transform gets an inner and an outer sphere, parented with local position
            // zero, so both spheres on one side share the zone's center.
            _reachAreaSpheres = new GameObject[4];
            _reachAreaRenderers = new MeshRenderer[4];

            // Create transforms for spherical segment centers
            _leftZone = new GameObject("LeftZone").transform;
            _leftZone.SetParent(transform, false);

            _rightZone = new GameObject("RightZone").transform;
            _rightZone.SetParent(transform, false);

            // Prepare spheres for inner reach area
            _reachAreaSpheres[0] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            _reachAreaSpheres[0].name = "SphereInner";
            _reachAreaSpheres[0].transform.SetParent(_leftZone, false);
            // The sphere primitive has diameter 1, so scaling by twice the radius gives a sphere
            // of that radius; 0.4 becomes scale 0.8.
            _reachAreaSpheres[0].transform.localScale = Vector3.one * InnerRadius * 2;

            _reachAreaSpheres[1] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            _reachAreaSpheres[1].name = "SphereInner";
            _reachAreaSpheres[1].transform.SetParent(_rightZone, false);
            _reachAreaSpheres[1].transform.localScale = Vector3.one * InnerRadius * 2;

            // Prepare spheres for outer reach area
            _reachAreaSpheres[2] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            _reachAreaSpheres[2].name = "SphereOuter";
            _reachAreaSpheres[2].transform.SetParent(_leftZone, false);
            _reachAreaSpheres[2].transform.localScale = Vector3.one * OuterRadius * 2;

            _reachAreaSpheres[3] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            _reachAreaSpheres[3].name = "SphereOuter";
            _reachAreaSpheres[3].transform.SetParent(_rightZone, false);
            _reachAreaSpheres[3].transform.localScale = Vector3.one * OuterRadius * 2;

            for (int i = 0; i < _reachAreaRenderers.Length; ++i)
                _reachAreaRenderers[i] = _reachAreaSpheres[i].GetComponent<MeshRenderer>();

            // Both spheres of a ring get the same assigned material. Reading Renderer.material in
            // UpdateReachAreaProperties below gives each renderer its own instance, and that
            // instance is what sharedMaterial returns to the tracker.
            _reachAreaRenderers[0].material = SphereMaterialInner;
            _reachAreaRenderers[1].material = SphereMaterialInner;
            _reachAreaRenderers[2].material = SphereMaterialOuter;
            _reachAreaRenderers[3].material = SphereMaterialOuter;

            UpdateSphereColors();
            UpdateReachAreaProperties();
            UpdateReachAreaColors();

            // Globals are seeded here because the serialized field values were set without the
            // property setters that normally push them.
            Shader.SetGlobalFloat("_InnerReachRadius", InnerRadius);
            Shader.SetGlobalFloat("_OuterReachRadius", OuterRadius);

            _reachAreaТracking.AddSpheres(
                _reachAreaSpheres,
                _reachAreaRenderers,
                InnerRadius,
                OuterRadius);

            //Remove colliders to prevent collisions with the CAD
            foreach (Collider c in GetComponentsInChildren<Collider>())
                Destroy(c);
        }

        private void Update()
        {
            // Zone centers are sent as world positions every frame, so the shaders follow the
            // origin as it moves.
            Shader.SetGlobalVector("_ZoneCenter1", _leftZone.position);
            Shader.SetGlobalVector("_ZoneCenter2", _rightZone.position);

            UpdateReachAreaProperties();
        }

        private void SetRadius(HumanModel model)
        {
            // Example: FrontRange 0.80, BodyDepth 0.30 and HandLength 0.20 give an outer radius of
            // 0.65 and an inner radius of 0.45. OuterRadius must be set first because InnerRadius
            // is computed from it.
            OuterRadius = model.FrontRange - model.BodyDepth / 2;
            InnerRadius = OuterRadius - model.HandLength;
        }

        private void UpdateInnerRadius(float radius)
        {
            UpdateRadius(radius, 0);
            UpdateRadius(radius, 1);

            Shader.SetGlobalFloat("_InnerReachRadius", InnerRadius);
        }

        private void UpdateOuterRadius(float radius)
        {
            UpdateRadius(radius, 2);
            UpdateRadius(radius, 3);

            Shader.SetGlobalFloat("_OuterReachRadius", OuterRadius);
        }

        private void UpdateRadius(float radius, int index)
        {
            // Accessing material here works on this renderer's own instance; the scale sets the
            // sphere's actual size.
            _reachAreaRenderers[index].material.SetFloat("_OtherReachZoneRadius", radius);
            _reachAreaSpheres[index].transform.localScale = Vector3.one * radius * 2;
        }

        private void UpdateReachAreaProperties()
        {
            // Each sphere's material receives the world position and radius of its mirror sphere
            // in the same ring, pairing 0 with 1 and 2 with 3. This runs every frame from Update.
            _reachAreaRenderers[0].material.SetVector("_OtherReachZonePosition", _reachAreaSpheres[1].transform.position);
            _reachAreaRenderers[0].material.SetFloat("_OtherReachZoneRadius", InnerRadius);

            _reachAreaRenderers[1].material.SetVector("_OtherReachZonePosition", _reachAreaSpheres[0].transform.position);
            _reachAreaRenderers[1].material.SetFloat("_OtherReachZoneRadius", InnerRadius);

            _reachAreaRenderers[2].material.SetVector("_OtherReachZonePosition", _reachAreaSpheres[3].transform.position);
            _reachAreaRenderers[2].material.SetFloat("_OtherReachZoneRadius", OuterRadius);

            _reachAreaRenderers[3].material.SetVector("_OtherReachZonePosition", _reachAreaSpheres[2].transform.position);
            _reachAreaRenderers[3].material.SetFloat("_OtherReachZoneRadius", OuterRadius);
        }

        private void UpdateReachAreaColors()
        {
            Shader.SetGlobalColor("_InnerZone", _innerZoneColor);
            Shader.SetGlobalColor("_OuterZone", _outerZoneColor);
            Shader.SetGlobalColor("_IntersectionZone", _intersectionZoneColor);
        }

        private void SetMaterialRecursive(Transform t, Material m)
        {
            // Walks the hierarchy depth first, assigning the shared material to every Renderer it
            // meets; a null transform ends that branch.
            if (t == null)
                return;

            var renderer = t.GetComponent<Renderer>();
            if (renderer != null)
                renderer.sharedMaterial = m;

            foreach (Transform t2 in t)
                SetMaterialRecursive(t2, m);
        }

        private void UpdateSphereColors()
        {
        }
    }
}
