/*
 * Turns one- and two-handed pinch gestures into moves and rotations of a group of target
 * components. A sibling CustomPinchDetector raises single-pinch and double-pinch events, and these
 * drive a small state machine with None, Move and Rotate states. Each target gets a dummy built
 * against a shared pivot transform. Moving or rotating the pivot and then copying each dummy's
 * world pose onto its target moves the whole group as one rigid body. ChangeTarget must run with a
 * non-empty list before Enable can succeed, because Enable requires the initialized flag that only
 * ChangeTarget sets.
 */
using MellaRix.Interaction;
using MellaRix.Networking;
using MellaRix.Utilities;
using Leap.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using TooltipAttribute = UnityEngine.TooltipAttribute;

namespace MellaRix.Tools.PinchMovement
{
    public class MovementState : MonoBehaviour
    {
        [SerializeField]
        private PinchDetectorNetwork _leftPinchDetector;
        [SerializeField]
        private PinchDetectorNetwork _rightPinchDetector;
        /// <summary>
        /// Sibling component fetched in Awake; its pinch events are the only input to the move and
        /// rotate handlers.
        /// </summary>
        protected CustomPinchDetector _movementStatePinchDetectorNetwork;

        /// <summary>
        /// Axis-lock snapper built in InitializeSnapping and applied only while
        /// TranslationalAxisSnapRealtime is set.
        /// </summary>
        private IMovementStateSnapping _movementSnapping;
        /// <summary>
        /// Cache for the snapping component on this GameObject, filled lazily through
        /// _currentSnapping.
        /// </summary>
        private IMovementStateSnapping _snapping;
        private CCStateMachine _stateMachine;

        [SerializeField]
        private List<CAD2VR.UnityExport.ObjectScripts.ComponentScript> _targets;
        [SerializeField]
        private float _snapAngle = 15;
        [SerializeField, Tooltip("Sets the factor of object movement speed")]
        private float _speedFactor = 2f;
        /// <summary>
        /// SnapFactor multiplies this by _speedFactor, so with the defaults it gives 0.02 * 2 =
        /// 0.04.
        /// </summary>
        private float _snapfactor = 0.02f;
        [SerializeField, Tooltip("When enabled, objects will snap in 90� intervals during rotation.")]
        private bool _snapOnRelease = true;

        /// <summary>
        /// Only swaps the inner detector of the two serialized wrappers; the event wiring on the
        /// CustomPinchDetector stays as it is.
        /// </summary>
        public void ConnectPinchDetectors(CCPinchDetector leftDetector, CCPinchDetector rightDetector)
        {
            _leftPinchDetector.PinchDetector = leftDetector;
            _rightPinchDetector.PinchDetector = rightDetector;
        }

        /// <summary>
        /// Hand position from the previous frame. Move subtracts it from the current position to
        /// get that frame's delta, then overwrites it.
        /// </summary>
        private Vector3 _pinchPosition;
        /// <summary>
        /// Midpoint between both pinch points during a rotation, and the origin used when
        /// rebuilding _upVectorRotation.
        /// </summary>
        private Vector3 _rotationCenter;
        /// <summary>
        /// Union of all target bounds in world space, as of the last CalculateCurrentBounds call.
        /// </summary>
        private Bounds _currentBounds;

        public TargetChangedEvent OnTargetChanged;
        public Action OnActivate = () => { };
        public Action OnDeactivate = () => { };
        public Action<Chirality> OnMoveBegin = (x) => { };
        public Action<Chirality> OnMoveStay = (x) => { };
        public Action<Chirality> OnMoveEnd = (x) => { };
        public Action OnRotateBegin = () => { };
        public Action OnRotateStay = () => { };
        public Action OnRotateEnd = () => { };

