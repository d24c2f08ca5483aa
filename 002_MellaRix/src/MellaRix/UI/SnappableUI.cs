/*
 * Lets a grasped UI element snap onto nearby surfaces in the chosen layers. A coroutine polls
 * every half second for the closest collider and points the snapping system at that collider's
 * mesh; the snapping system's ResultPoint then serves as the target pose. While the element is
 * grasped, only the child visual eases toward that pose as a preview. On release the element
 * itself moves there, may be reparented, and raises OnSnapped. A new grasp restores the original
 * parent and raises OnUnsnapped.
 */
using MellaRix.Transformations;
using Leap.Unity.Interaction;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.UI
{


    [System.Serializable]
    public class SnapStateChangeEvent : UnityEvent
    { }

    /// <summary>
    /// A grasable UI element that snaps either to grabbed HMD position (UI is cloned first) or another surface
    /// </summary>
    [RequireComponent(typeof(InteractionBehaviour), typeof(SnappingSystem))]
    public class SnappableUI : MonoBehaviour
    {
        [Header("Options")]
        [Range(0.001f, 0.1f)]
        [Tooltip("Range in which a snap can occur.")]
        public float SnapRange = 0.01f;

        [Tooltip("The layers this object should be able to snap to.")]
        public LayerMask SnapLayers;

        [Tooltip("If checked, the position will snap.")]
        public bool SnapToPosition = true;

        [Tooltip("If checked, the orientation will snap to the surface's orientation.")]
        public bool SnapToOrientation = true;

        [Tooltip("If checked, this GameObject gets reparented on a snap. Useful if it should move with parts.")]
        public bool ReparentOnSnap;

        [Tooltip("If checked, the object will snap during grasping, not just after releasing.")]
        public bool ShowSnapPreview = true;

        [SerializeField]
        [Range(0.001f, 50f)]
        [Tooltip("The speed in which the preview moves - reduces jitter.")]
        private float _lerpSpeed = 25f;

        [Header("References")]
        [SerializeField]
        [Tooltip("The graphical representation that is snapped as preview.")]
        private Transform _visualObject;


        private bool _isSnapped;

        public bool IsSnapped
        {
            get
            {
                return _isSnapped;
            }
            set
            {
                // Events fire only on a real change, so an Unsnap on a grasp that was never
                // snapped raises nothing.
                if (value == _isSnapped)
                {
                    return;
                }

                _isSnapped = value;

                if (_isSnapped)
                {
                    OnSnapped.Invoke();
                }
                else
                {
                    OnUnsnapped.Invoke();
                }
            }
        }

        public GameObject SnappedObject { get; protected set; }
        public Vector3 SnappingNormal { get; protected set; }

        [Header("Events")]
        [Tooltip("Invoked when the UI is snapped after releasing it.")]
        public SnapStateChangeEvent OnSnapped;
        [Tooltip("Invoked when a snapped UI is grasped or otherwise unsnapped.")]
        public SnapStateChangeEvent OnUnsnapped;

        private Transform _defaultParentTransform;

        private ClosestColliderProcessor _closestColliderProcessor;

        private Collider _closestCollider;
        private Transform _closestObject;
        /// <summary>
        /// This value is copied from SnapRange at each successful detection, so edits to SnapRange
        /// take effect only at the next poll that finds a collider.
        /// </summary>
        private float _currentSnapRange;
        private InteractionBehaviour _intObj;
        private SnappingSystem _snappingSystem;

        private Quaternion _visualDefaultRotation;
        private Coroutine _proximityRoutine;

        private void Awake()
        {
            _visualDefaultRotation = _visualObject.transform.localRotation;
            // The parent is captured once, and Unsnap always returns to it.
            _defaultParentTransform = this.transform.parent;
            _intObj = GetComponent<InteractionBehaviour>();
            _snappingSystem = GetComponent<SnappingSystem>();
            _snappingSystem.Point = this.transform;
            // The layer mask is a struct passed here once, so changing SnapLayers after Awake does
            // not affect detection.
            _closestColliderProcessor = new ClosestColliderProcessor(_intObj, SnapLayers);
        }

        private void OnEnable()
        {
            // Handlers are added on enable and removed on disable in pairs, so re-enabling does
            // not stack them.
            _proximityRoutine = StartCoroutine(CheckProximity());
            _intObj.OnGraspBegin += Unsnap;
            _intObj.OnGraspStay += SnapPreview;
            _intObj.OnGraspEnd += TrySnap;
        }

        private void OnDisable()
        {
            if (_proximityRoutine != null)
            {
                StopCoroutine(_proximityRoutine);
            }

            _intObj.OnGraspBegin -= Unsnap;
            _intObj.OnGraspStay -= SnapPreview;
            _intObj.OnGraspEnd -= TrySnap;
        }

        private IEnumerator CheckProximity()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                DetectCloseColliders();
            }
        }

        private void DetectCloseColliders()
        {
            // _closestCollider is overwritten on every poll, so a poll that finds nothing ends
            // snap detection until a collider appears again.
            _closestObject = null;
            _closestCollider = _closestColliderProcessor.FindClosestCollider(SnapRange);
            if (_closestCollider != null)
            {
                // The mesh is looked up on the collider or its parents, and its transform becomes
                // the target for reparenting and for SnappedObject.
                MeshFilter closestMesh = _closestCollider.GetComponentInParent<MeshFilter>();
                _snappingSystem.Initialize(closestMesh);
                _closestObject = closestMesh.transform;
                _currentSnapRange = SnapRange;
            }


            // The preview is also refreshed here, so the visual moves toward a new target even
            // between grasp callbacks.
            SnapPreview();
        }



        private void SnapPreview()
        {
            if (!ShowSnapPreview)
            {
                return;
            }

            if (IsSnapDetected())
            {
                if (SnapToPosition)
                {
                    // For example, with a fixed step of 0.02 s and the default speed of 25, t is
                    // 0.5, so each call closes half the remaining gap. Lerp clamps any t above 1.
                    _visualObject.position = Vector3.Lerp(_visualObject.position, _snappingSystem.ResultPoint.position, Time.fixedDeltaTime * _lerpSpeed);
                }
                if (SnapToOrientation)
                {
                    _visualObject.rotation = Quaternion.Lerp(_visualObject.rotation, _snappingSystem.ResultPoint.rotation, Time.fixedDeltaTime * _lerpSpeed);
                }
            }
            else
            {
                // Outside the snap range the visual jumps back to its local origin; its rotation
                // is left as it was.
                _visualObject.localPosition = Vector3.zero;
            }
        }

        private void TrySnap()
        {
            // This runs on grasp end. Releasing out of range leaves the element where it was
            // dropped, with IsSnapped still false.
            if (IsSnapDetected())
            {
                Snap();
            }
        }

        private void Snap()
        {

            if (SnapToPosition)
            {
                // The visual is re-centred before the root moves, so the preview offset does not
                // add to the new position.
                _visualObject.localPosition = Vector3.zero;
                this.transform.position = _snappingSystem.ResultPoint.position;
                SnappingNormal = _snappingSystem.ResultPoint.forward;
            }
            if (SnapToOrientation)
            {
                _visualObject.rotation = _snappingSystem.ResultPoint.rotation;
            }
            if (ReparentOnSnap)
            {
                // Passing true keeps the world pose while the parent changes.
                this.transform.SetParent(_closestObject, true);
            }
            SnappedObject = _closestObject.gameObject;
            IsSnapped = true;
        }



        private void Unsnap()
        {
            this.transform.SetParent(_defaultParentTransform, true);
            IsSnapped = false;
        }

        private bool IsSnapDetected()
        {
            return _closestCollider != null && IsInSnapRange();
        }

        private bool IsInSnapRange()
        {
            // Comparing squared values avoids a square root. With a range of 0.01 the limit is
            // 0.0001, so a point 0.008 away (0.000064) counts as in range and one 0.011 away
            // (0.000121) does not.
            return Vector3.SqrMagnitude(_snappingSystem.ResultPoint.position - this.transform.position) < (_currentSnapRange * _currentSnapRange);
        }
    }
}
