using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ObjectHandling.GizmoScripts;
using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    /// <summary>
    /// Shows, while the pinch tool turns its target, how far it has turned since the turn began:
    /// an arc around the target's centre in the plane of the turn and the angle as text (rounded
    /// to whole degrees), with the main axis of the turn.
    /// </summary>
    public class PinchAngleDisplay : BasePinchGizmo
    {
        public Material LineMaterial;
        public float LineWidth = 0.005f;
        [Tooltip("Points of a full circle of the arc.")]
        public int CircleSegments = 72;
        [Tooltip("The text display; looked up below this object when not set.")]
        public PinchMovementDisplay Display;

        private LineRenderer _arc;
        private readonly List<Vector3> _points = new List<Vector3>();
        private ComponentScript _target;
        private Quaternion _startRotation;
        private float _radius;
        private bool _isShown;

        public bool IsInUse => _isShown;

        private void Awake()
        {
            GameObject arcObject = new GameObject("AngleArc");
            arcObject.transform.SetParent(transform, false);
            _arc = arcObject.AddComponent<LineRenderer>();
            _arc.material = LineMaterial;
            _arc.startWidth = LineWidth;
            _arc.endWidth = LineWidth;
            _arc.useWorldSpace = true;
            _arc.enabled = false;
            if (Display == null) Display = GetComponentInChildren<PinchMovementDisplay>(true);
        }

        /// <summary>Starts showing the turn of the tool's (first) target from its current rotation.</summary>
        public void Show()
        {
            _target = _tool != null && _tool.TargetComponents.Count > 0 ? _tool.TargetComponents[0] : null;
            if (_target == null) return;

            _startRotation = _target.transform.rotation;
            _target.RecalculateBounds();
            _radius = Mathf.Max(_target.Bounds.extents.magnitude, 0.05f);
            _isShown = true;
            if (_arc != null) _arc.enabled = true;
            if (Display != null) Display.Activate();
        }

        /// <summary>Stops showing the turn.</summary>
        public void Hide()
        {
            _isShown = false;
            _target = null;
            if (_arc != null)
            {
                _arc.positionCount = 0;
                _arc.enabled = false;
            }
            if (Display != null)
            {
                Display.ClearAngleText();
                Display.Deactivate();
            }
        }

        private void Update()
        {
            if (!_isShown || _target == null || _tool == null) return;

            Quaternion turn = _target.transform.rotation * Quaternion.Inverse(_startRotation);
            turn.ToAngleAxis(out float angle, out Vector3 axis);
            if (angle > 180f)
            {
                angle = 360f - angle;
                axis = -axis;
            }
            if (float.IsNaN(axis.x) || axis == Vector3.zero) axis = Vector3.up;

            Vector3 center = _tool.CenterBounds;
            DrawArc(center, axis.normalized, angle);

            if (Display != null)
                Display.WriteAngleText(center + Vector3.up * _radius, Mathf.Round(angle), MainAxis(axis));
        }

        /// <summary>Draws the arc of the turn, starting from a direction perpendicular to the axis.</summary>
        private void DrawArc(Vector3 center, Vector3 axis, float angle)
        {
            if (_arc == null) return;

            Vector3 start = Vector3.Cross(axis, Mathf.Abs(Vector3.Dot(axis, Vector3.up)) > 0.9f ? Vector3.forward : Vector3.up).normalized;
            int segments = Mathf.Max(1, Mathf.CeilToInt(CircleSegments * angle / 360f));

            _points.Clear();
            _points.Add(center);
            for (int i = 0; i <= segments; i++)
            {
                _points.Add(center + Quaternion.AngleAxis(angle * i / segments, axis) * start * _radius);
            }
            _points.Add(center);

            _arc.positionCount = _points.Count;
            _arc.SetPositions(_points.ToArray());
        }

        /// <summary>0, 1 or 2 for the world axis (x, y, z) nearest to the turn's axis.</summary>
        private static int MainAxis(Vector3 axis)
        {
            float x = Mathf.Abs(axis.x), y = Mathf.Abs(axis.y), z = Mathf.Abs(axis.z);
            return x >= y && x >= z ? 0 : (y >= z ? 1 : 2);
        }
    }
}