        /// <summary>
        /// Orientation of the hand-to-hand line when the rotation started;
        /// CalculateNewPinchRotation divides it out.
        /// </summary>
        private Quaternion _startRotation;
        /// <summary>
        /// Pivot rotation when the rotation started, re-applied after the hand delta.
        /// </summary>
        private Quaternion _originalRotation;

        /// <summary>
        /// Rewritten on each CalculateNewPinchRotation call and fed back as the next LookRotation's
        /// up hint, so the roll of the hand frame follows the hands.
        /// </summary>
        private Quaternion _upVectorRotation;
        /// <summary>
        /// Starts true so that the Disable call at the end of Awake actually runs its body and
        /// leaves pinch events unregistered.
        /// </summary>
        [SerializeField]
        private bool _enabled = true;
        /// <summary>
        /// Set only by ChangeTarget once a non-empty target list has its bounds and pivot placed;
        /// Enable refuses to run without it.
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Shared pivot of the group; the target dummies are created against it.
        /// </summary>
        private Transform _centerPinchObject;
        private TargetPinchObject[] _targetDummies;

        /// <summary>
        /// Detector of the hand doing the current single-hand move. The Move state callbacks read
        /// it, so it must be set before entering Move.
        /// </summary>
        private PinchDetectorNetwork singlePinch;
        private Vector3 startPinchPointer;
        private Quaternion _startPinchRotation;

        /// <summary>
        /// Latched once any angle passes _snapAngle during realtime rotation snapping, and cleared
        /// only by ResetRotation.
        /// </summary>
        private bool _rotationSnapFound;
        /// <summary>
        /// Axis 0, 1 or 2 locked by realtime rotation snapping, or -1 while none is locked.
        /// </summary>
        private int _rotationSnapDimension = -1;
        /// <summary>
        /// Axis of the first non-zero component after axis-lock move snapping, or -1 after a move
        /// ends.
        /// </summary>
        private int _positionSnapDimension = -1;

        public float SnapAngle { get => _snapAngle; set => _snapAngle = value; }
        public float SpeedFactor { get => _speedFactor; set => _speedFactor = value; }

        public float SnapFactor
        {
            get => _snapfactor * _speedFactor;
        }

        public bool SnapOnRelease { get => _snapOnRelease; set => _snapOnRelease = value; }
        public bool RotationalAxisSnapRealtime { get; set; }
        public bool TranslationalAxisSnapRealtime { get; set; }

        /// <summary>
        /// Looks up the sibling snapping component the first time it is needed and caches it for
        /// later calls.
        /// </summary>
        protected IMovementStateSnapping _currentSnapping
        {
            get
            {
                if (_snapping == null)
                {
                    _snapping = GetComponent<IMovementStateSnapping>();
                }
                return _snapping;
            }
        }

        public bool Enabled { get => _enabled; }

        public List<CAD2VR.UnityExport.ObjectScripts.ComponentScript> TargetComponent
        {
            get
            {
                return _targets;
            }

        }
        /// <summary>
        /// Box centered on the pivot's current position with the size from the last bounds update,
        /// so it follows moves without re-measuring.
        /// </summary>
        public Bounds TargetBounds
        {
            get
            {
                return new Bounds(_centerPinchObject.position, _currentBounds.size);
            }
        }
        public Quaternion TargetRotation
        {
            get
            {
                return _centerPinchObject.rotation;
            }
        }

        /// <summary>
        /// The pivot is created first because the later steps use it. Disable runs last so the
        /// component starts with no pinch events registered. The OnEnable that follows does nothing
        /// while _initialized is false.
        /// </summary>
        protected void Awake()
        {
            OnTargetChanged = new TargetChangedEvent();
            InitializePinchObjectObjects();
            InitializeStateMachine();
            InitializeSnapping();
            InitializePinchDetector();
            Disable();
        }

        /// <summary>
        /// Enable does nothing until ChangeTarget has set a non-empty target.
        /// </summary>
        private void OnEnable()
        {
            Enable();
        }

        private void OnDisable()
        {
            Disable();
        }

