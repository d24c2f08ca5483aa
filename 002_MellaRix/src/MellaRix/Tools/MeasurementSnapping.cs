/*
 * Snaps a grasped measure point onto the nearest mesh, or failing that onto a floor collider, and
 * previews the snap with a hemisphere while the point is held. A coroutine polls every half second
 * for the closest collider, initializes the SnappingSystem with its mesh and records which range
 * found it. Grasp events read that cached result: while held, the hemisphere eases toward the
 * snapping system's result point. On release, the point jumps there, stores the snap axis and
 * follows the hit object, or is marked unsnapped.
 */
using CAD2VR.UnityExport.ObjectScripts;
using Leap.Unity.Interaction;
using MellaRix.Transformations;
using System.Collections;
using UnityEngine;

namespace MellaRix.Tools
{
    [RequireComponent(typeof(SnappingSystem), typeof(InteractionBehaviour), typeof(MeasurePoint))]
    public class MeasurementSnapping : MonoBehaviour
    {
        public ComponentScript SnappedComponent { get; private set; }

        /// <summary>
        /// Serves twice: as the search radius for component colliders and as the distance limit for
        /// accepting that snap.
        /// </summary>
        [Range(0.001f, 0.1f)] public float SnapRange = 0.01f;
        [Range(0.001f, 0.5f)] public float FloorSnapRange = 0.1f;
        public bool ShowSnapPreview = true;
        [SerializeField] private Transform _hemisphere;
        [SerializeField, Range(0.001f, 50)] private float _lerpSpeed = 25f;

        private Transform _defaultParentTransform;

        private MeasurePoint _measurePoint;
        private SnappingSystem _snappingSystem;

        private InteractionBehaviour _interactionBehaviour;
        private ClosestColliderProcessor _closestColliderProcessor;
        private ClosestColliderProcessor _floorColliderProcessor;

        private Collider _closestCollider;
        private Transform _closestObject;

        /// <summary>
        /// Holds the range of whichever search found the current collider, so the distance check
        /// matches the search that produced it.
        /// </summary>
        private float _currentSnapRange;
        private Coroutine _proximityRoutine;

        private void Start()
        {
            _measurePoint = GetComponent<MeasurePoint>();
            _defaultParentTransform = transform.parent;

            _snappingSystem = GetComponent<SnappingSystem>();
            _snappingSystem.Point = transform;

            _interactionBehaviour = GetComponent<InteractionBehaviour>();

            _closestColliderProcessor = new ClosestColliderProcessor(_interactionBehaviour);
            _floorColliderProcessor = new ClosestColliderProcessor(_interactionBehaviour, LayerMask.GetMask("Teleportable"));

            // Clearing the follow target at grasp start detaches a previously snapped point so the
            // hand can move it freely.
            _interactionBehaviour.OnGraspBegin += () => _measurePoint.FollowBehaviour.SetTarget(null);
            _interactionBehaviour.OnGraspStay += SnapPreview;
            _interactionBehaviour.OnGraspEnd += TrySnap;
        }

        private void OnEnable()
        {
            // OnEnable runs before Start, but the loop waits before its first check, so the
            // processors created in Start exist by then.
            _proximityRoutine = StartCoroutine(CheckProximity());
        }

        private void OnDisable()
        {
            if (_proximityRoutine != null)
            {
                StopCoroutine(_proximityRoutine);
            }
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
            // Cleared on every check so a failed search leaves no stale target; _closestCollider
            // is overwritten by the searches below.
            _closestObject = null;

            _closestCollider = _closestColliderProcessor.FindClosestCollider(SnapRange);

            if (_closestCollider != null)
            {
                // Component hits look for the mesh in parents and follow that mesh's transform,
                // while floor hits look in children and follow the collider's own transform.
                var meshFilter = _closestCollider.GetComponentInParent<MeshFilter>();
                _snappingSystem.Initialize(meshFilter);
                _closestObject = meshFilter.transform;
                _currentSnapRange = SnapRange;
            }
            else
            {
                _closestCollider = _floorColliderProcessor.FindClosestCollider(FloorSnapRange);
                if (_closestCollider != null)
                {
                    var meshFilter = _closestCollider.GetComponentInChildren<MeshFilter>();
                    _snappingSystem.Initialize(meshFilter);
                    _closestObject = _closestCollider.transform;
                    _currentSnapRange = FloorSnapRange;
                }
            }
        }

        private void SnapPreview()
        {
            if (!ShowSnapPreview) return;
            if (IsSnapDetected())
            {
                // With the default speed of 25 and a 0.02 s fixed step, the factor is 0.5, so each
                // call halves the gap to the result point.
                _hemisphere.position = Vector3.Lerp(_hemisphere.position, _snappingSystem.ResultPoint.position, Time.fixedDeltaTime * _lerpSpeed);
            }
            else
            {
                _hemisphere.localPosition = Vector3.zero;
            }
        }

        private void TrySnap()
        {
            if (IsSnapDetected())
            {
                _hemisphere.localPosition = Vector3.zero;
                // Placement uses the result point cached by the last proximity check, which may be
                // up to half a second old.
                transform.position = _snappingSystem.ResultPoint.position;
                _measurePoint.IsSnapped = true;

                _measurePoint.SnapAxis = _snappingSystem.ResultPoint.forward;
                _measurePoint.FollowBehaviour.SetTarget(_closestObject, worldPositionStays: true);
                // Floor objects without a ComponentScript parent leave this null.
                SnappedComponent = _closestObject.GetComponentInParent<ComponentScript>();
            }
            else
            {
                _measurePoint.IsSnapped = false;
            }
        }

        private bool IsSnapDetected()
        {
            return _closestCollider != null && IsInSnapRange();
        }

        private bool IsInSnapRange()
        {
            // Comparing squared distances avoids a square root: a 0.01 range becomes a limit of
            // 0.0001.
            return Vector3.SqrMagnitude(_snappingSystem.ResultPoint.position - transform.position)
                < _currentSnapRange * _currentSnapRange;
        }
    }
}
