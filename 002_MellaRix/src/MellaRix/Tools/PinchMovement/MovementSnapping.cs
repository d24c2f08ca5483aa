using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    /// <summary>Turns the movement of a frame into a snapped movement.</summary>
    public interface IMovementStateSnapping
    {
        /// <summary>The movement to apply instead of <paramref name="frameTranslation"/> for an object at <paramref name="oldPosition"/>.</summary>
        Vector3 CalculateSnappedMovement(Vector3 oldPosition, Vector3 frameTranslation);

        /// <summary>Takes the bounds of the moved objects at the start of a movement.</summary>
        void UpdateBounds(Bounds bounds);

        /// <summary>Forgets the held back movement and hides any view, as a new movement starts.</summary>
        void ResetView();
    }

    /// <summary>
    /// Translational axis snap: the movement goes along one world axis only, the one along which
    /// the hand moved most over the recent frames, and in whole steps; the part of the movement
    /// that does not fill a step is carried into later frames.
    /// </summary>
    public class MovementSnapping : IMovementStateSnapping
    {
        private readonly Vector3[] _history;
        private readonly float _step;
        private int _next;
        private Vector3 _remainder;

        /// <param name="historyFrames">How many recent frames decide the axis.</param>
        /// <param name="step">Length of one step in world units.</param>
        public MovementSnapping(int historyFrames, float step)
        {
            _history = new Vector3[Mathf.Max(1, historyFrames)];
            _step = step;
        }

        public Vector3 CalculateSnappedMovement(Vector3 oldPosition, Vector3 frameTranslation)
        {
            _history[_next] = frameTranslation;
            _next = (_next + 1) % _history.Length;

            Vector3 recent = Vector3.zero;
            foreach (Vector3 v in _history) recent += v;

            int axis = Mathf.Abs(recent.x) >= Mathf.Abs(recent.y)
                ? (Mathf.Abs(recent.x) >= Mathf.Abs(recent.z) ? 0 : 2)
                : (Mathf.Abs(recent.y) >= Mathf.Abs(recent.z) ? 1 : 2);

            // Only the chosen axis keeps its held back movement.
            float value = _remainder[axis] + frameTranslation[axis];
            float snapped = _step > 0f ? _step * (int)(value / _step) : value;
            _remainder = Vector3.zero;
            _remainder[axis] = value - snapped;

            Vector3 result = Vector3.zero;
            result[axis] = snapped;
            return result;
        }

        public void UpdateBounds(Bounds bounds)
        {
            // The axis snap is independent of the size of the moved objects.
        }

        public void ResetView()
        {
            _remainder = Vector3.zero;
            System.Array.Clear(_history, 0, _history.Length);
            _next = 0;
        }
    }
}
