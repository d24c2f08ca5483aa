/*
 * Keeps a manipulated target within reach of the user after a rotation. CheckingObjectDistance
 * resets CloseY and CloseXZ, skips targets centered at or below the floor or while pinch movement
 * is active, and otherwise runs a coroutine on the SceneMovement behaviour that waits for the next
 * physics step. FindClosestPoint then finds the lowest bounds height above the floor and, when XZ
 * movement is on, the bounds edge point nearest the camera. CorrectedPosition moves the target so
 * that height and distance fall within HeightOfFloor and SurroundingRadius, and raises
 * ClosePositionIsOver. StateMachine and SceneMovement must be set before CheckingObjectDistance is
 * called.
 */
using UnityEngine;
using UnityEngine.Events;
using MellaRix.Utilities;
using MellaRix.Networking;

namespace MellaRix.Tools.SceneMovement
{
    public class ClosePosition
    {
        private bool _floorFixing;
        private bool _useXZMovement;
        private Bounds _targetBounds;
        /// <summary>
        /// Replaces a zero height or radius, putting that limit 10000 units away.
        /// </summary>
        private readonly float _defaultDistance = 10000f;
        private float _distance;
        private Vector3 _center;

        public UnityEvent ClosePositionIsOver = new UnityEvent();

        private float _heightOfFloor = 5f;
        private float _surroundingRadius = 5f;

        /// <summary>
        /// Negative values are stored as their magnitude and zero becomes _defaultDistance; the
        /// getter repeats the check because SetClosePosition writes the field directly. For
        /// example, -3 reads back as 3 and 0 as 10000.
        /// </summary>
        public float HeightOfFloor
        {
            get
            {
                if (_heightOfFloor < 0f)
                {
                    _heightOfFloor = Mathf.Abs(_heightOfFloor);
                }
                if (_heightOfFloor == 0f)
                {
                    _heightOfFloor = _defaultDistance;
                }
                return _heightOfFloor;
            }
            set
            {
                float num = value;
                if (num < 0f)
                {
                    num = Mathf.Abs(num);
                }
                if (num == 0f)
                {
                    num = _defaultDistance;
                }
                _heightOfFloor = num;
            }
        }
        /// <summary>
        /// Normalized exactly like HeightOfFloor.
        /// </summary>
        public float SurroundingRadius
        {
            get
            {
                if (_surroundingRadius < 0f)
                {
                    _surroundingRadius = Mathf.Abs(_surroundingRadius);
                }
                if (_surroundingRadius == 0f)
                {
                    _surroundingRadius = _defaultDistance;
                }
                return _surroundingRadius;
            }
            set
            {
                float num = value;
                if (num < 0f)
                {
                    num = Mathf.Abs(num);
                }
                if (num == 0f)
                {
                    num = _defaultDistance;
                }
                _surroundingRadius = num;
            }
        }

        public CCStateMachine StateMachine { get; set; }
        public SceneMovementTool SceneMovement { get; set; }

        /// <summary>
        /// Height of the target's lowest bounds point, or 0 when it touches or crosses the floor.
        /// </summary>
        public float CloseY { get; private set; }
        /// <summary>
        /// Point on the bounds' XZ perimeter nearest the camera; zero unless XZ movement is on.
        /// </summary>
        public Vector2 CloseXZ { get; protected set; }

        public ClosePosition()
        {
            // Defaults: both limits 5, floor fixing on, XZ movement off.
            SetClosePosition(5f, 5f, true, false);
        }
        public ClosePosition(bool floorFixing, bool useXZMovement)
        {
            SetClosePosition(5f, 5f, floorFixing, useXZMovement);
        }
        public ClosePosition(float heightOfFloor, float surroundingRadius, bool floorFixing, bool useXZMovement)
        {
            SetClosePosition(heightOfFloor, surroundingRadius, floorFixing, useXZMovement);
        }

