/*
 * Decides whether a pose, or a hand's palm pose, points toward a transform. It compares the
 * normalized direction to the transform with the pose's local down vector.
 */
using Leap;
using Leap.Unity;
using UnityEngine;

namespace MellaRix.Utilities
{
    static class LeapUtilities
    {
        internal static bool IsFacing(this Pose a, Transform b, float minAllowedDotProduct = 0.8f)
        {
            // The default threshold of 0.8 accepts angles below about 37°. If the two positions
            // coincide, the direction is zero, the dot product is 0, and the result is false.
            return Vector3.Dot((b.position - a.position).normalized, a.rotation * Vector3.down) > minAllowedDotProduct;
        }

        internal static bool IsFacing(this Hand hand, Transform b, float minAllowedDotProduct = 0.8f)
        {
            return Hands.GetPalmPose(hand).IsFacing(b, minAllowedDotProduct);
        }
    }
}
