/*
 * Drives the bounding box, rotation and snapped preview gizmos for a set of ComponentScript
 * targets. SetTargets must run first: it creates the three gizmos through GizmoManager, rebuilding
 * them when the array changes, and leaves them disabled. Show methods reset and enable a gizmo and
 * set its active flag, Hide methods disable it, and UpdateGizmos repositions whichever gizmos are
 * active from the current bounds and rotation. Most methods return early while no targets are set,
 * while the preview methods need SetTargets to have run.
 */
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

using MellaRix.Gizmos;
using MellaRix.Interaction;

namespace MellaRix.Networking
{
    public class NetworkRTSGizmoController : MonoBehaviour
    {
        private Gizmos.Preview _preview;
        private Gizmos.BoundingBox _boundingBox;
        private Gizmos.RotationGizmo _rotationGizmo;

        /// <summary>
        /// Snapped rotation captured by ResetPreview; UpdatePreview shows the rotation relative to
        /// it.
        /// </summary>
        private Quaternion _startQuaternion;

        private ComponentScript[] _targets;
        /// <summary>
        /// Applied by ActivateMovementGizmoHighlighting; as a public field it can be set in the
        /// Inspector.
        /// </summary>
        public Color ActiveMovementGizmoColor = Color.green;

        public bool IsMovementGizmoActive { get; protected set; }

        public bool IsRotationGizmoActive { get; protected set; }

        public bool IsPreviewGizmoActive { get; protected set; }

        private void Start()
        {         
        }

        public void SetTargets(ComponentScript[] components)
        {
            // Gizmos are created once and rebuilt when a different target set is passed; each is
            // left disabled until shown.
            CreateGizmos(components);
            // CreateGizmos compares the incoming array with the previous _targets by reference, so
            // the same contents in a new array still trigger a rebuild.
            _targets = components;
        }

        public void ShowMovementGizmo(Bounds bounds, Quaternion currentRotation)
        {
            if (_targets != null)
            {
                // Position and scale are set before the box is enabled, so it never appears at
                // stale bounds.
                UpdateMovementGizmo(bounds, currentRotation);
                _boundingBox.Enable();
                IsMovementGizmoActive = true;
            }
        }

        public void ActivateMovementGizmoHighlighting()
        {
            SetMovementGizmoColor(ActiveMovementGizmoColor);
        }

        public void DeactivateMovementGizmoHighlighting()
        {
        }

        public void SetMovementGizmoColor(Color color)
        {
            if (_targets != null)
            {
                _boundingBox.SetColor(color);
            }
        }

        public void HideMovementGizmo()
        {
            if (_targets != null)
            {
                _boundingBox.Disable();
                IsMovementGizmoActive = false;
            }
        }

        public void UpdateGizmos(Bounds bounds, Quaternion currentRotation)
        {
            if (_targets != null)
            {
                // The box follows the bounds while any gizmo is active, even when only rotation or
                // preview is shown, though it stays hidden unless ShowMovementGizmo enabled it.
                if (IsMovementGizmoActive || IsRotationGizmoActive || IsPreviewGizmoActive)
                {
                    UpdateMovementGizmo(bounds, currentRotation);                    
                }

                if (IsRotationGizmoActive)
                {
                    UpdateRotationGizmo(currentRotation);
                }

                if (IsPreviewGizmoActive)
                {
                    UpdatePreview(currentRotation);
                }
            }
        }

        private void UpdateMovementGizmo(Bounds bounds, Quaternion currentRotation)
        {
            // The box takes the bounds' center and size, e.g. bounds centered at (0,1,0) with size
            // (2,2,2) give a box at y=1 scaled 2 on each axis.
            _boundingBox.transform.position = bounds.center;
            _boundingBox.transform.localScale = bounds.size;
        }

        public void ShowRotationGizmo(Bounds bounds, Quaternion currentRotation)
        {
            if (_targets != null)
            {
                // The reset comes first because it sets the rotation to identity, and
                // UpdateRotationGizmo then applies the current rotation.
                ResetRotationGizmo(bounds);
                UpdateRotationGizmo(currentRotation);
                _rotationGizmo.Enable();
                IsRotationGizmoActive = true;
            }
        }