        public Transform CenterPinchObjectTransfor { get => _centerPinchObject; set => _centerPinchObject = value; }

        public int RotationSnapDimension => _rotationSnapDimension;
        public int PositionSnapDimension => _positionSnapDimension;

        /// <summary>
        /// Creates the shared pivot as a child of this object.
        /// </summary>
        private void InitializePinchObjectObjects()
        {
            var pinchObjectObject = new GameObject("MovementState Center PinchObject");
            _centerPinchObject = pinchObjectObject.transform;
            _centerPinchObject.SetParent(transform);
        }

        /// <summary>
        /// Replaces the target set. A running move is ended first so that it stops driving the old
        /// targets. Old dummies are destroyed, new ones are built, and the pivot is placed at the
        /// center of the combined bounds. A null or empty array disables the component and leaves
        /// it uninitialized. A non-empty array re-enables it if needed. Listeners receive an empty
        /// array instead of null.
        /// </summary>
        public void ChangeTarget(CAD2VR.UnityExport.ObjectScripts.ComponentScript[] components)
        {
            _initialized = false;
            if (_stateMachine.CurrentState == "Move")
            {
                ChangeState("None");
                UpdatePinchPosition(singlePinch);
                ResetTranslationalSnapping();
                singlePinch.Deactivate();
            }

            if (components == null || components.Length == 0)
            {
                Disable();
                components = new CAD2VR.UnityExport.ObjectScripts.ComponentScript[] { };
            }

            RemoveTargetDummies();
            _targets = new List<CAD2VR.UnityExport.ObjectScripts.ComponentScript>(components);
            CreateTargetDummies();

            if (components.Length > 0)
            {
                // Forced so that each component measures its current geometry before the pivot is
                // centered on it.
                CalculateCurrentBounds(true);
                _centerPinchObject.position = _currentBounds.center;
                // The pivot starts from identity so that later rotation deltas are measured from a
                // neutral frame.
                _centerPinchObject.rotation = Quaternion.identity;
                _initialized = true;
                if (!_enabled)
                {
                    // Turns the MonoBehaviour back on first, because Enable checks that it is
                    // enabled.
                    enabled = true;
                    Enable();
                }
            }

            // Clears the rotation snap state and re-aligns the dummies with the new targets'
            // poses.
            ResetRotation();
            OnTargetChanged.Invoke(components);

        }

        /// <summary>
        /// _targetDummies[i] always pairs with _targets[i]. Every dummy is created against the
        /// pivot, so moving the pivot moves every dummy.
        /// </summary>
        private void CreateTargetDummies()
        {
            _targetDummies = new TargetPinchObject[_targets.Count];
            for (int i = 0; i < _targetDummies.Length; i++)
            {
                _targetDummies[i] = TargetPinchObject.Create(_targets[i], _centerPinchObject);
            }
        }

        /// <summary>
        /// Destroys the dummy objects but keeps the array; ChangeTarget replaces it right after. A
        /// null array on the first call is skipped.
        /// </summary>
        private void RemoveTargetDummies()
        {
            for (int i = 0; _targetDummies != null && i < _targetDummies.Length; i++)
            {
                Destroy(_targetDummies[i].gameObject);
            }
        }

        /// <summary>
        /// Merges the bounds of every non-null target into one box, seeded by slot 0. The pivot is
        /// then recentered on that box. forceRecalculation makes each component recompute its
        /// bounds first.
        /// </summary>
        private void CalculateCurrentBounds(bool forceRecalculation = false)
        {
            Bounds encapsulatedBounds = new Bounds();

            var currentTargets = _targets.ToArray();
            for (int i = 0; i < currentTargets.Length; i++)
            {
                var component = currentTargets[i];
                if (component != null)
                {
                    if (forceRecalculation)
                    {
                        component.RecalculateBounds();
                    }

                    if (i == 0)
                    {
                        encapsulatedBounds = component.Bounds;
                    }
                    else
                    {
                        encapsulatedBounds.Encapsulate(component.Bounds);
                    }
                }
            }
            _currentBounds = encapsulatedBounds;
            _centerPinchObject.position = _currentBounds.center;
        }

