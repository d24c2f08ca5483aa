using MellaRix.Selection;
using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Materials;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools {
    public class AngleDisplay : MonoBehaviour {
        // Whether the angle displayed should be negative when the object is turned counterclockwise
        public bool NegativeAngle;
        // The width of the visual lines
        public float LineWidth = 0.005f;
        // The offset of the visual lines
        public float LineOffset = 1.1f;

        // is the axisController being used for rotation?
        private bool _isInUse;
        // the length of the lines, based on the selection bounds
        private float _gizmoSize;
        // the angle the object should turn to
        private float _targetAngle;
        // the angle that is currently being displayed
        private float _displayAngle;
        // The display that displays the angle
        private MovementDisplay _display;
        // The points for the line shown on the object being rotated
        private List<Vector3> _pointsEnd;
        // The points for the line shown on where the line starts
        private List<Vector3> _pointsStart;
        // the target rotation where the object should turn to
        private Quaternion _targetRotation;
        // The transform for the line shown on the object being rotated
        private Transform _lineEndTransform;
        // The points for the circle shown for angle representation
        private List<Vector3> _pointsCircle;
        // The line being shown on the object
        private LineRenderer _lineRendererEnd;
        // The line where the rotation starts
        private LineRenderer _lineRendererStart;
        // the circle being shown for angle representation
        private LineRenderer _lineRendererCircle;
        // the designated snapped axis. Setting a negative value
        private int _snappedAxis = -1;
        // the manager for the desktopMovements
        private DesktopMovementManager _manager;

        private void Awake() {
            InitializeRenderers();
            // The display prefab is loaded from Resources and parented here, so it is destroyed
            // with this object.
            GameObject displayPrefab = Instantiate(Resources.Load("Display") as GameObject);
            _display = displayPrefab.GetComponent<MovementDisplay>();
            _display.transform.SetParent(transform);
            _display.Deactivate();
        }

      
        /// <summary>
        /// Sets the line renderer for this class
        /// </summary>
        /// <param name="v">The desired name of the line renderer</param>
        /// <param name="mat">The desired material for the line renderer</param>
        /// <param name="width">The desired width of the line renderer</param>
        /// <returns>The initialized line being rendered</returns>
        private LineRenderer SetLineRenderer(string v, Material mat, float width) {
            GameObject line = new GameObject(v);
            line.transform.SetParent(transform);
            LineRenderer result = line.AddComponent<LineRenderer>();
            result.material = mat;
            result.startWidth = width;
            result.endWidth = width;
            result.enabled = false;
            return result;
        }

        private void InitializeRenderers() {
            _pointsStart = new List<Vector3>();
            _pointsEnd = new List<Vector3>();
            _pointsCircle = new List<Vector3>();

            // Local materials have to be initialized before RotationLineMaterial is read.
            Singleton<ToolsMaterialsManager>.Instance.InitializeLocal();
            Material lineMaterial = Singleton<ToolsMaterialsManager>.Instance.RotationLineMaterial;
            _lineRendererStart = SetLineRenderer("LineStart", lineMaterial, LineWidth);
            _lineRendererEnd = SetLineRenderer("LineEnd", lineMaterial, LineWidth);
            _lineRendererCircle = SetLineRenderer("LineCircle", lineMaterial, LineWidth);

            _lineEndTransform = _lineRendererEnd.transform;
        }

        /// <summary>
        /// Initializes the rotationmatrix with the given data
        /// </summary>
        /// <param name="manager">The manager for the movement controllers</param>
        public void Initialize(DesktopMovementManager manager) {
            _manager = manager;
            _manager.OnRotationBegin += RotationBegin;
            _manager.OnRotationEnd += RotationEnd;
        }

        /// <summary>
        /// Event listener for when the rotation has ended
        /// </summary>
        private void RotationEnd() {
            _display.Deactivate();
            Hide();
        }

        /// <summary>
        /// Called when rotation begins
        /// </summary>
        private void RotationBegin() {
            _display.Activate();
            Show();
        }


        protected void Update() {
            if (_isInUse) {
                // The axis enum is cast to an int index, where 0, 1 and 2 are x, y and z, and -1
                // means no axis snapped.
                SnapRotation(_manager.SelectionBounds.center, (int)_manager.MovementObject.Axis);
            }            
        }

        /// <summary>
        /// Snaps the rotation towards the axis the snapped axis is representing
        /// </summary>
        /// <param name="centerBounds">The center of the bounds to rotate</param>
        /// <param name="snappedAxis">The axis to rotate towards</param>
        private void SnapRotation(Vector3 centerBounds, int snappedAxis) {
            _targetRotation = _manager.MovementObject.transform.rotation;
            // With no snapped axis, the visuals keep their last state.
            if (snappedAxis != -1) {
                if (HasSnappedAxisChanged(snappedAxis)) {
                    ChangeSnappedAxisVisuals(centerBounds, snappedAxis);
                }           
                UpdateRotation(centerBounds, snappedAxis);
            }
        }

        /// <summary>
        /// Updates the rotation whilst rotating this gizmo
        /// </summary>
        /// <param name="centerBounds">The new center of the bounds</param>
        /// <param name="snappedAxis">The snapped axis to rotate towards</param>
        private void UpdateRotation(Vector3 centerBounds, int snappedAxis) {
            UpdateDisplayAngle(snappedAxis);
            UpdateVisuals(centerBounds, snappedAxis);
            UpdateDisplay(snappedAxis);
        }

        /// <summary>
        /// Updates the current angle being shown
        /// </summary>
        /// <param name="snappedAxis">The axis to rotate towards</param>
        private void UpdateDisplayAngle(int snappedAxis) {            
            float currentValue = _targetRotation.eulerAngles[snappedAxis];
            // The angle is recomputed only when the Euler value changes, which avoids needless
            // work every frame.
            if (_targetAngle != currentValue) {
                _displayAngle = CalculateDegrees(currentValue, snappedAxis);
                _targetAngle = currentValue;
            }
        }

        /// <summary>
        /// Calculates the degrees which we will show
        /// </summary>
        /// <param name="currentValue">The current value of the target rotation</param>
        /// <param name="snappedAxis">The axis to turn towards</param>
        /// <returns></returns>
        private float CalculateDegrees(float currentValue, int snappedAxis) {
            Vector3 objectAngle = _manager.MovementObject.transform.eulerAngles;
            // Truncating to whole degrees keeps the shown angle from flickering; for example, 47.9
            // becomes 47.
            currentValue = (int)currentValue;
            float result = 0;
            // Unity can express an x rotation past 90 degrees as y=180 and z=180 with x mirrored;
            // for example, x=60 with that flip is shown as 90+(90-60)=120.
            if (snappedAxis == 0 && objectAngle.y == 180 && objectAngle.z == 180) {
                result = 90 + (90 - currentValue);
                return result % 360;
            }
            result += currentValue;
            return result % 360;
        }

        /// <summary>
        /// It starts off by setting all the necessary values and then moves on to do:
        /// - Update the UI
        /// - Update the lines being shown
        /// - Update the display
        /// </summary>
        /// <param name="centerBounds">The center of the bounds from where we need to start</param>
        /// <param name="snappedAxis">The axis towards which we need to rotate</param>
        private void UpdateVisuals(Vector3 centerBounds, int snappedAxis) {

            Vector3 euler = Vector3.zero;
            // A unit vector on the snapped axis, so only that axis gets the display angle.
            euler[snappedAxis] = 1;

            _lineEndTransform.rotation = Quaternion.Euler(euler * _displayAngle);

            // For z rotation the reference direction is right, because forward lies along the axis
            // itself; for x and y it is forward.
            if (snappedAxis == 2) {
                SetPositionRotationLine(centerBounds, _lineEndTransform.right);
            }
            else {
                SetPositionRotationLine(centerBounds, _lineEndTransform.forward);
            }
            UpdateCircle(centerBounds, snappedAxis);
            _lineRendererEnd.positionCount = _pointsEnd.Count;
            _lineRendererEnd.SetPositions(_pointsEnd.ToArray());
        }

        /// <summary>
        /// Updates the display
        /// </summary>
        /// <param name="snappedAxis">The axis to rotate towards</param>
        private void UpdateDisplay(int snappedAxis) {
            float positiveDisplay = Mathf.Abs(MakeAnglePositive(_displayAngle));
            // The label sits at the midpoint of the start line, 0.02 units above it; this needs at
            // least one point in _pointsStart, which Show adds.
            Vector3 position = Vector3.Lerp(_pointsStart[0], _pointsStart[_pointsStart.Count - 1], 0.5f) + Vector3.up * 0.02f;
            _display.WriteAngleText(position, positiveDisplay, snappedAxis);
        }

        /// <summary>
        /// This method should be called when the snapped axis has been changed
        /// </summary>
        /// <param name="center">The center of where the rotation needs to start</param>
        /// <param name="snappedAxis">The axis we need to rotate towards</param>
        private void ChangeSnappedAxisVisuals(Vector3 center, int snappedAxis) {
            // Only z has its own start line; for x and y the forward line set in Show is kept.
            if (snappedAxis == 2) {
                SetStartingLineZ(center);
            }
            _lineRendererStart.positionCount = _pointsStart.Count;
            _lineRendererStart.SetPositions(_pointsStart.ToArray());
        }

        /// <summary>
        /// Checks whether the snapped axis has changed
        /// </summary>
        /// <param name="snappedAxis">The desired axis towards we need to rotate</param>
        /// <returns>Whether the new snappedAxis and the old one differ</returns>
        private bool HasSnappedAxisChanged(int snappedAxis) {
            bool result = (_snappedAxis != snappedAxis);
            // The axis is stored as well as compared, so this has a side effect and must be called
            // once per frame.
            _snappedAxis = snappedAxis;
            return result;
        }

        /// <summary>
        /// Snaps a line between the center and the direction in steps
        /// </summary>
        /// <param name="center">The center of the object that is rotated</param>
        /// <param name="direction">The direction in which we want to rotate</param>
        /// <param name="v1">The axis towards which we want to rotate</param>
        /// <param name="count">The amount of steps we need to draw the line</param>
        private void SnapLine(Vector3 center, Vector3 direction, Vector3 v1, int count) {
            _pointsCircle.Add(SetPosition(center, direction));
            for (int i = 1; i <= count; i++) {
                // Each step is 3 degrees, so a 90 degree angle gives 30 steps and 31 points.
                Quaternion newEuler = Quaternion.Euler(v1 * (i * 3));
                _lineRendererCircle.transform.localRotation = newEuler;
                _pointsCircle.Add(SetPosition(center, newEuler * direction));
            }
        }

        /// <summary>
        /// Updates the circle which is shown when rotating along the desired axis
        /// </summary>
        /// <param name="center">The center of the bounds to start from</param>
        /// <param name="snapAxis">The axis to rotate towards</param>
        private void UpdateCircle(Vector3 center, int snapAxis) {
            float degrees = MakeAnglePositive(_displayAngle);
            Vector3 steps = Vector3.zero;
            steps[snapAxis] = Mathf.Sign(degrees);
            // The count is truncated, so the arc can fall up to 3 degrees short; a 7 degree angle
            // draws 2 steps, covering 6 degrees.
            int stepCount = Mathf.Abs((int)degrees) / 3;
            _pointsCircle.Clear();
            // The renderer rotation is reset so the arc always starts from the unrotated reference
            // direction.
            _lineRendererCircle.transform.rotation = Quaternion.identity;
            if (snapAxis == 2) {
                SnapLine(center, _lineRendererCircle.transform.right, steps, stepCount);
            }
            else {
                SnapLine(center, _lineRendererCircle.transform.forward, steps, stepCount);
            }
            _lineRendererCircle.positionCount = _pointsCircle.Count;
            _lineRendererCircle.SetPositions(_pointsCircle.ToArray());
        }

        /// <summary>
        /// Turns the visualized angle to a positive angle if required
        /// </summary>
        /// <param name="angleCounter">The angle to visualize</param>
        /// <returns>The new angle</returns>
        private float MakeAnglePositive(float angleCounter) {
            if (!NegativeAngle && angleCounter < 0) {
                // For example, -30 becomes 330 unless NegativeAngle is set.
                angleCounter += 360;
            }
            return angleCounter;
        }
      
        /// <summary>
        /// Sets the position and rotation of the line that is attached to the gizmo
        /// </summary>
        /// <param name="center">The point of the bounds to start drawing the line from</param>
        /// <param name="right">The direction the line is drawn into</param>
        private void SetPositionRotationLine(Vector3 center, Vector3 right) {
            _pointsEnd.Clear();
            _pointsEnd.Add(center);
            _pointsEnd.Add(SetPosition(center, right));
        }

        /// <summary>
        /// To make sure that no matter the gizmo's center point or direction, 
        /// we use this function to calculate where which point the line is to be drawn.
        /// </summary>
        /// <param name="center">The center of the bounds that has to be rotated</param>
        /// <param name="right">The direction the object will go after being rotated</param>
        /// <returns></returns>
        private Vector3 SetPosition(Vector3 center, Vector3 right) {
            // The line length is the largest extent scaled by LineOffset, so the line reaches just
            // past the selection's bounds.
            return center + (right * (_gizmoSize * LineOffset));
        }

        /// <summary>
        /// Sets the transform of the line in the z-axis, so we see where we rotate from
        /// </summary>
        /// <param name="startCenterBounds"></param>
        private void SetStartingLineZ(Vector3 startCenterBounds) {
            _pointsStart.Clear();
            _pointsStart.Add(startCenterBounds);
            _pointsStart.Add(SetPosition(startCenterBounds, Vector3.right));
        }

        /// <summary>
        /// Calculates how long the line should be
        /// </summary>
        /// <returns>The length of the line we should draw</returns>
        private float CalculateLineLength() {
            Vector3 extents = _manager.SelectionBounds.extents;
            // This returns the largest of the three extents; ties go to y or x, and all values are
            // the same anyway.
            float result;
            if (extents.x > extents.y) {
                if (extents.z > extents.x) {
                    result = extents.z;
                }
                else {
                    result = extents.x;
                }
            }
            else if (extents.y < extents.z) {
                result = extents.z;
            }
            else {
                result = extents.y;
            }
            return result;
        }

        /// <summary>
        /// Resets all the items in this class
        /// </summary>
        private void ResetItems() {
            _displayAngle = 0;
            _targetAngle = 0;
            _snappedAxis = -1;
            if (_pointsStart != null) _pointsStart.Clear();
            if (_pointsEnd != null) _pointsEnd.Clear();
            // Only _pointsCircle is checked before _lineRendererCircle and _display are used, so
            // this relies on Awake having run before any reset.
            if (_pointsCircle != null) {
                _pointsCircle.Clear();
                _lineRendererCircle.positionCount = 0;
                _display.ClearAngleText();
            }
        }

        /// <summary>
        /// Shows the line indicators 
        /// </summary>
        public void Show() {
            ActivateLineRenderers();
            _lineEndTransform.rotation = Quaternion.identity;
            if (_display != null) {
                _display.Activate();
            }
            // ResetItems must run before the start points are added, or it would clear them.
            ResetItems();
            // The size is taken once per rotation, so the lines keep their length even if the
            // bounds change while rotating.
            _gizmoSize = CalculateLineLength();
            _pointsStart.Add(_manager.SelectionBounds.center);
            _pointsStart.Add(SetPosition(_manager.SelectionBounds.center, Vector3.forward));
        }

        /// <summary>
        /// Hides the line indicators 
        /// </summary>
        public void Hide() {
            DeactivateLineRenderers();
            ResetItems();
            if (_display != null) {
                _display.Deactivate();
            }
        }

        private void ActivateLineRenderers() {
            _isInUse = true;
            if (!_lineRendererEnd.enabled) {
                _lineRendererEnd.enabled = true;
            }
            if (!_lineRendererStart.enabled) {
                _lineRendererStart.enabled = true;
            }
            if (!_lineRendererCircle.enabled) {
                _lineRendererCircle.enabled = true;
            }
        }

        private void DeactivateLineRenderers() {
            _isInUse = false;
            if (_lineRendererEnd != null) {
                if (_lineRendererEnd.enabled) {
                    _lineRendererEnd.enabled = false;
                }
                // Zeroing the positions means a later enable never shows an old line.
                _lineRendererEnd.SetPosition(0, Vector3.zero);
                _lineRendererEnd.SetPosition(1, Vector3.zero);
            }

            if (_lineRendererStart != null) {
                if (_lineRendererStart.enabled) {
                    _lineRendererStart.enabled = false;
                }
                _lineRendererStart.SetPosition(0, Vector3.zero);
                _lineRendererStart.SetPosition(1, Vector3.zero);
            }

            if (_lineRendererCircle != null) {
                if (_lineRendererCircle.enabled) {
                    _lineRendererCircle.enabled = false;
                }
            }
        }
    }
}
