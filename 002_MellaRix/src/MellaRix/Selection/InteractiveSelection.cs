/*
 * Turns fingertip contacts with child InteractiveSelectionPoint triggers into component selections
 * in AssemblyTreeDesktop, then raises OnInteractiveSelect. A contact counts only if the hand's
 * extended-finger detector reports a valid pose, the index tip is moving along the finger's
 * direction, no selection happened this frame, and the radius lock does not block it. Repeated
 * taps on the same component within DoubleTapPause climb up its parent hierarchy. Start polls
 * HandStateScript until both hands exist and wires the triggers. FixedUpdate keeps per-hand index
 * tip displacement, which OnTriggerEvent reads through Dot. Suspension requests from the singleton
 * base suppress activation and selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Interaction;
using MellaRix.Rendering;
using MellaRix.Tools.Isolated;
using MellaRix.Tools.Selection;
using MellaRix.UI;
using MellaRix.User;
using Leap.Unity.Interaction;
using Leap.Unity;
using Leap.Unity.Attachments;
using UnityEngine;
using UnityEngine.Events;
using Finger = Leap.Finger;

namespace MellaRix.Selection
{
    public class InteractiveSelection : Singleton<InteractiveSelection>
    {
        #region Public/Protected fields
        public InteractiveSelectionEvent OnInteractiveSelect = new InteractiveSelectionEvent(
            (ComponentScript selectedComponent, ComponentScript baseComponent, 
            InteractiveSelectionPoint selectionPoint, bool isMultiTap) => { });

        /// <summary>
        /// Length in seconds of the multi-tap window opened by each selection.
        /// </summary>
        public float DoubleTapPause = 0.6f;
        /// <summary>
        /// Polling interval in seconds, in real time, used while waiting for both hands to appear.
        /// </summary>
        public float RefreshTime = .5f;

        [SerializeField, Tooltip("Distance in meters in which a second selection cannot happen right after a " +
                                 "selection has been performed.")]
        private float _radiusLock = 0.01f;
        [SerializeField, Tooltip("Duration in seconds after which a second selection is allowed to happen.")]
        private float _radiusLockDuration = 0.2f;

        #endregion Public/Protected fields

        #region Private fields

        private bool _active;
        private float _doubleTapTime;
        private List<Collider> _interactionPointcolliders;
        /// <summary>
        /// Set by each trigger selection and cleared by ReleaseLock after _radiusLockDuration.
        /// </summary>
        public bool _radiusLockActive;
        private Vector3 _lastHitPosition;

        /// <summary>
        /// Minimum dot between finger direction and tip displacement that a trigger needs; Dot
        /// returns -1 when hand data is missing.
        /// </summary>
        [SerializeField]
        private float _fingerMovementThreshold;
        /// <summary>
        /// Indexed by (int)Chirality with two slots; null means there is no previous tracked sample
        /// for that hand.
        /// </summary>
        private Vector3?[] _lastPositions;
        private Vector3[] _fingerTipVelocities;
        private int _lastSelectionFrame = -1;

        private ComponentScript _multiTapBaseComponent;
        private ComponentScript _multiTapParentComponent;
        private InteractiveSelectionPoint _currentSelectionPoint;

        private Coroutine _radiusLockCoroutine;
        #endregion

        #region Hand Pose Detection 
        public bool IsHandDetect;

        private CCExtendedFingerDetector _leftHandDetector = null;
        private CCExtendedFingerDetector _rightHandDetector = null;
        private InteractionHand _leftHand;
        private InteractionHand _rightHand;
        private HandModel[] _handModels;
        private AttachmentHand[] _attachmentHand;
        #endregion Hand Pose Detection

        #region Properties
        /// <summary>
        /// Activation is refused while suspended, and the pending suspension requests are logged.
        /// Deactivation always goes through unless the object is already in the requested state. In
        /// that case nothing changes, not even _active.
        /// </summary>
        public bool SetActive
        {
            set
            {
                if ( IsSuspended & value )
                {
                    foreach ( object require in GetSuspensionRequests )
                    {
                        Debug.Log("IsSuspended  = " + require);
                    }
                    return;
                }

                // Activate/deactivate the collider singular, because deactivating the parent will also deactivate the rendering.
                if ( gameObject.activeSelf == value ) return;
                _interactionPointcolliders?.ForEach(x => x.enabled = value);
                Singleton<InteractiveSelectionLocalEvent>.Instance.OnEnableInteractiveSelection.Invoke(value); 
                gameObject.SetActive(value);
                _active = value;
            }
        }

        /// <summary>
        /// The greater-than-zero check rules out the initial 0, before any tap. Example: a tap at
        /// time 10 sets the deadline to 10.6, so a tap at 10.4 is inside the window.
        /// </summary>
        public bool WithinDoubleTapTime => _doubleTapTime > .0f && Time.time < _doubleTapTime;
        #endregion

        #region Mono Behaviour Methods
        /// <summary>
        /// _interactionPointcolliders is still null here, so only the event and the deactivation
        /// take effect. Start is then deferred until something activates the object.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            SetActive = false;
        }

        private void Start()
        {
            StartCoroutine(DetectAttachment());
            StartInteractive();
        }

        /// <summary>
        /// _active is written back after the setter so it keeps the requested state rather than the
        /// suspended one. That lets a later call with enable true restore the requested activation.
        /// </summary>
        protected override void OnSuspension(bool enable)
        {  
            bool requested = _active;
            SetActive = requested && enable;
            _active = requested;
        }

        #endregion

        #region Initialize Methods
        /// <summary>
        /// Fills _attachmentHand by casting each behaviour's Chirality to an index into a two-slot
        /// array. It then rechecks every RefreshTime seconds of real time until HandStateScript
        /// returns both hands, and ends once IsHandDetect is true.
        /// </summary>
        private IEnumerator DetectAttachment()
        {
            var tipPointBehaviours = GetComponentsInChildren<TipPointBehavior>(true);
            _attachmentHand = new AttachmentHand[2];
            var handStateScript = Singleton<UserManager>.Instance.HandStateScript;

            foreach ( var behaviour in tipPointBehaviours )    // Get two AttachmentHand from two tipPointBehaviours 
            {
                _attachmentHand[(int)behaviour.Chirality] = behaviour.AttachmentHand;
            }

            while ( true )
            {   // if not detected, keep trying until hands are not nulls
                if ( !IsHandDetect )
                {
                    _leftHand = handStateScript.GetHand(Chirality.Left);
                    _rightHand = handStateScript.GetHand(Chirality.Right);
                    IsHandDetect = _leftHand != null && _rightHand != null;
                }
                if ( IsHandDetect ) yield break;
                yield return new WaitForSecondsRealtime(RefreshTime);
            }
        }

        private void StartInteractive()
        {
            // Without includeInactive, only colliders on active objects are collected, whereas the
            // selection points below are gathered including inactive ones.
            _interactionPointcolliders = GetComponentsInChildren<Collider>().ToList();
            _handModels = Singleton<UserManager>.Instance.HandModels;
            _fingerTipVelocities = new Vector3[] { Vector3.zero, Vector3.zero };
            _lastPositions = new Vector3?[2];
            var interactionPoints = GetComponentsInChildren<InteractiveSelectionPoint>(true);
            foreach (var point in interactionPoints)
            {
                point.onTriggerEnter.AddListener(OnTriggerEvent);
            }
            CollectsAllDetectors();
        }

        /// <summary>
        /// Any detector that is not Left is stored as the right one, and with several detectors per
        /// side the last one found wins.
        /// </summary>
        private void CollectsAllDetectors() 
        {
            var modelDetectors = GetComponentsInChildren<CCExtendedFingerDetector>(true);
            foreach (var detector in modelDetectors)
            {
                if ( detector.Chirality == Chirality.Left ) _leftHandDetector = detector;
               else _rightHandDetector = detector;
            }
        }
        #endregion Initialize Methods

        #region Finger velocity Calculate
        /// <summary>
        /// Velocities are updated only when at least one hand's detector object is active in the
        /// hierarchy.
        /// </summary>
        private void FixedUpdate()
        {
            if (IsHandDetect && _leftHandDetector != null && _rightHandDetector != null)
            {
                if (!_leftHandDetector.gameObject.activeInHierarchy && !_rightHandDetector.gameObject.activeInHierarchy) return;
                CalculateFingerTipVelocity();
            }
        }

        private void CalculateFingerTipVelocity()
        {
            if ( _handModels == null ) return;
            for (int i = 0; i < _handModels.Length; i++)
            {
                Chirality chirality = (Chirality)_handModels[i].Handedness;
                if ( Singleton<UserManager>.Instance.GetIndexFinger(chirality) == null ) continue;
                Vector3 indexTipPosition = Singleton<UserManager>.Instance.GetIndexFinger(chirality).TipPosition.ToVector3();
                SetFingerTipVelocities(indexTipPosition, _handModels[i].IsTracked, chirality);
            }
        }

        /// <summary>
        /// The velocity is the tip displacement per physics step, not divided by time. For example,
        /// a tip moving from z 0 to z 0.002 gives (0, 0, 0.002). The first tracked step yields
        /// zero, and losing tracking clears the history so regaining it does not produce a jump.
        /// </summary>
        private void SetFingerTipVelocities(Vector3 indexTipPosition, bool IsTracked, Chirality chirality)
        {
            if (IsTracked)
            {
                if (_lastPositions[(int)chirality] != null)
                {
                    _fingerTipVelocities[(int)chirality] = (indexTipPosition - _lastPositions[(int)chirality].Value);
                }
                else
                {
                    _fingerTipVelocities[(int)chirality] = Vector3.zero;
                }
                _lastPositions[(int)chirality] = indexTipPosition;
            }
            else
            {
                _lastPositions[(int)chirality] = null;
                _fingerTipVelocities[(int)chirality] = Vector3.zero;
            }
        } 
        #endregion Finger velocity Calculate

        #region Interactive Selection Core
        /// <summary>
        /// Outside a valid multi-tap, this component becomes both the base and the current parent.
        /// Inside one, the component is replaced by the next level up. Both paths restart the
        /// window. Example: tapping A at t=1 selects A; tapping A again at t=1.3 selects A's parent
        /// P; tapping A at t=1.5 selects P's parent.
        /// </summary>
        private bool CheckMultiTap(ref ComponentScript component)
        {
            if (!IsValidMultiTap(component))
            {
                _multiTapBaseComponent = component;
                _multiTapParentComponent = component;
                _doubleTapTime = Time.time + DoubleTapPause;
                return false;
            }

            _multiTapParentComponent = ChooseMultiTapParent();
            component = _multiTapParentComponent;
            _doubleTapTime = Time.time + DoubleTapPause;
            return true;
        }

        /// <summary>
        /// The checks run in order. The climb stops below the assembly tree root, jumps to the
        /// parent when that parent is isolated, and stays put when an isolation exists that does
        /// not contain the parent. Otherwise it moves one level up.
        /// </summary>
        private ComponentScript ChooseMultiTapParent()
        {
            if (_multiTapParentComponent.ParentComponent is AssemblyTreeScript) return _multiTapParentComponent;
            if (Singleton<IsolatedManager>.Instance.IsIsolated(_multiTapParentComponent.ParentComponent)) return _multiTapParentComponent.ParentComponent;
            if (Singleton<IsolatedManager>.Instance.IsThereIsolation &&
                !Singleton<IsolatedManager>.Instance.IsIsolatedInHierarchy(_multiTapParentComponent.ParentComponent))
                return _multiTapParentComponent;
            return _multiTapParentComponent.ParentComponent;
        }

        private bool IsValidMultiTap(ComponentScript component)
        {
            if (_multiTapBaseComponent == component && WithinDoubleTapTime) return true;
            return false;
        }

        /// <summary>
        /// Compares squared distances to avoid a square root; the default 0.01 m radius compares
        /// against 0.0001. It reads _currentSelectionPoint, so OnTriggerEvent must set that field
        /// first.
        /// </summary>
        private bool IsSelectionRadiusLocked()
        {
            if ( _radiusLockActive )
            {
                if ((_currentSelectionPoint.transform.position - _lastHitPosition).sqrMagnitude < _radiusLock * _radiusLock)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the cosine between the index finger's direction and its last tip displacement.
        /// Moving along the pointing direction gives close to 1, and pulling back gives a negative
        /// value. A tip at rest has a zero displacement whose normalized form is zero, so the
        /// result is 0. Missing hand data returns -1.
        /// </summary>
        private float Dot(InteractiveSelectionPoint point)
        {
            if ( IsHandDetect)
            {
                if ( _leftHandDetector.gameObject.activeInHierarchy || _rightHandDetector.gameObject.activeInHierarchy )
                {
                    Finger indexFinger = Singleton<UserManager>.Instance.GetIndexFinger(point.Chirality);
                    if (indexFinger == null) return -1f;
                    Vector3 end = _fingerTipVelocities[(int)point.Chirality];
                    return Vector3.Dot(indexFinger.Direction.ToVector3().normalized, end.normalized);
                }
            }
            return -1f;
        }
        #endregion Interactive Selection Core

        #region Method When Interactive Selection triggers
        private void OnTriggerEvent(InteractiveSelectionPoint point, ComponentScript component)
        {
            // Set before the guards because IsSelectionRadiusLocked reads it.
            _currentSelectionPoint = point;

            if (IsSuspended) return;		// Early out if an object is modified right now
            if (_lastSelectionFrame == Time.frameCount) return;		// Breaks the communicative nature of the interactive selection trigger, but avoids weird edge cases.
            if (!IsValidHandPose(point.Chirality)) return;
            if (Dot(point) <= _fingerMovementThreshold) return;

            // A valid multi-tap on the base component bypasses the radius lock, so fast repeat
            // taps at the same spot can still climb the hierarchy.
            if ( IsSelectionRadiusLocked() && !IsValidMultiTap(component) ) return;
            // While a multi-tap window is open, taps on any component other than the base are
            // ignored until it expires.
            if ( WithinDoubleTapTime && component != _multiTapBaseComponent ) return;

            bool isMultiTap = CheckMultiTap(ref component);

            // The rest of the code needs to be executed in all cases!
            _lastSelectionFrame = Time.frameCount;
            _lastHitPosition = point.transform.position;
            _radiusLockActive = true;
            // Restarting the coroutine makes the lock last _radiusLockDuration from the latest
            // selection rather than the first.
            if ( _radiusLockCoroutine != null ) StopCoroutine(_radiusLockCoroutine);
            _radiusLockCoroutine = StartCoroutine(ReleaseLock(component, _radiusLockDuration));
    
            PerformSelect(component);
            // Listeners receive the possibly promoted component together with the originally
            // tapped base component.
            OnInteractiveSelect?.Invoke(component, _multiTapBaseComponent, point, isMultiTap);
        }

        /// <summary>
        /// Programmatic selection: it skips the hand pose, finger direction and radius lock checks,
        /// leaves the lock untouched and does not raise OnInteractiveSelect. It still takes part in
        /// the multi-tap window.
        /// </summary>
        public void TriggerSelection(ComponentScript component)
        {
            if ( component == null ) return;
            if (_lastSelectionFrame == Time.frameCount) return;  // We can never select in the same frame twice.
            if (WithinDoubleTapTime && component != _multiTapBaseComponent) return; // We cannot select something far away from the base.

            CheckMultiTap(ref component); // Can change component by moving it higher in the parent hierarchy.
            _lastSelectionFrame = Time.frameCount;
            
            PerformSelect(component);
        }

        private void PerformSelect(ComponentScript component)
        {
            Singleton<AssemblyTreeDesktop>.Instance.Select(component, false);
        }

        #endregion Method When Interactive Selection triggers

        #region Selection Control Except Triggers
        /// <summary>
        /// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the lock is not released.
        /// </summary>
        private IEnumerator ReleaseLock(ComponentScript component, float delay)
        {           
            yield return new WaitForSeconds(delay);
            _radiusLockActive = false;
        }

        /// <summary>
        /// A hand pose is valid only when the hands are detected and that side's detector object is
        /// active in the hierarchy and reports IsActive.
        /// </summary>
        private bool IsValidHandPose(Chirality chirality)
        {
                switch (chirality)
            {
                case Chirality.Left:
                    return IsHandDetect && _leftHandDetector.gameObject.activeInHierarchy && _leftHandDetector.IsActive;
                case Chirality.Right:
                    return IsHandDetect && _rightHandDetector.gameObject.activeInHierarchy && _rightHandDetector.IsActive;
                default:
                    return false;
            }
        }

        /// <summary>
        /// HandStateScript reads this each frame to fill IsInteractiveSelecting.
        /// </summary>
        public bool IsSelectionAllowed(Chirality chirality)
        {
            return IsValidHandPose(chirality) && !IsSuspended;
        }

        #endregion Selection Control Except Triggers
    }
}