        /// <summary>
        /// Re-aligns every dummy with its target, after the pivot has been moved or rotated on its
        /// own.
        /// </summary>
        private void ResetPinchObjectPositions()
        {
            for (int i = 0; i < _targetDummies.Length; i++)
            {
                _targetDummies[i].RefreshTransformation();
            }
        }

        /// <summary>
        /// Shifts the pivot, which carries the dummies with it, then copies each dummy's world
        /// position onto its target.
        /// </summary>
        private void UpdateTargetPositions(Vector3 positionDelta)
        {
            _centerPinchObject.position += positionDelta;

            for (int i = 0; i < _targetDummies.Length; i++)
            {
                var dummy = _targetDummies[i];
                dummy.Target.transform.position = dummy.transform.position;
            }
        }

        /// <summary>
        /// Puts the pivot at an absolute world position and drags the targets along. The bounds are
        /// refreshed first, without forcing recalculation.
        /// </summary>
        public void UpdateOffsetPosition(Vector3 offsetPosition)
        {
            CalculateCurrentBounds();
            _centerPinchObject.position = offsetPosition;
            for (int i = 0; i < _targetDummies.Length; i++)
            {
                var dummy = _targetDummies[i];
                dummy.Target.transform.position = dummy.transform.position;
            }
        }

        /// <summary>
        /// Multiplies a rotation delta onto the pivot and copies each dummy's pose to its target.
        /// With realtime snapping on, the pivot is then replaced by a rotation around a single
        /// axis. Example with _snapAngle 15: y reaches 37 degrees first, so y locks, 37/15 rounds
        /// to 2, and the pivot becomes Euler(0, 30, 0).
        /// </summary>
        private void UpdateTargetRotations(Quaternion rotationDelta)
        {
            _centerPinchObject.rotation *= rotationDelta;
            // Renormalized on every call so that repeated multiplication does not drift away from
            // unit length.
            _centerPinchObject.rotation = _centerPinchObject.rotation.ToNormalized();

            if (!RotationalAxisSnapRealtime)
            {
                for (int i = 0; i < _targetDummies.Length; i++)
                {
                    var dummy = _targetDummies[i];
                    dummy.Target.transform.SetPositionAndRotation(dummy.transform.position, dummy.transform.rotation);
                }
                return;
            }

            //Calculate snapping vector
            var currentRotation = _centerPinchObject.rotation;
            // Unity returns angles in the range 0 to 360, so 350 is folded to -10 here to make the
            // threshold test symmetric.
            var currentEulerAngle = currentRotation.eulerAngles;

            //Convert the angles to 180…-180 instead of 360-0!
            for (int i = 0; i < 3; i++)
            {
                while (currentEulerAngle[i] > 180)
                {
                    currentEulerAngle[i] -= 360;
                }
                while (currentEulerAngle[i] < -180)
                {
                    currentEulerAngle[i] += 360;
                }
            }

            // Axes are tried in x, y, z order. The chosen axis is kept until ResetRotation, so the
            // lock can't jump to another axis mid-gesture.
            if (!_rotationSnapFound)
            {
                if (Math.Abs(currentEulerAngle.x) >= _snapAngle)
                {
                    _rotationSnapDimension = 0;
                    _rotationSnapFound = true;
                }
                else if (Math.Abs(currentEulerAngle.y) >= _snapAngle)
                {
                    _rotationSnapDimension = 1;
                    _rotationSnapFound = true;
                }
                else if (Math.Abs(currentEulerAngle.z) >= _snapAngle)
                {
                    _rotationSnapDimension = 2;
                    _rotationSnapFound = true;
                }
            }

            var euler = Vector3.zero;

            if (_rotationSnapFound)
            {
                // x and z truncate toward zero, for example -37/15 becomes -2 and gives -30. y
                // rounds to the nearest step, so 38/15 becomes 3 and gives 45. Only the locked
                // axis is kept.
                euler = new Vector3((int)(currentEulerAngle.x / _snapAngle) * _snapAngle,
                Mathf.RoundToInt(currentEulerAngle.y / _snapAngle) * _snapAngle,
                (int)(currentEulerAngle.z / _snapAngle) * _snapAngle);

                Vector3 isolatedEulerAngle = Vector3.zero;
                isolatedEulerAngle[_rotationSnapDimension] = euler[_rotationSnapDimension];
                euler = isolatedEulerAngle;
            }

            // Until an axis locks, euler stays zero, so the pivot is held at identity until some
            // angle reaches the threshold.
            _centerPinchObject.rotation = Quaternion.Euler(euler);

            for (int i = 0; i < _targetDummies.Length; i++)
            {
                var dummy = _targetDummies[i];
                dummy.Target.transform.SetPositionAndRotation(dummy.transform.position, dummy.transform.rotation);
            }

            if (_rotationSnapFound)
            {
                Vector3 up = _centerPinchObject.rotation * Vector3.up;

                // If the snapped pose tips the up axis more than 45 degrees from world up, the
                // pivot is reset to identity and the dummies are re-aligned. The rotation start is
                // then re-captured from the current hand positions, so rotating continues from the
                // new pose.
                if (Vector3.Angle(Vector3.up, up) > 45)
                {
                    _centerPinchObject.rotation = Quaternion.identity;
                    ResetPinchObjectPositions();
                    EnableRotation();
                    _startPinchRotation = CalculateNewPinchRotation();
                }
            }
        }

