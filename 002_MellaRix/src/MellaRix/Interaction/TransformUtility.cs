/*
 * Static helpers that snap a rotation to a grid of Euler angles and reduce a vector to its
 * dominant axis.
 */
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.Interaction
{
    public static class TransformUtility
    {
        public static Quaternion SnapRotation(this Quaternion quaternion, float snapAngle = 90.0f)
        {
            return GetSnapRotation(quaternion, snapAngle);
        }

        /// <summary>
        /// Rounds each Euler component to the nearest multiple of snapAngle; with 90, Euler (44,
        /// 46, 181) becomes (0, 90, 180). Mathf.Round sends halfway values to the even multiple, so
        /// 135 becomes 180 and 45 becomes 0.
        /// </summary>
        public static Quaternion GetSnapRotation(Quaternion rotation, float snapAngle = 90.0f)
        {
            Vector3 rottarget = rotation.eulerAngles;
            return Quaternion.Euler(new Vector3(Mathf.Round(rottarget.x / snapAngle) * snapAngle, Mathf.Round(rottarget.y / snapAngle) * snapAngle, Mathf.Round(rottarget.z / snapAngle) * snapAngle));
        }

        /// <summary>
        /// Ties keep the earlier axis in x, y, z order, and the sign is kept; (0.2, -0.9, 0.5)
        /// gives (0, -0.9, 0).
        /// </summary>
        public static Vector3 NearestAxis(Vector3 v)
        {
            // Only keep the dimension which has the largest magnitude.
            if (Mathf.Abs(v.x) < Mathf.Abs(v.y))
            {
                v.x = 0.0f;
                if (Mathf.Abs(v.y) < Mathf.Abs(v.z))
                    v.y = 0.0f;
                else
                    v.z = 0.0f;
            }
            else
            {
                v.y = 0.0f;
                if (Mathf.Abs(v.x) < Mathf.Abs(v.z))
                    v.x = 0.0f;
                else
                    v.z = 0.0f;
            }
            return v;
        }
    }
}