        public void SetClosePosition(float heightOfFloor, float surroundingRadius, bool floorFixing, bool useXZMovement)
        {
            _floorFixing = floorFixing;
            _useXZMovement = useXZMovement;
            // Assigned to the fields, not the properties, so normalization happens on the next
            // read.
            _heightOfFloor = heightOfFloor;
            _surroundingRadius = surroundingRadius;
        }
        public void CheckingObjectDistance()
        {
            CloseY = 0f;
            CloseXZ = Vector2.zero;

            // A target centered at or below the floor is left where it is; ClosePositionIsOver is
            // not raised on this or the pinch path.
            if (SceneMovement.GetLeapRTS.TargetBounds.center.y <= 0f)
            {
                return;
            }
            if (Singleton<MellaRix.Tools.PinchMovement.PinchMovementManager>.Instance.Active)
            {
                return;
            }
            // ClosePosition is not a MonoBehaviour, so it runs its coroutine on the tool.
            SceneMovement.StartCoroutine(CheckingBoundsPoints());
        }
        protected System.Collections.IEnumerator CheckingBoundsPoints()
        {
            // Waits one physics step before reading the bounds.
            yield return new WaitForFixedUpdate();
            FindClosestPoint();
            CorrectedPosition(_center);
        }
        public void FindClosestPoint()
        {
            if (SceneMovement.GetLeapRTS == null)
            {
                return;
            }

            Bounds bounds = SceneMovement.GetLeapRTS.TargetBounds;
            Vector3 size = bounds.extents;

            _center = bounds.center;
            FindClosestPointToFloor(_center, size);

            // _distance is only written here; with XZ movement off it stays at 0, so the radius
            // test below never moves the target.
            _distance = 0f;
            if (_useXZMovement)
            {
                FindClosestPointToCamera(_center, size);
            }
        }
        private void FindClosestPointToCamera(Vector3 center, Vector3 size)
        {
            // Candidates are the four corners and four edge midpoints of the bounds' XZ rectangle.
            Vector2[] points = CheckingXZPoints(center.x, center.z, size.x, size.z);
            if (points.Length == 0)
            {
                return;
            }
            CloseXZ = points[0];
            Transform cameraTransform = Singleton<MainCamera<VRCamera>>.Instance.transform;
            Vector2 posXZ = new Vector2(cameraTransform.position.x, cameraTransform.position.z);
            _distance = Vector2.Distance(CloseXZ, posXZ);

            // The strict comparison keeps the earlier point on a tie.
            for (int i = 1; i < points.Length; i++)
            {
                float tempDist = Vector2.Distance(points[i], posXZ);
                if (_distance > tempDist)
                {
                    _distance = tempDist;
                    CloseXZ = points[i];
                }
            }
        }
        private void FindClosestPointToFloor(Vector3 center, Vector3 size)
        {
            // Holds the top and then the bottom of the bounds.
            float[] points = CheckingYPoints(center.y, size.y);
            if (points.Length == 0)
            {
                return;
            }
            float tempY = points[0];
            CloseY = tempY;

            for (int i = 1; i < points.Length; i++)
            {
                // If the bottom is at or below the floor, the closest height is the floor itself.
                // With center 0.5 and extent 1 the points are 1.5 and -0.5, so CloseY becomes 0;
                // with center 3 and extent 1 they are 4 and 2, and CloseY becomes 2.
                if (points[i] <= 0f)
                {
                    CloseY = 0f;
                    return;
                }
                if(points[i] > 0f && CloseY > points[i])
                {
                    CloseY = points[i];
                }
            }
        }

        private void CorrectedPosition(Vector3 center)
        {
            // Offset from the nearest perimeter point to the center, kept so the whole box moves
            // rigidly.
            Vector2 posXZ = new Vector2(center.x, center.z) - CloseXZ;
            // Equals minus the half height when the bottom is above the floor.
            float posY = CloseY - center.y;

            Transform cameraTransform = Singleton<MainCamera<VRCamera>>.Instance.transform;
            Vector2 pos = new Vector2(cameraTransform.position.x, cameraTransform.position.z);
            Vector3 targetPos = center;
            bool isChanging = false;

            // Only a bottom higher than HeightOfFloor moves the target vertically. With center 8,
            // extent 1 and height 5, CloseY 7 exceeds 5: floor fixing gives y 1, putting the
            // bottom on 0, otherwise y 6, putting the bottom on 5.
            if (HeightOfFloor < CloseY)
            {
                if (_floorFixing)
                {
                    targetPos.y = 0f - posY;
                }
                else
                {
                    targetPos.y = HeightOfFloor - posY;
                }
                isChanging = true;
            }

            // Places the nearest perimeter point exactly SurroundingRadius from the camera along
            // the camera-to-point direction. Camera (0, 0), nearest point (10, 0), center (12, 0)
            // and radius 5 give posXZ (2, 0), v1 (5, 0) and a new center at (7, 0).
            if (SurroundingRadius < _distance)
            {
                Vector2 v1 = (CloseXZ - pos).normalized * SurroundingRadius;
                Vector2 result = pos + v1 + posXZ;
                targetPos.x = result.x;
                targetPos.z = result.y;
                isChanging = true;
            }

            if (isChanging)
            {
                SceneMovement.GetLeapRTS.UpdateOffsetPosition(targetPos);
                // Hides the movement gizmo only while the state machine reports the "None" state.
                if (SceneMovement.GizmoController.IsMovementGizmoActive && StateMachine.CurrentState == "None")
                {
                    SceneMovement.GizmoController.HideMovementGizmo();
                }
            }
            // Raised even when nothing moved, so listeners run after every completed check.
            ClosePositionIsOver.Invoke();
        }
        private Vector2[] CheckingXZPoints(float x, float z, float extentsX, float extentsZ)
        {
            return new Vector2[8]
            {
                 new Vector2(x - extentsX, z - extentsZ),
                 new Vector2(x, z - extentsZ),
                 new Vector2(x + extentsX, z - extentsZ),
                 new Vector2(x + extentsX, z),
                 new Vector2(x + extentsX, z + extentsZ),
                 new Vector2(x, z + extentsZ),
                 new Vector2(x - extentsX, z + extentsZ),
                 new Vector2(x - extentsX, z)
            };
        }
        private float[] CheckingYPoints(float y, float extentsY)
        {
            return new float[2] { y + extentsY, y - extentsY };
        }
    }
}