        /// <summary>
        /// Reuses a CCStateMachine already on this object or adds one, then registers the three
        /// states and starts in None.
        /// </summary>
        private void InitializeStateMachine()
        {
            _stateMachine = GetComponent<CCStateMachine>();
            if (_stateMachine == null)
            {
                _stateMachine = gameObject.AddComponent<CCStateMachine>();
            }
            _stateMachine.RegisterState(new CCStateMachine.State("None",
                onStart: () => { },
                onUpdate: () => { },
                onExit: () => { }));

            _stateMachine.RegisterState(new CCStateMachine.State("Move",
                onStart: () => { OnMoveBegin(singlePinch.HandModelHandedness); },
                onUpdate: () => { OnMoveStay(singlePinch.HandModelHandedness); },
                onExit: () => { OnMoveEnd(singlePinch.HandModelHandedness); }));

            _stateMachine.RegisterState(new CCStateMachine.State("Rotate",
                onStart: () => { OnRotateBegin(); },
                onUpdate: () => { OnRotateStay(); },
                onExit: () =>
                {
                    // Bounds are re-measured when a rotation ends, because rotating changes the
                    // axis-aligned box.
                    CalculateCurrentBounds();
                    OnRotateEnd();
                }));

            _stateMachine.SetState("None");
        }

        private void InitializeSnapping()
        {
            // SnapFactor is read only here, so changing SpeedFactor after Awake does not reach
            // this snapper.
            _movementSnapping = new MovementSnapping(20, SnapFactor);
        }

        private void InitializePinchDetector()
        {
            // Expected on the same GameObject; registering events and every move and rotate
            // handler dereference it.
            _movementStatePinchDetectorNetwork = GetComponent<CustomPinchDetector>();
        }

