/*
 * Turns Leap interaction callbacks on one object into the reach, grab, move and release events
 * that ProcessManager records. Every frame, Update adds up each tracked hand controller's path
 * length and notes when that hand's reach began. When a grasp begins, the grasping hand's reach
 * distance and time go out with Reached and Grabbed, and that hand's reach is restarted. While the
 * object is held, each grasped-movement callback adds the smoothed change of the grasp point to a
 * move distance. A release waits DEBOUNCE_TIME before it sends Moved and Released, so a regrasp
 * inside that window counts as the same grasp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.ProcessDocumentation
{
    [Serializable]
    public class LeapHandlingObject : CCHandlingObject
    {
        #region Actions
        /// <summary>
        /// The delegates start as empty lambdas, so invoking them with no subscriber does nothing.
        /// ProcessManager attaches its handlers with +=.
        /// </summary>
        public override Action<HandlingObject, SideType, float, float> Reached { get; set; } = (HandlingObject handlingObj, SideType side, float distance, float time) => { };
        public override Action<HandlingObject, SideType> Grabbed { get; set; } = (HandlingObject handlingObj, SideType side) => { };
        public override Action<HandlingObject, SideType, float, float> Moved { get; set; } = (HandlingObject handlingObj, SideType side, float distance, float time) => { };
        public override Action<HandlingObject, SideType, float> Released { get; set; } = (HandlingObject handlingObj, SideType side, float distance) => { };
        public override Action<HandlingObject, SideType, float, int> Positioned { get; set; } = (HandlingObject handlingObj, SideType side, float distance, int id) => { };
        #endregion

        #region Private Fields
        /// <summary>
        /// Seconds a release must last before it counts. A grasp that begins this soon after a
        /// release is ignored, and the delayed release checks again once this time has passed.
        /// </summary>
        private static readonly float DEBOUNCE_TIME = 0.25f;
        /// <summary>
        /// Filled once from InteractionManager at Start. Controllers added to the manager later are
        /// not tracked for reach.
        /// </summary>
        private List<InteractionController> _interactionControllers = new List<InteractionController>();
        #endregion

        #region Private Properties
        private InteractionBehaviour _interactionObject;
        private SideType _lastGrabHandedness;

        private float _lastGrabTime;
        private float _lastReleaseTime;

        private float _moveDistance;

        private float _LeftReachDistance;
        private float _rightReachDistance;

        private Vector3? _leftLastPosition;
        private Vector3? _rightLastPosition;

        // Timestamp of this value is used to determine the time the reaching process has started
        private float? _leftLastReachTime;

        // Timestamp of this value is used to determine the time the reaching process has started
        private float? _rightLastReachTime;

        // Holds the previous InteractionController during a grasping process (interconnect)
        private InteractionController _lastGraspController;
        // Holds the current InteractionController
        private InteractionController _currentGraspController;

        // Arount 0.25s is the threshold for detecting a new grasping process or bad hand tracking
        private Coroutine _releaseCoroutine;
        #endregion

        #region Example filters
        /// <summary>
        /// Smooths the grasp point before its change on each callback is summed into _moveDistance.
        /// It is reset on grasp begin, on grasp end and whenever the grasping controller changes,
        /// so smoothing restarts at those points.
        /// </summary>
        private DoubleExponentialFilter _smoothingFilter = new DoubleExponentialFilter(0.5f, 0.25f, 0.0f, 0.015f, 0.05f, true);
        #endregion

        #region Private Methods (Unity Callbacks)
        protected override void Start()
        {
            base.Start();

            // An InteractionBehaviour must be on the same GameObject. Its three callbacks drive
            // every grasp event in this class.
            _interactionObject = GetComponent<InteractionBehaviour>();

            _interactionObject.OnGraspedMovement += OnGraspedMovement;
            _interactionObject.OnGraspBegin += OnGraspBegin;
            _interactionObject.OnGraspEnd += OnGraspEnd;

            InitInteractionControllers();
        }

        private void OnEnable()
        {
            // The check keeps the handlers from being subscribed a second time while the object is
            // still registered.
            if (!ProcessManager.Instance.IsObjectRegistered(this))
                ProcessManager.Instance.RegisterHandlingObject(this);
        }

        private void OnDisable()
        {
            // Exists is checked first, so Instance is only used while a manager exists.
            if (ProcessManager.Exists() && ProcessManager.Instance.IsObjectRegistered(this))
                ProcessManager.Instance.UnregisterHandlingObject(this);
        }

        private void Update()
        {
            UpdateControllerTracking();
        }
        #endregion

        #region Object Reach Length
        private void UpdateControllerTracking()
        {
            foreach (var controller in _interactionControllers)
            {
                if (controller.isLeft)
                    UpdateReachProperties(controller, ref _LeftReachDistance, ref _leftLastPosition, ref _leftLastReachTime);
                else
                    UpdateReachProperties(controller, ref _rightReachDistance, ref _rightLastPosition, ref _rightLastReachTime);
            }
        }

        /// <summary>
        /// Works on one hand's fields by ref. While the hand is tracked, each frame adds the
        /// distance from the last position: for example, positions (0,0,0), (0.1,0,0) and
        /// (0.1,0.2,0) give 0.1 + 0.2 = 0.3. The start time is set only if it is still null. When
        /// tracking is lost, all three fields are cleared, so the reach starts over when the hand
        /// reappears.
        /// </summary>
        private void UpdateReachProperties(InteractionController controller, ref float reachDistance, ref Vector3? lastPosition, ref float? lastReachTime)
        {
            if (!controller.isTracked)
            {
                reachDistance = 0.0f;
                lastPosition = null;
                lastReachTime = null;
                return;
            }

            if (lastPosition != null)
                reachDistance += Vector3.Distance(controller.position, (Vector3)lastPosition);

            lastPosition = controller.position;

            if (lastReachTime == null)
                lastReachTime = Time.time;
        }

        /// <summary>
        /// Called on grasp begin and grasp end. Distance and last position are cleared so the next
        /// frame starts a fresh path. The start time is set to now rather than null, so
        /// UpdateReachProperties keeps it and the next reach time counts from this moment.
        /// </summary>
        private void ResetReach(SideType side)
        {
            switch (side)
            {
                case SideType.Left:
                    _LeftReachDistance = 0.0f;
                    _leftLastPosition = null;
                    _leftLastReachTime = Time.time; // timestamp to signal when reaching has started
                    break;

                case SideType.Right:
                    _rightReachDistance = 0.0f;
                    _rightLastPosition = null;
                    _rightLastReachTime = Time.time; // timestamp to signal when reaching has started
                    break;

                case SideType.None:
                default:
                    break;
            }
        }
        #endregion

        #region Object Move Length
        private void OnGraspedMovement(Vector3 presolvePos, Quaternion presolveRot, Vector3 solvedPos, Quaternion solvedRot, List<InteractionController> controllers)
        {
            // Handedness is refreshed on every movement, so if the holding hand changes, Moved and
            // Released later report the new side.
            _lastGrabHandedness = GetHandedness();

            UpdateMoveDistance(controllers);
        }

        private void UpdateMoveDistance(List<InteractionController> controllers)
        {
            var graspingController = GetGraspingController(controllers);

            // When the controller is lost or has changed, the filter is restarted instead of being
            // fed a point from a different hand.
            if (!graspingController.isTracked || SwitchedGraspingController())
            {
                _smoothingFilter.Reset();
            }
            else
            {
                _smoothingFilter.UpdateFilter(graspingController.GetGraspPoint(), true);
            }

            _moveDistance += _smoothingFilter.Delta.magnitude;
        }

        private bool SwitchedGraspingController()
        {
            if (_lastGraspController != _currentGraspController)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Takes the first controller in the list that is grasping and moves the previous current
        /// one into _lastGraspController. This makes SwitchedGraspingController true on the
        /// callback where the grasping controller changed, including the first callback, when the
        /// previous controller is null. If no controller is grasping, the current one is returned
        /// unchanged.
        /// </summary>
        private InteractionController GetGraspingController(List<InteractionController> controllers)
        {
            foreach (var controller in controllers)
            {
                if (controller.isGraspingObject)
                {
                    _lastGraspController = _currentGraspController;
                    _currentGraspController = controller;
                    break;
                }
            }

            return _currentGraspController;
        }
        #endregion

        #region Events (UnityEvents)
        private void OnGraspBegin()
        {
            _lastGrabHandedness = GetHandedness();

            // The filter is reset before the debounce check, so even an ignored regrasp restarts
            // smoothing.
            _smoothingFilter.Reset();
            // Example: a release at t=10.0 and a new grasp at t=10.1 are 0.1 s apart, which is
            // under 0.25, so no new Reached or Grabbed is sent and _moveDistance keeps growing.
            // The pending DelayedGraspEnd then finds the object grasped and sends nothing.
            if (Time.time - _lastReleaseTime < DEBOUNCE_TIME)
                return;

            // Reached has to go out before ResetReach below, because GetReachDistance and
            // GetReachTime read the values that ResetReach clears.
            Reached(_internalHandlingObject, _lastGrabHandedness, GetReachDistance(), GetReachTime());
            Grabbed(_internalHandlingObject, _lastGrabHandedness);
            _lastGrabTime = Time.time;
            _moveDistance = 0.0f;
            ResetReach(_lastGrabHandedness);
        }

        private void OnGraspEnd()
        {
            _lastReleaseTime = Time.time;
            _smoothingFilter.Reset();

            // Only one delayed release runs at a time. An earlier one that is still waiting is
            // stopped and replaced.
            if (_releaseCoroutine != null)
                StopCoroutine(_releaseCoroutine);
            _releaseCoroutine = StartCoroutine(DelayedGraspEnd());
            ResetReach(_lastGrabHandedness);
        }

        private IEnumerator DelayedGraspEnd()
        {
            // After the wait, a grasped object means the hand took hold again, so the release is
            // dropped. Otherwise the reported duration runs from _lastGrabTime and includes the
            // debounce wait.
            yield return new WaitForSeconds(DEBOUNCE_TIME);
            if (_interactionObject.isGrasped)
                yield break;
            var time = Time.time - _lastGrabTime;
            Moved(_internalHandlingObject, _lastGrabHandedness, _moveDistance, time);
            Released(_internalHandlingObject, _lastGrabHandedness, _moveDistance);
            _moveDistance = 0.0f;
        }

        private void OnPositioned()
        {
            if (_releaseCoroutine != null)
                StopCoroutine(_releaseCoroutine);

            var time = Time.time - _lastGrabTime;

            Moved(_internalHandlingObject, _lastGrabHandedness, _moveDistance, time);
            Positioned(_internalHandlingObject, _lastGrabHandedness, _moveDistance, 0);
            _moveDistance = 0.0f;
        }
        #endregion

        #region Hand Management
        /// <summary>
        /// Returns a side only when exactly one hand is grasping, or, failing that, exactly one
        /// controller. With two hands on the object, or none, the result is None, and reach
        /// distance and time then report 0.
        /// </summary>
        private SideType GetHandedness()
        {
            var handedness = SideType.None;
            if (_interactionObject.graspingHands.Count == 1)
            {
                foreach (var hand in _interactionObject.graspingHands)
                {
                    handedness = hand.isRight ? SideType.Right : SideType.Left;
                }
            }
            else if (_interactionObject.graspingControllers.Count == 1)
            {
                foreach (var controller in _interactionObject.graspingControllers)
                {
                    handedness = controller.isRight ? SideType.Right : SideType.Left;
                }
            }
            return handedness;
        }

        private void InitInteractionControllers()
        {
            foreach (var controller in InteractionManager.instance.interactionControllers)
            {
                _interactionControllers.Add(controller);
            }
        }

        #endregion

        #region Reach Properites
        private float GetReachDistance()
        {
            switch (GetHandedness())
            {
                case SideType.Left:
                    return _LeftReachDistance;

                case SideType.Right:
                    return _rightReachDistance;

                case SideType.None:
                default:
                    return 0.0f;
            }
        }

        /// <summary>
        /// Reach time is the span from the hand's reach start to now. If no start has been
        /// recorded, it is 0.
        /// </summary>
        private float GetReachTime()
        {
            switch (GetHandedness())
            {
                case SideType.Left:
                    if (_leftLastReachTime == null) return 0.0f;
                    else return Time.time - (float)_leftLastReachTime;

                case SideType.Right:
                    if (_rightLastReachTime == null) return 0.0f;
                    else return Time.time - (float)_rightLastReachTime;

                case SideType.None:
                default:
                    return 0.0f;
            }
        }
        #endregion
    }
}
