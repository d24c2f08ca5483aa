/*
 * Adjusts the vertical part of each frame's move so that an object's bottom sticks to the y = 0
 * plane. The bottom is the given center minus half the height from UpdateBounds. When a move
 * crosses zero or starts on it, the object is held there until the accumulated push reaches
 * SnapStrength. Snapping then pauses for _snapTimeout, and SnapView shows the plane while the
 * object is held.
 */
using UnityEngine;
using TooltipAttribute = UnityEngine.TooltipAttribute;

namespace MellaRix.Tools.PinchMovement
{
    public class MovementStateGroundSnapping : MonoBehaviour, IMovementStateSnapping
    {
        public SnapToGroundView SnapView;
        [SerializeField, Tooltip("Timeout for snapping after object is released from snap.")]
        private float _snapTimeout = 0.2f;
        [SerializeField, Tooltip("The distance that an object has to be virtually moved to be released from the snap")]
        private float _snapStrength = 0.2f;

        private float _additionalYMovement = 0;
        private Bounds _objectBounds;
        private float _releaseTime = 0;

        /// <summary>
        /// Values of zero or below are ignored.
        /// </summary>
        public float SnapStrength
        {
            get => _snapStrength;
            set 
            { 
                if (value > 0)
                {
                    _snapStrength = value;
                }
            }
        }

        /// <summary>
        /// Example with strength 0.2: the bottom is at 0 and each frame pushes -0.05. The object is
        /// held at 0 while the push accumulates to -0.05, -0.1 and -0.15. At -0.2 it releases with
        /// 0 left over, and for the next 0.2 seconds pushes pass through unchanged.
        /// </summary>
        public Vector3 CalculateSnappedMovement(Vector3 oldPosition, Vector3 frameTranslation)
        {
            var yPosition = oldPosition.y - _objectBounds.extents.y;
            var yTransform = frameTranslation.y;
            var newPosition = yPosition + yTransform;

            if (Mathf.Sign(yPosition) != Mathf.Sign(newPosition) || Mathf.Abs(yPosition) < 0.001)
            {
                if (Time.unscaledTime - _releaseTime > _snapTimeout) //after _snapTimeout from last snap
                {
                    newPosition += _additionalYMovement;
                    if (Mathf.Abs(newPosition) < SnapStrength)
                    {
                        _additionalYMovement = newPosition;
                        newPosition = 0;
                        SnapView.SetPosition(oldPosition + frameTranslation);
                        SnapView.Show();
                    }
                    else
                    {
                        newPosition = Mathf.Sign(newPosition) * (Mathf.Abs(newPosition) - SnapStrength);
                        _additionalYMovement = 0;
                        SnapView.Hide();
                        _releaseTime = Time.unscaledTime;
                    }
                }
            }

            return new Vector3(frameTranslation.x, newPosition - yPosition, frameTranslation.z);
        }

        public void UpdateBounds(Bounds bounds)
        {
            _objectBounds = bounds;
            SnapView.SetSize(bounds.size.x, bounds.size.z);
        }

        public void ResetView()
        {
            _additionalYMovement = 0;
            SnapView.Hide();
        }
    }
}