        /// <summary>
        /// Each call adds one subscription per event. Enable and Unsuspend call it; Disable and
        /// Suspend call RemovePinchEvents.
        /// </summary>
        private void RegisterPinchEvents()
        {
            _movementStatePinchDetectorNetwork.OnSinglePinchBegin += StartMove;
            _movementStatePinchDetectorNetwork.OnSinglePinchStay += Move;
            _movementStatePinchDetectorNetwork.OnSinglePinchEnd += EndMove;

            _movementStatePinchDetectorNetwork.OnDoublePinchBegin += StartRotate;
            _movementStatePinchDetectorNetwork.OnDoublePinchStay += Rotate;
            _movementStatePinchDetectorNetwork.OnDoublePinchEnd += EndRotate;
        }

        private void RemovePinchEvents()
        {
            _movementStatePinchDetectorNetwork.OnSinglePinchBegin -= StartMove;
            _movementStatePinchDetectorNetwork.OnSinglePinchStay -= Move;
            _movementStatePinchDetectorNetwork.OnSinglePinchEnd -= EndMove;

            _movementStatePinchDetectorNetwork.OnDoublePinchBegin -= StartRotate;
            _movementStatePinchDetectorNetwork.OnDoublePinchStay -= Rotate;
            _movementStatePinchDetectorNetwork.OnDoublePinchEnd -= EndRotate;
        }

        /// <summary>
        /// Starts a move only while exactly one hand pinches. Bounds are forced fresh and the
        /// dummies re-aligned so that the move starts from the targets' real poses. The current
        /// pinch position becomes the reference for the first delta.
        /// </summary>
        private void StartMove(Chirality chirality)
        {
            if (_movementStatePinchDetectorNetwork.NumberOfPinchesActive == 1)
            {
                CalculateCurrentBounds(true);
                ResetPinchObjectPositions();
                singlePinch = _movementStatePinchDetectorNetwork.GetPinchDetectorByChirality(chirality);
                startPinchPointer = singlePinch.transform.position;
                UpdatePinchPosition(singlePinch);
                ResetTranslationalSnapping();
                ChangeState("Move");
            }
        }

        /// <summary>
        /// Each frame, the hand's motion since the last frame is scaled by _speedFactor. It then
        /// passes through the sibling snapper and, optionally, the axis snapper before shifting the
        /// pivot. Example: a 0.01 hand move along x with factor 2 gives a 0.02 delta before
        /// snapping.
        /// </summary>
        private void Move(Chirality chirality)
        {
            if (_stateMachine.CurrentState == "Move")
            {
                var detector = _movementStatePinchDetectorNetwork.GetPinchDetectorByChirality(chirality);

                Vector3 input = (detector.Position - _pinchPosition) * _speedFactor;

                Vector3 snaping = _currentSnapping.CalculateSnappedMovement(_centerPinchObject.position, input);
                input = snaping;
                if (TranslationalAxisSnapRealtime)
                {
                    input = _movementSnapping.CalculateSnappedMovement(_centerPinchObject.position, input);

                    // Records the first non-zero axis of the snapped delta; an all-zero delta
                    // keeps the previous value.
                    if (input.x != 0)
                    {
                        _positionSnapDimension = 0;
                    }
                    else if (input.y != 0)
                    {
                        _positionSnapDimension = 1;
                    }
                    else if (input.z != 0)
                    {
                        _positionSnapDimension = 2;
                    }
                }

                // Reset every frame so that the next delta covers only that frame's motion.
                UpdatePinchPosition(detector);

                UpdateTargetPositions(input);
            }
        }

        /// <summary>
        /// Ends only when no pinch remains active; while another pinch is still held, the state
        /// stays in Move.
        /// </summary>
        private void EndMove(Chirality chirality)
        {
            if (_stateMachine.CurrentState == "Move" && _movementStatePinchDetectorNetwork.NumberOfPinchesActive == 0)
            {
                _positionSnapDimension = -1;
                _snapping.ResetView();
                CalculateCurrentBounds(true);
                ChangeState("None");
            }
        }

