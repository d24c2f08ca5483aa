/*
 * Draws a curved teleport arc from the right hand's pinch ray each frame and places the teleport
 * marker where the arc lands on a near-level surface hit on the Teleportable layer mask.
 * GenerateCurve steps a short segment forward, bends it downward and raycasts until it finds such
 * a surface or gives up. CalculateCurve instead moves the existing curve along with the hand.
 * UpdateApperance copies the points into the LineRenderer, shows or hides the marker and recolours
 * the shared material.
 */
using UnityEngine;
using System.Collections.Generic;
using MellaRix.VRInput;

namespace MellaRix.Tools.Teleport
{
    public class TeleportRay : MonoBehaviour
    {
        private LineRenderer _lineRenderer;

        [Header("Colors")]
        //Color
        [SerializeField] private Color _validColor = Color.green;
        [SerializeField] private Color _invalidColor = Color.red;

        [Header("Ray Parameters")]
        //Ray
        [Range(0, 45)]
        [SerializeField] private float _angleDeviation = 5f;
        [Range(0, 10)]
        [SerializeField] private float _highDeviation = 0.1f;
        [Range(2, 20)]
        [SerializeField] private float _maxRange = 5f;
        /// <summary>
        /// Length of the first step along the pinch direction; later steps grow as the downward
        /// bend is added.
        /// </summary>
        private float _segmentLength = 0.1f;

        /// <summary>
        /// When false, the arc keeps its last shape and validity and only follows the hand.
        /// </summary>
        public bool UpdateTeleportPosition { get; set; } = true;
        /// <summary>
        /// Last state applied to the marker colour, so the material is only recoloured when
        /// validity changes.
        /// </summary>
        private bool _validState = false;
        private List<Vector3> _curvePositions = new List<Vector3>();

        private void Awake()
        {
            // Requires a LineRenderer on the same GameObject.
            _lineRenderer = gameObject.GetComponent<LineRenderer>();
            // The material is shared through the manager, so the colour changes below affect
            // everything else that uses it.
            _lineRenderer.material = Singleton<TeleportToolManager>.Instance.TeleportMaterial;
            _lineRenderer.enabled = true;
        }

        public void Update()
        {
            bool currentState = _validState;

            if (UpdateTeleportPosition)
            {
                currentState = GenerateCurve();
            }
            else
            {
                CalculateCurve();
            }

            UpdateApperance(currentState);
        }

        bool GenerateCurve()
        {
            _curvePositions.Clear();

            Ray hand = Singleton<AnchorManager>.Instance.GetHand(Chirality.Right).GetPinchRay();

            Vector3 origin = hand.origin;
            Vector3 direction = hand.direction * _segmentLength;

            _curvePositions.Add(origin);

            int endLoop = 0;

            while (true)
            {

                // Each cast reaches only as far as the current segment, so the arc is tested piece
                // by piece.
                if (Physics.Raycast(origin, direction, out RaycastHit hit, direction.magnitude, LayerMaskUtility.Join(0, LayerMask.NameToLayer("Teleportable"))))
                {
                    origin = hit.point;
                    _curvePositions.Add(origin);

                    float angle = Vector3.Angle(Vector3.up, hit.normal);

                    // Accepts the hit only when its normal is within _angleDeviation of straight
                    // up, 5 degrees by default; a steeper hit lets the arc continue past the hit
                    // point.
                    if (angle <= _angleDeviation)
                    {
                        Singleton<TeleportToolManager>.Instance.TeleportPoint.transform.position = origin;
                        return true;
                    }
                }

                origin += direction;
                // The pull simplifies to 0.09 / (7 * _maxRange) per step, so for _maxRange 5 the
                // direction drops by about 0.0026 each step, and a larger range gives a flatter,
                // longer arc.
                direction -= Vector3.up * (_maxRange / 7) * (0.09f / Mathf.Pow(_maxRange, 2));

                _curvePositions.Add(origin);

                // Caps the search at roughly 500 steps so an arc that never lands stops and is
                // reported invalid.
                if (endLoop > 500)
                {
                    return false;
                }

                endLoop++;
            }
        }

        void CalculateCurve()
        {
            // Expects GenerateCurve to have filled the list at least once; an empty list would
            // make these indexes invalid.
            int last = _curvePositions.Count - 1;
            Vector3 originPosition = Singleton<AnchorManager>.Instance.GetHand(Chirality.Right).GetPinchRay().origin;

            Vector3 firstPointReference = _curvePositions[0];
            Vector3 lastPointReference = _curvePositions[last];

            Vector3 deltaPosition = originPosition - firstPointReference;

            // The loop stops before the last index, so the start of the arc follows the hand while
            // its end stays on the landing spot.
            for (int i = 0; i < _curvePositions.Count-1; i++)
            {
                _curvePositions[i] += deltaPosition;
            }

            _curvePositions[last] = lastPointReference;
        }

        void UpdateApperance(bool state)
        {
            // The marker is only toggled when its visibility differs from the new state.
            if (Singleton<TeleportToolManager>.Instance.TeleportPoint.activeSelf != state)
            {
                Singleton<TeleportToolManager>.Instance.TeleportPoint.SetActive(state);
            }

            _lineRenderer.positionCount = _curvePositions.Count;
            _lineRenderer.SetPositions(_curvePositions.ToArray());

            if (_validState != state)
            {
                _validState = state;
                Singleton<TeleportToolManager>.Instance.TeleportMaterial.color = state ? _validColor : _invalidColor;
            }
        }
    }
}
