/*
 * Turns a mouse drag into a translation or rotation of the selection along one axis of the active
 * handle, with step snapping. BeginModificationProcess records each selected object's local
 * transform and parent, then parents it under the handle's container so the selection follows the
 * handle. During the drag RunModificationProcess runs every frame: it projects the cursor onto a
 * plane through the handle's start center, measures the offset or angle from the drag start, snaps
 * it and writes it to the handle. FinishModificationProcess restores the parents and passes the
 * recorded start transforms to the transform mechanic.
 */
using MellaRix.Selection;
using MellaRix.Transformations;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools.DesktopMovement
{
    public class DesktopMovementBehaviour : MonoBehaviour
    {
        // Variables
        private Dictionary<int, TransformContainer> _originTransformations;
        /// <summary>
        /// Filled in BeginModificationProcess, keyed by AssemblyID, and read back when the drag
        /// finishes.
        /// </summary>
        private Dictionary<int, Transform> _originParents;
        private DesktopMovementManager _manager;
        /// <summary>
        /// Reference values taken at drag start; each frame's offset is measured against them, not
        /// against the previous frame.
        /// </summary>
        private Vector3 _startMousePosition;
        private Vector3 _startCenterPosition;
        private Vector3 _startCenterRotation;

        // Snapping
        private readonly float _snapPosStep = 0.1f;
        /// <summary>
        /// Position snaps to 0.1-unit steps and releases once the rounding remainder exceeds 0.025.
        /// </summary>
        private readonly float _snapPosOut = 0.025f;

        /// <summary>
        /// Rotation snaps to 15-degree steps; the rounding remainder is at most 7.5 degrees, which
        /// never exceeds this 15-degree release threshold.
        /// </summary>
        private readonly float _snapRotStep = 15;
        private readonly float _snapRotOut = 15;
        /// <summary>
        /// Remainder from the last applied frame, used by SnappedIN for its sign comparison; both
        /// fields are reset on finish, so every drag starts snapped.
        /// </summary>
        private float _snapDiff;
        private bool _snapActive = true;


        public float SnapPosStep => _snapPosStep;
        public Vector3 GetCenterRotation { get => _startCenterRotation; }

        public void Initialize(DesktopMovementManager manager)
        {
            _manager = manager;

        }
        public void BeginModificationProcess()
        {
            _originTransformations = new Dictionary<int, TransformContainer>();
            _originParents = new Dictionary<int, Transform>();
            foreach (var comp in SelectionManager.Instance.SelectedObjects)
            {
                // save new transformation
                _originTransformations.Add(comp.AssemblyID, comp.transform.ToTransformContainer(Space.Self));
                _originParents.Add(comp.AssemblyID, comp.Parent);

                // parent manipulated objects to the handle
                comp.transform.SetParent(_manager.MovementObject.Container);
            }
            // The start center is stored before the start cursor position because
            // GetWorldPositionFromMousePosition builds its plane through _startCenterPosition.
            _startCenterPosition = _manager.MovementObject.transform.position;
            _startCenterRotation = _manager.MovementObject.transform.eulerAngles;
            _startMousePosition = GetWorldPositionFromMousePosition();

            _manager.ProcessRunning = true;
            _manager.OnMovementBegin.Invoke();
        }

        public void FinishModificationProcess()
        {
            List<int> ids = new List<int>();
            foreach (var comp in SelectionManager.Instance.SelectedObjects)
            {
                // Parents are looked up by ID, so an object added to the selection after the drag
                // began has no entry and the lookup throws.
                ids.Add(comp.AssemblyID);

                // reset to default
                comp.transform.SetParent(_originParents[comp.AssemblyID]);
            }

            // assign command
            _manager.TransformMechanic.Transform(ids, _originTransformations);

            // reset handle
            _snapDiff = 0;
            _snapActive = true;
            // This reset comes after the objects are reparented; otherwise they would turn back
            // with the handle.
            _manager.MovementObject.transform.rotation = Quaternion.identity;

            _manager.ProcessRunning = false;
            _manager.OnMovementEnd.Invoke();
        }

        public void RunModificationProcess()
        {
            if (_manager.MovementObject.Type == ModifyType.Position)
            {
                GetPositionSnap();

                return;
            }

            GetRotationSnap();
        }

        private void GetRotationSnap()
        {
            var mouseWorldPosition = GetWorldPositionFromMousePosition();
            var newEulerAngles = GetCenterRotation;

            // default
            var diff = GetRotation(mouseWorldPosition);

            // snapping
            var rotation = Mathf.Round(diff / _snapRotStep) * _snapRotStep;
            // Example: a 37-degree drag rounds to 30 (two 15-degree steps), leaving a remainder of
            // 7.
            var nextDiff = diff - rotation;

            // outside snap range
            if (!_snapActive)
            {
                // normal rotation
                newEulerAngles[(int)_manager.MovementObject.Axis] += diff;

                // check if snapping is active
                SnappedIN(nextDiff, _snapRotOut);
            }
            // inside snap range
            else
            {
                // snap rotation
                newEulerAngles[(int)_manager.MovementObject.Axis] += rotation;

                // check if snap is still in range
                SnappedOUT(nextDiff, _snapRotOut);
            }


            _manager.MovementObject.transform.eulerAngles = newEulerAngles;
            _snapDiff = nextDiff;
        }

        private void GetPositionSnap()
        {
            var mouseWorldPosition = GetWorldPositionFromMousePosition();
            var newCenterPosition = _startCenterPosition;

            // default
            var diff = GetPosition(mouseWorldPosition);

            // snapping
            var position = Mathf.Round(diff / _snapPosStep) * _snapPosStep;
            // Example: an offset of 0.237 rounds to 0.2 and leaves 0.037; this frame still lands
            // on 0.2, but since 0.037 exceeds 0.025 snapping is released for the following frames.
            var nextDiff = diff - position;

            // add values to all axis
            var axis = (int)_manager.MovementObject.Axis;
            // The raw offset is applied first; the snapped branch below turns it into the rounded
            // value by adding position minus diff.
            newCenterPosition[axis] += diff;

            // Floor snapping wins over step snapping. Because the handle sits at the bounds
            // center, setting y to the half-height rests the bounds on y = 0.
            if (_manager.DesktopMovementVisualization.CheckFloorSnap(newCenterPosition))
            {
                newCenterPosition.y = _manager.SelectionBounds.extents.y;
            }

            // outside snap range
            else if (!_snapActive)
            {
                // check if snapping is active
                SnappedIN(nextDiff, _snapPosOut);
            }
            // inside snap range
            else
            {
                // overwrite snapped axis 
                newCenterPosition[(int)_manager.MovementObject.Axis] += position - diff;

                // check if snap is still in range
                SnappedOUT(nextDiff, _snapPosOut);
            }

            // only apply the position while it stays within the movement range
            if (System.Math.Abs(_startCenterPosition[axis] - newCenterPosition[axis]) <= 20)
            {
                // A frame that would move the handle more than 20 units from its start on the
                // active axis is dropped, together with its remainder update.
                _manager.MovementObject.transform.position = newCenterPosition;
                _snapDiff = nextDiff;
            }
        }

        private void SnappedOUT(float nextDiff, float snapOut)
        {
            if (Mathf.Abs(nextDiff) > snapOut)
            {
                _snapActive = false;
            }
        }

        /// <summary>
        /// Re-engages snapping when the remainder changes sign since the last frame, meaning the
        /// cursor crossed a snap point, and is below the threshold. Example with 0.1 steps: 0.04
        /// followed by -0.03 resumes snapping. Mathf.Sign treats zero as positive.
        /// </summary>
        private void SnappedIN(float nextDiff, float snapOut)
        {
            if (Mathf.Sign(nextDiff) != Mathf.Sign(_snapDiff) && nextDiff < snapOut)
            {
                _snapActive = true;
            }
        }


        /// <summary>
        /// Signed angle in degrees, from -180 to 180, between the start and current cursor vectors
        /// from the start center, about the world axis of the handle.
        /// </summary>
        private float GetRotation(Vector3 newMousePosition)
        {
            // rotate around its center, distance can differ
            float value;
            switch (_manager.MovementObject.Axis)
            {
                case ModifyAxis.X:
                    value = Vector3.SignedAngle(_startMousePosition - _startCenterPosition, newMousePosition - _startCenterPosition, Vector3.right);
                    break;
                case ModifyAxis.Y:
                    value = Vector3.SignedAngle(_startMousePosition - _startCenterPosition, newMousePosition - _startCenterPosition, Vector3.up);
                    break;
                case ModifyAxis.Z:
                    value = Vector3.SignedAngle(_startMousePosition - _startCenterPosition, newMousePosition - _startCenterPosition, Vector3.forward);
                    break;
                default:
                    value = 0;
                    break;
            }

            return value;
        }

        /// <summary>
        /// The plane from GetPlanePosition always contains the measured axis, so this difference
        /// follows the cursor along that axis.
        /// </summary>
        private float GetPosition(Vector3 newMousePosition)
        {
            // get distance from start position to the mouse cursor pointer
            // x, y --> from side | x, z --> from top 
            float value;
            switch (_manager.MovementObject.Axis)
            {
                case ModifyAxis.X:
                    value = newMousePosition.x - _startMousePosition.x;
                    break;
                case ModifyAxis.Y:
                    value = newMousePosition.y - _startMousePosition.y;
                    break;
                case ModifyAxis.Z:
                    value = newMousePosition.z - _startMousePosition.z;
                    break;
                default:
                    value = 0;
                    break;
            }

            return value;
        }

        private Vector3 GetWorldPositionFromMousePosition()
        {
            var planeNormal = GetPlanePosition();
            var plane = planeNormal != Vector3.zero ? new Plane(planeNormal, _startCenterPosition) : default;

            // get new cursor position from user
            var ray = MainCamera<PCCamera>.Instance.Camera.ScreenPointToRay(Input.mousePosition);
            // The cursor ray from the PC camera is cut with the plane, and the point at the
            // reported distance is this frame's cursor position.
            plane.Raycast(ray, out var distance);

            return ray.GetPoint(distance);
        }

        /// <summary>
        /// For position, the plane contains the moved axis: X uses XZ, Y uses XY, Z uses YZ. For
        /// rotation, the normal is the rotation axis, so the cursor circles the center in the plane
        /// of rotation.
        /// </summary>
        private Vector3 GetPlanePosition()
        {
            Vector3 type;
            switch (_manager.MovementObject.Axis)
            {
                // position XZ mode & rotation axis x
                case ModifyAxis.X:
                    type = _manager.MovementObject.Type == ModifyType.Position ? Vector3.up : Vector3.right;
                    break;
                // position XY mode & rotation axis y
                case ModifyAxis.Y:
                    type = _manager.MovementObject.Type == ModifyType.Position ? Vector3.forward : Vector3.up;
                    break;
                // position ZY mode & rotation axis z
                case ModifyAxis.Z:
                    type = _manager.MovementObject.Type == ModifyType.Position ? Vector3.right : Vector3.forward;
                    break;
                default:
                    type = Vector3.zero;
                    break;
            }

            return type;
        }
    }
}