        /// <summary>
        /// With two hands pinching, this captures the pivot and the hand frame and pauses physics
        /// during the rotation. EndRotate turns physics back on.
        /// </summary>
        private void StartRotate()
        {
            CalculateCurrentBounds();
            ResetPinchObjectPositions();
            ResetTranslationalSnapping();
            DisablePhysicsUpdate();
            EnableRotation();
            _startPinchRotation = CalculateNewPinchRotation();
            ChangeState("Rotate");
        }

        /// <summary>
        /// Snapshot for CalculateNewPinchRotation: the pivot rotation, the hands' midpoint, and the
        /// orientation of the right-to-left hand vector.
        /// </summary>
        private void EnableRotation()
        {
            _originalRotation = _centerPinchObject.rotation;
            _rotationCenter = (_movementStatePinchDetectorNetwork.LeftPinchDetector.Position + _movementStatePinchDetectorNetwork.RightPinchDetector.Position) / 2;
            _startRotation = Quaternion.LookRotation(_movementStatePinchDetectorNetwork.LeftPinchDetector.Position - _movementStatePinchDetectorNetwork.RightPinchDetector.Position, _upVectorRotation * Vector3.up);
        }

        /// <summary>
        /// Global Unity setting, so physics pauses for the whole scene, not only for the targets.
        /// </summary>
        private static void DisablePhysicsUpdate()
        {
            Physics.autoSimulation = false;
        }

        private void Rotate()
        {
            if (_stateMachine.CurrentState == "Rotate")
            {
                TransformDoubleAnchor();
            }
        }

        private void TransformDoubleAnchor()
        {
            UpdateRotationCenter();
            UpdateRotation();
        }

        private void UpdateRotationCenter()
        {
            _rotationCenter = (_movementStatePinchDetectorNetwork.LeftPinchDetector.Position + _movementStatePinchDetectorNetwork.RightPinchDetector.Position) / 2;
        }

        /// <summary>
        /// Turns the absolute target rotation into a delta, because UpdateTargetRotations
        /// multiplies it onto the pivot: pivot * (inverse(pivot) * target) = target.
        /// </summary>
        private void UpdateRotation()
        {
            var newPinchRotation = CalculateNewPinchRotation();

            var change = Quaternion.Inverse(_centerPinchObject.rotation) * ((newPinchRotation));
            UpdateTargetRotations(change);
        }

        /// <summary>
        /// Gives the rotation the pivot should have now. The current hand frame times the inverse
        /// of the start frame is how far the hand line has turned, and this is applied to the pivot
        /// rotation captured at start. It also rewrites _upVectorRotation, so each call changes the
        /// up hint of the next one.
        /// </summary>
        private Quaternion CalculateNewPinchRotation()
        {
            var endRotation = Quaternion.LookRotation(_movementStatePinchDetectorNetwork.LeftPinchDetector.Position - _movementStatePinchDetectorNetwork.RightPinchDetector.Position, _upVectorRotation * Vector3.up);
            var up = endRotation * Vector3.up;
            _upVectorRotation = Quaternion.LookRotation(_movementStatePinchDetectorNetwork.LeftPinchDetector.Position - _rotationCenter, up);

            return endRotation * Quaternion.Inverse(_startRotation) * _originalRotation;
        }

        /// <summary>
        /// On release, physics resumes, the optional release snap is applied and the snap state
        /// clears. If a pinch is still held, a move starts for the other hand.
        /// </summary>
        private void EndRotate(Chirality obj)
        {
            if (_stateMachine.CurrentState == "Rotate")
            {
                EnablePhysicsUpdate();
                HandleRotationalSnapping();
                // The pivot returns to identity while the dummies re-align to the targets, so the
                // targets keep their final pose.
                ResetRotation();

                if (_movementStatePinchDetectorNetwork.NumberOfPinchesActive > 0)
                {
                    // obj is the hand that let go, so the remaining pinch belongs to the opposite
                    // hand.
                    StartMove(GetOppositeChirality(obj));
                }
                else
                {
                    ChangeState("None");
                }
            }
        }

