/*
 * Snaps each frame's movement so the resulting position lands on a grid with a cell size of
 * GridSize on every axis. The part cut off by snapping is carried into the next frame, so slow
 * motion still adds up to a full step; ResetView drops that carried remainder.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

namespace MellaRix.Tools.PinchMovement
{
    public class MovementStageGridSnapping : MonoBehaviour, IMovementStateSnapping
    {
        [SerializeField, Range(0.001f, 1)] private float _gridSize = 0.05f;

        public float GridSize
        {
            get { return _gridSize; }
            set
            {
                if (_gridSize <= 0)
                    throw new Exception("GridSize must be greater than zero");
                _gridSize = value;
            }
        }

        private Vector3 _additionalMovement = Vector3.zero;

        public Vector3 CalculateSnappedMovement(Vector3 oldPosition, Vector3 frameTranslation)
        {
            return SnapAnchorToGrid(oldPosition, frameTranslation);
        }

        public void ResetView()
        {
            _additionalMovement = Vector3.zero;
        }

        private Vector3 SnapAnchorToGrid(Vector3 oldPosition, Vector3 frameTranslation)
        {
            // With GridSize 0.05, x at 0.10 and a translation of 0.02, the target 0.12 snaps to
            // 0.10, so 0 is returned and 0.02 carried; a next translation of 0.04 makes 0.06, the
            // target 0.16 snaps to 0.15, and 0.05 is returned with 0.01 carried.
            var movement = frameTranslation + _additionalMovement;
            var potentialNewPosition = oldPosition + movement;
            var newPosition = CalculateGridPosition(potentialNewPosition);
            var newMovement = newPosition - oldPosition;

            _additionalMovement = movement - newMovement;
            return newMovement;
        }

        private Vector3 CalculateGridPosition(Vector3 newPosition)
        {
            return new Vector3(
                CalculateGridValue(newPosition.x),
                CalculateGridValue(newPosition.y),
                CalculateGridValue(newPosition.z));
        }

        private float CalculateGridValue(float val)
        {
            // Floor rounds toward negative infinity, so with a 0.05 grid -0.01 becomes -0.05, not
            // 0.
            return GridSize * Mathf.Floor(val / GridSize);
        }

        public void UpdateBounds(Bounds bounds)
        {
        }
    }
}
