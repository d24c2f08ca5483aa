using System;
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.Tools.Scaling
{
    /// <summary>
    /// The six scaling handles around the component being scaled, one on each face of its box,
    /// turning with it. It applies the sizes that the desktop panel sets through
    /// <see cref="ScalingTool.OnDesktopMovement"/>, highlights the chosen axes and tells when a
    /// handle is grabbed and released.
    /// </summary>
    public class ScaleHandle : MonoBehaviour
    {
        [SerializeField, Tooltip("Distance of the handles from the faces of the box.")]
        private float _offset = 0.02f;

        /// <summary>The handle on each face.</summary>
        public Dictionary<Direction, ScaleAxisHandle> Axis { get; } = new Dictionary<Direction, ScaleAxisHandle>();

        /// <summary>Raised when a hand grabs one of the handles.</summary>
        public Action OnGrab = () => { };

        /// <summary>Raised when the hand lets go of it.</summary>
        public Action OnRelease = () => { };

        private OrientedBoundingBox _target;
        private ScalingTool _tool;

        private void Awake()
        {
            foreach (ScaleAxisHandle handle in GetComponentsInChildren<ScaleAxisHandle>(true))
            {
                Axis[handle.Direction] = handle;
            }
            // A handle the prefab lacks is made, so that every direction can be read and set.
            foreach (Direction direction in Enum.GetValues(typeof(Direction)))
            {
                if (Axis.ContainsKey(direction)) continue;
                GameObject handleObject = new GameObject("ScaleAxisHandle " + direction);
                handleObject.transform.SetParent(transform, false);
                ScaleAxisHandle handle = handleObject.AddComponent<ScaleAxisHandle>();
                handle.Direction = direction;
                Axis[direction] = handle;
            }

            _tool = Singleton<ScalingManager>.Instance?.GetScalingTool();
            if (_tool != null) _tool.OnDesktopMovement += SetSize;
        }

        private void OnDestroy()
        {
            if (_tool != null) _tool.OnDesktopMovement -= SetSize;
        }

        /// <summary>Puts the handles on the faces of the box.</summary>
        public void SetTarget(OrientedBoundingBox bounds)
        {
            _target = bounds;
            foreach (ScaleAxisHandle handle in Axis.Values) handle.OrientedBounds = bounds;
            UpdateHandles();
        }

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        /// <summary>Drops the target and the axis highlight.</summary>
        public void Clear()
        {
            SetDeselectAxis();
            _target = null;
            foreach (ScaleAxisHandle handle in Axis.Values) handle.OrientedBounds = null;
        }

        /// <summary>Highlights the two handles of one axis and no other.</summary>
        public void SetSelectAxis(Direction first, Direction second)
        {
            foreach (KeyValuePair<Direction, ScaleAxisHandle> axis in Axis)
            {
                SetHighlight(axis.Value, axis.Key == first || axis.Key == second);
            }
        }

        public void SetSelectAllAxis()
        {
            foreach (ScaleAxisHandle handle in Axis.Values) SetHighlight(handle, true);
        }

        public void SetDeselectAxis()
        {
            foreach (ScaleAxisHandle handle in Axis.Values) SetHighlight(handle, false);
        }

        private static void SetHighlight(ScaleAxisHandle handle, bool on)
        {
            AxisHandleHover hover = handle.GetComponent<AxisHandleHover>();
            if (hover == null) return;
            if (on) hover.OnSidePlaneActive();
            else hover.OnSidePlaneDeactive();
        }

        /// <summary>Sets the size (mm) along the direction's axis, around the box centre.</summary>
        private void SetSize(Direction direction, float value)
        {
            if (_target == null || !Axis.TryGetValue(direction, out ScaleAxisHandle handle)) return;
            handle.SetScalingValue(value);
            UpdateHandles();
            _tool.OnUpdate();
        }

        private void LateUpdate()
        {
            UpdateHandles();
        }

        /// <summary>Keeps each handle that is not held on its face, pointing outward.</summary>
        private void UpdateHandles()
        {
            if (_target == null || _target.Component == null) return;
            Transform component = _target.Component.transform;
            Bounds bounds = _target.Bounds;

            foreach (ScaleAxisHandle handle in Axis.Values)
            {
                if (handle.IsGrasped) continue;
                Vector3 direction = handle.Direction.GetDirectionVector();
                Vector3 face = component.TransformPoint(bounds.center + Vector3.Scale(direction, bounds.extents));
                Vector3 outward = handle.WorldDirection;
                handle.transform.SetPositionAndRotation(face + outward * _offset,
                    Quaternion.LookRotation(outward, Mathf.Abs(Vector3.Dot(outward, component.up)) > 0.99f ? component.forward : component.up));
            }
        }
    }
}
