/*
 * Shows the hover and grasp state of one scaling axis handle and marks the face of the component's
 * oriented bounds that the handle scales. Awake caches the sibling ScaleAxisHandle and
 * InteractionBehaviour, fetches the shared scaling tool, subscribes to desktop raycast enter and
 * exit and to grasp begin and end, then clones the material. Desktop hovers are filtered by
 * Collider and also reported to the tool's OnHover. Every state change ends in UpdateMaterial,
 * which rebuilds both tints from the _grasped and _hovered flags, while Update repositions
 * SidePlane each frame.
 */
using UnityEngine;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.DesktopMode;
using MellaRix.Utilities;
using Leap.Unity.Interaction;

namespace MellaRix.Tools.Scaling
{
    public class AxisHandleHover : MonoBehaviour
    {
        /// <summary>
        /// Added channel by channel to the base color on hover, alpha included; the sum is not
        /// clamped here, so a base of (0.6, 0.6, 0.6, 1) becomes (1.1, 1.1, 1.1, 2).
        /// </summary>
        private Color _highlightColorOffset = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        /// <summary>
        /// Alpha written into the silhouette color; the main color keeps the alpha that GetColor
        /// returns.
        /// </summary>
        private float _silhouetteAlpha = 0.5f;

        public MeshRenderer Cylinder;

        [Tooltip("The object that is used to highlight which side of a component is currently being scaled.")]
        public GameObject SidePlane;

        private Color _baseColor;
        private ScaleAxisHandle _axisHandle;
        private InteractionBehaviour _iBehaviour;
        private ScalingTool _tool;
        private Material _material;
        private int _colorPropertyID;
        private int _silhouettePropertyID;
        private bool _hovered;
        private bool _grasped;

        public Collider Collider;
        public MeshRenderer MeshRenderer;


        #region Direction

        /// <summary>
        /// Fetches the component lazily on first read when Awake has not yet filled the field.
        /// </summary>
        public ScaleAxisHandle ScaleAxisHandle
        {
            get
            {
                if (_axisHandle == null)
                    _axisHandle = GetComponent<ScaleAxisHandle>();
                return _axisHandle;
            }
        }

        /// <summary>
        /// Reads the field, not the lazy property, so before Awake or without a ScaleAxisHandle
        /// this yields Vector3.zero.
        /// </summary>
        public Vector3 DirectionVector
        {
            get
            {
                if (_axisHandle == null)
                    return Vector3.zero;
                return DirectionType.GetDirectionVector();
            }
        }

        /// <summary>
        /// Falls back to FORWARD while the field is unset, for the same reason as DirectionVector.
        /// </summary>
        public Direction DirectionType
        {
            get
            {
                if (_axisHandle == null)
                    return Direction.FORWARD;
                return _axisHandle.Direction;
            }
        }

        #endregion

        private void Awake()
        {
            _axisHandle = GetComponent<ScaleAxisHandle>();
            _iBehaviour = GetComponent<InteractionBehaviour>();
            _tool = Singleton<ScalingManager>.Instance.GetScalingTool();
            EventRegistration();
            CreateMaterialProperties();
        }
        private void CreateMaterialProperties()
        {
            _colorPropertyID = Shader.PropertyToID("_Color");
            _silhouettePropertyID = Shader.PropertyToID("_Silhouette");
            // Works on a copy so tinting one handle leaves every other renderer on the shared
            // material untouched; the mesh and the cylinder are given this one copy, so they
            // always tint together.
            _material = new Material(MeshRenderer.sharedMaterial);
            _baseColor = _material.color;
            MeshRenderer.material = _material;
            Cylinder.material = _material;
        }

        private void Update()
        {
            UpdateSidePlane();
        }

        private void EventRegistration()
        {
            Singleton<DesktopInputManager>.Instance.OnObjectEnter += HoverBegin;
            Singleton<DesktopInputManager>.Instance.OnObjectExit += HoverFinish;
            _iBehaviour.OnGraspBegin += OnGraspegin;
            _iBehaviour.OnGraspEnd += OnGraspEnd;
        }
        private void HoverFinish(RaycastHit raycastHit)
        {
            // The desktop input manager reports exits for any collider, so only this handle's own
            // collider counts.
            if (raycastHit.collider == Collider)
            {
                _tool.OnHover.Invoke(this, false);
                OnHoverEnd();
            }
        }
        private void HoverBegin(RaycastHit raycastHit)
        {
            // Same collider filter as HoverFinish; the tool hears about the hover before the local
            // state changes.
            if (raycastHit.collider == Collider)
            {
                _tool.OnHover.Invoke(this, true);
                OnHoverBegin();
            }
        }
        private void UpdateSidePlane()
        {
            OrientedBoundingBox orientedBounds = _axisHandle.OrientedBounds;
            // Centers the plane on the bounds face that lies in this handle's direction, in world
            // space.
            SidePlane.transform.position = orientedBounds.GetFacePosition(_axisHandle.Direction, Space.World);
            // Builds Euler angles from the direction vector, ninety degrees per nonzero axis, then
            // forces a ninety-degree roll.
            Vector3 rotationVector = _axisHandle.Direction.GetDirectionVector() * 90f;
            rotationVector.z = 90f;
            // The rotation applied to the plane is also applied to the bounds size, so the size's
            // axes line up with the plane's local axes; a rotated vector can have negative
            // components.
            SidePlane.transform.localScale = Quaternion.Euler(rotationVector) * Quaternion.Euler(_axisHandle.Direction.GetDirectionVector() * 90f) * orientedBounds.ScaledSize;
            // Composed with the component's rotation so the plane follows the component as it
            // turns.
            SidePlane.transform.rotation = orientedBounds.Component.transform.rotation * (Quaternion.Euler(rotationVector) * Quaternion.Euler(_axisHandle.Direction.GetDirectionVector() * 90f));
        }

        #region Material

        public void OnHoverBegin()
        {
            _hovered = true;
            SidePlane.SetActive(true);
            UpdateMaterial();
        }

        public void OnHoverEnd()
        {
            _hovered = false;
            // The plane stays visible after the pointer leaves while OnSidePlaneActive holds it
            // on.
            if (!_onActive)
            {
                SidePlane.SetActive(false);
            }
            UpdateMaterial();
        }
        private bool _onActive;
        public void OnSidePlaneActive()
        {
            _onActive = true;
            SidePlane.SetActive(true);
            UpdateMaterial();
        }

        public void OnSidePlaneDeactive()
        {
            // Hides the plane even if the handle is still hovered.
            _onActive = false;
            SidePlane.SetActive(false);
            UpdateMaterial();
        }

        private void OnGraspegin()
        {
            _grasped = true;
            UpdateMaterial();
        }
        private void OnGraspEnd()
        {
            _grasped = false;
            UpdateMaterial();
        }
        private void UpdateMaterial()
        {
            Color color = GetColor();
            _material.SetColor(_colorPropertyID, color);
            color.a = _silhouetteAlpha;
            _material.SetColor(_silhouettePropertyID, color);
        }
        private Color GetColor()
        {
            // Grasp wins over hover: a grasped, hovered handle is cyan.
            if (_grasped)
            {
                return Color.cyan;
            }
            if (_hovered)
            {
                return _baseColor + _highlightColorOffset;
            }
            else
            {
                return _baseColor;
            }
        }
        #endregion
    }
}