        public void HideRotationGizmo()
        {
            if (_targets != null)
            {
                _rotationGizmo.Disable();
                IsRotationGizmoActive = false;
            }
        }

        public void ShowPreviewGizmo(Bounds bounds, Quaternion currentRotation)
        {
            ResetPreview(bounds, currentRotation);
            UpdatePreview(currentRotation);
            _preview.Enable();
            IsPreviewGizmoActive = true;
        }

        public void HidePreviewGizmo()
        {
            _preview.Disable();
            IsPreviewGizmoActive = false;
        }

        private void CreateGizmos(ComponentScript[] components)
        {
            // A gizmo set built for another array is destroyed first; a non-null _preview stands
            // in for all three having been created.
            if (_preview != null && _targets != components)
            {
                DestroyGizmo();
                _preview = null;
                _boundingBox = null;
                _rotationGizmo = null;
            }

            if (_preview == null)
            {
                _preview = GizmoManager.Instance.CreateMultiTargetPreview(components);
            }
            // Each gizmo is disabled whether it is new or reused, so calling SetTargets hides
            // whatever was shown.
            _preview.Disable();

            if (_boundingBox == null)
            {
                _boundingBox = GizmoManager.Instance.CreateBoundingBox(components);
            }
            _boundingBox.Disable();
            DeactivateMovementGizmoHighlighting();

            if (_rotationGizmo == null)
            {
                _rotationGizmo = GizmoManager.Instance.CreateRotationGizmo(components);
            }
            _rotationGizmo.Disable();
        }

        private void UpdateRotationGizmo(Quaternion rotation)
        {
            /// do not take model rotation (included in boundingBox) into account 
            /// for rotation gizmo. Only world rotation.
            _rotationGizmo.transform.rotation = rotation;
        }

        private void ResetRotationGizmo(Bounds bounds)
        {
            _rotationGizmo.transform.position = bounds.center;
            _rotationGizmo.transform.rotation = Quaternion.identity;
            // The scale is the bounds' diagonal length, so the gizmo grows with the box's full
            // extent, e.g. size (3,4,0) gives a diagonal of 5 and a scale of (5,5,5).
            float distance = Vector3.Distance(bounds.min, bounds.max);
            _rotationGizmo.transform.localScale = distance * Vector3.one;
        }

        /// <summary>
        /// estimate new preview rotation considering the snapped current rotation
        /// and the snapped rotation stored when the preview was reset.
        /// currentPreview.transform.rotation = snappedRot * inverse(startRot)
        /// </summary>
        /// <param name="currentRotation"></param>
        private void UpdatePreview(Quaternion currentRotation)
        {
            // If both snapped rotations are about Y, e.g. a start of 90° and a current rotation of
            // 180°, the product is 90° about Y, the turn made since the reset.
            Quaternion newRotation = TransformUtility.
                                   GetSnapRotation(currentRotation,
                                                   90f);
            _preview.transform.rotation = newRotation * Quaternion.Inverse(_startQuaternion);
        }

        private void ResetPreview(Bounds bounds,
                                   Quaternion currentRotation)
        {
            // The snapped start is stored and the preview is reset to identity at the bounds'
            // center and size, so UpdatePreview measures rotation from the moment the preview was
            // shown.
            _startQuaternion = TransformUtility.
                                   GetSnapRotation(currentRotation,
                                                   90f);
            _preview.transform.position = bounds.center; 
            _preview.transform.rotation = Quaternion.identity;
            _preview.transform.localScale = bounds.size;
        }

        /// <summary>
        /// DestroyImmediate removes the objects at once rather than at the end of the frame;
        /// CreateGizmos nulls the fields right after calling this.
        /// </summary>
        public void DestroyGizmo()
        {
            DestroyImmediate(_preview.gameObject);
            DestroyImmediate(_boundingBox.gameObject);
            DestroyImmediate(_rotationGizmo.gameObject);
        }
    }
}
