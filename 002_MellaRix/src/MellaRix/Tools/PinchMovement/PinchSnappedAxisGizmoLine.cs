/*
 * Draws one long line through the target's bounds center along the world axis that the movement
 * state reports as snapped, coloured with that axis' material, and hides it while no axis is
 * snapped. The line is built once in Awake, in local space along its own X axis. UpdateGizmo then
 * turns and moves its GameObject instead of rewriting the points.
 */
using MellaRix.ObjectHandling.GizmoScripts;
using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    public class PinchSnappedAxisGizmoLine : BasePinchGizmo
    {
        public Material AxisXMaterial;
        public Material AxisYMaterial;
        public Material AxisZMaterial;
        public float LineWidth = 0.005f;
        /// <summary>
        /// Total length of the line, half of it on each side of the line's transform.
        /// </summary>
        public float LineSize = 1000;

        private bool _isSnapped;

        private LineRenderer _lineRenderer;

        private Material[] _axisMaterials;

        public bool IsInUse
        {
            get { return _isSnapped; }
        }

        private void Awake()
        {
            _lineRenderer = CreateLineRenderer("SnappedAxis", AxisXMaterial, LineWidth);
            // Copies of the three materials, at index 0 for X, 1 for Y and 2 for Z, matching the
            // snap dimension used as the index.
            _axisMaterials = new[] {new Material(AxisXMaterial), new Material(AxisYMaterial), new Material(AxisZMaterial)};
        }

        private LineRenderer CreateLineRenderer(string name, Material material, float width)
        {
            var go = new GameObject(name);
            go.transform.SetParent(transform);
            var lineRenderer = go.AddComponent<LineRenderer>();
            lineRenderer.material = material;
            lineRenderer.startWidth = width;
            lineRenderer.endWidth = width;
            // Local-space points let the position and rotation set on the transform in
            // UpdateSnappedAxis carry the whole line.
            lineRenderer.useWorldSpace = false;
            lineRenderer.SetPosition(0, Vector3.right * LineSize / 2);
            lineRenderer.SetPosition(1, Vector3.left * LineSize / 2);
            lineRenderer.gameObject.SetActive(false);
            return lineRenderer;
        }

        public void Activate()
        {
            _isSnapped = false;
        }

        public void Deactivate()
        {
            _isSnapped = false;
            _lineRenderer.gameObject.SetActive(false);
        }

        public void UpdateGizmo(MovementState movementState)
        {
            var activeAxis = movementState.PositionSnapDimension;
            UpdateActiveState(activeAxis);

            // Repositioning runs on every call while snapped, so the line follows the bounds
            // center and switches axis if the dimension changes without passing through -1.
            if (_isSnapped)
            {
                UpdateSnappedAxis(movementState.TargetBounds.center, activeAxis);
            }
        }

        private void UpdateActiveState(int snapDimension)
        {
            // Once snapped, the state stays set until the dimension returns to -1, which clears it
            // and hides the line. Activate also clears it but does not hide the line.
            if (snapDimension == -1)
            {
                _isSnapped = false;
                _lineRenderer.gameObject.SetActive(false);
                return;
            }
            if (_isSnapped)
                return;

            _isSnapped = true;
            _lineRenderer.gameObject.SetActive(true);
        }


        public void UpdateSnappedAxis(Vector3 centerBounds, int snappedAxis)
        {
            var vector = Vector3.zero;
            // The Vector3 indexer accepts only 0 to 2. With axis 1 the vector is (0,1,0), the
            // rotation turns local X onto world up, and the line stands vertically with the Y
            // material.
            vector[snappedAxis] = 1;
            _lineRenderer.transform.SetPositionAndRotation(centerBounds, Quaternion.FromToRotation(Vector3.right, vector));
            _lineRenderer.sharedMaterial = _axisMaterials[snappedAxis];
        }
    }
}