        private static void EnablePhysicsUpdate()
        {
            Physics.autoSimulation = true;
        }

        private void ResetTranslationalSnapping()
        {
            _movementSnapping.ResetView();
            _currentSnapping.ResetView();
            _currentSnapping.UpdateBounds(_currentBounds);
        }

        /// <summary>
        /// Rounds the pivot rotation to SnapAngle steps through TransformUtility and applies the
        /// difference as a delta.
        /// </summary>
        private void HandleRotationalSnapping()
        {
            if (_snapOnRelease)
            {
                UpdateTargetRotations(Quaternion.Inverse(_centerPinchObject.rotation) * TransformUtility.SnapRotation(_centerPinchObject.rotation, SnapAngle));
            }
        }

        private Chirality GetOppositeChirality(Chirality obj)
        {
            // Swaps the enum values 0 and 1 through 1 - value.
            return (Chirality)(1 - (int)obj);
        }

        private void UpdatePinchPosition(PinchDetectorNetwork pinchDetector)
        {
            _pinchPosition = pinchDetector.Position;
        }

        /// <summary>
        /// Independent of _enabled. While suspended, Enable and Disable change the flag and raise
        /// their callbacks but leave the events and the state machine alone.
        /// </summary>
        private bool _isSuspended = false;

        /// <summary>
        /// Stops pinch handling without touching _enabled. A running rotation gets physics back on
        /// before the state drops to None.
        /// </summary>
        public void Suspend()
        {
            _isSuspended = true;
            if (_enabled)
            {
                RemovePinchEvents();
                if (_stateMachine.CurrentState == "Rotate")
                {
                    EnablePhysicsUpdate();
                }

                ChangeState("None");
                _stateMachine.enabled = false;
                if (_snapping != null)
                {
                    _snapping.ResetView();
                }
            }
        }

        public void Unsuspend()
        {
            _isSuspended = false;
            if (_enabled)
            {
                _stateMachine.enabled = true;
                RegisterPinchEvents();
            }
        }

        /// <summary>
        /// The default angle here is 90, while the serialized field defaults to 15.
        /// </summary>
        public void SetRotationalSnapOptions(bool snapOnRelease, bool snapRealtime, float snapAngle = 90f)
        {
            SnapOnRelease = snapOnRelease;
            RotationalAxisSnapRealtime = snapRealtime;
            SnapAngle = snapAngle;
        }

        /// <summary>
        /// Needs three conditions: not yet enabled, the MonoBehaviour enabled, and a target set.
        /// OnActivate fires even while suspended, although the events stay off until Unsuspend.
        /// </summary>
        public void Enable()
        {
            if (!_enabled && enabled && _initialized)
            {
                _enabled = true;
                if (!_isSuspended)
                {
                    _stateMachine.enabled = true;
                    RegisterPinchEvents();
                }
                OnActivate();
            }
        }

        /// <summary>
        /// While suspended, the events and state machine are already off, so only the flag and
        /// OnDeactivate change.
        /// </summary>
        public void Disable()
        {
            if (_enabled)
            {
                _enabled = false;
                if (!_isSuspended)
                {
                    RemovePinchEvents();
                    if (_stateMachine.CurrentState == "Rotate")
                    {
                        EnablePhysicsUpdate();
                    }
                    ChangeState("None");
                    _stateMachine.enabled = false;
                }
                OnDeactivate();
            }
        }

        private void ChangeState(string stateName)
        {
            _stateMachine.SetState(stateName);
        }

        /// <summary>
        /// Clears the realtime snap lock and puts the pivot back at identity; re-aligning the
        /// dummies afterwards keeps the targets where they are.
        /// </summary>
        private void ResetRotation()
        {
            _rotationSnapFound = false;
            _rotationSnapDimension = -1;
            _centerPinchObject.rotation = Quaternion.identity;
            ResetPinchObjectPositions();
        }
    }
}
