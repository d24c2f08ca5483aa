/*
 * Makes this object copy the world position, rotation and scale of a target transform, each of
 * which can be switched on or off. Position and rotation carry an offset stored in the target's
 * rotation frame. The update runs automatically in LateUpdate or on a manual UpdateTransform call.
 * A null Target makes an update do nothing.
 */
using System.Linq;
using UnityEngine;

namespace MellaRix.Utilities
{
    public class FollowBehaviour : MonoBehaviour
    {
        [Tooltip("The target transform that should be followed by this object.")]
        public Transform Target = null;

        [Header("Options")]
        [Tooltip("If true, this Transform will be updated automatically in LateUpdate.\nIf false, you have to call UpdateTransform manually.")]
        public bool AutoUpdate = true;
        [Tooltip("If true, this Transform will match the world position of the target.")]
        public bool FollowPosition = true;
        [Tooltip("If true, this Transform will match the world rotation of the target.")]
        public bool FollowRotation = true;
        [Tooltip("If true, this Transform will match the world scale of the target.")]
        public bool MatchScale = true;

        [Header("Offset")]
        [SerializeField]
        [Tooltip("Local translational offset from the followed target.")]
        private Vector3 _translationOffset = Vector3.zero;

        [SerializeField]
        [Tooltip("Local rotational offset from the followed target.")]
        private Quaternion _rotationOffset = Quaternion.identity;

        public Vector3 TranslationOffset { get => _translationOffset; set => _translationOffset = value; }
        public Quaternion RotationOffset { get => _rotationOffset; set => _rotationOffset = value; }

        public void SetTarget(Transform target) => SetTarget(target, false);
        /// <summary>
        /// When worldPositionStays is false, or the target is null, both offsets are reset, so the
        /// next update snaps onto the target.
        /// </summary>
        public void SetTarget(Transform target, bool worldPositionStays)
        {
            Target = target;

            if (worldPositionStays && target != null)
            {
                var invRotation = Quaternion.Inverse(target.rotation);

                // The world-space difference is rotated back by the target's inverse rotation, so
                // MatchPosition's Target.rotation * offset rebuilds the current position exactly.
                // The offset is not divided by the target's scale, so it does not scale with the
                // target.
                _translationOffset = invRotation * (transform.position - target.position);
                _rotationOffset = invRotation * transform.rotation;
            }
            else
            {
                _translationOffset = Vector3.zero;
                _rotationOffset = Quaternion.identity;
            }
        }

        /// <summary>
        /// LateUpdate runs after every Update call in the frame, so a target moved in Update is
        /// followed within the same frame.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (AutoUpdate)
            { UpdateTransform(); }
        }

        public void UpdateTransform()
        {
            if (Target == null) { return; }
            if (FollowPosition) { MatchPosition(); }
            if (FollowRotation) { MatchRotation(); }
            if (MatchScale) { MatchWorldScale(); }
        }

        private void MatchPosition()
        {
            var targetOffset = Target.rotation * _translationOffset;

            transform.position = Target.position + targetOffset;
        }

        private void MatchRotation()
        {
            transform.rotation = Target.rotation * _rotationOffset;
        }

        private void MatchWorldScale()
        {
            Vector3 lScale = Vector3.one;
            if (transform.parent != null) { lScale = transform.parent.lossyScale; }

            Vector3 tScale = Target.lossyScale;

            // Target world scale is divided per axis by the parent's world scale. For example, a
            // target at (2,2,2) under a parent at (4,1,1) gives a local scale of (0.5,2,2). A
            // parent scale component of zero yields infinity or NaN.
            transform.localScale = new Vector3(tScale.x / lScale.x, tScale.y / lScale.y, tScale.z / lScale.z);
        }
    }
}
