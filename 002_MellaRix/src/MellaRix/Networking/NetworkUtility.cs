/*
 * Provides a per-call easing step that moves a transform toward networked target values, and
 * protobuf-net conversion between objects and byte arrays that logs errors instead of throwing.
 */
using Photon.Pun;
using ProtoBuf;
using Siccity.GLTFUtility;
using System;
using System.IO;
using UnityEngine;

namespace MellaRix.Networking
{
    public static class NetworkUtility
    {
        public static void LerpTransform(Transform transform, Vector3 targetPosition, Quaternion targetRotation, Vector3 targetScale)
        {
            LerpPosition(transform, targetPosition);
            LerpRotation(transform, targetRotation);
            LerpScale(transform, targetScale);
        }

        public static void LerpPosition(Transform transform, Vector3 targetPosition)
        {
            transform.position = LerpVector3(transform.position, targetPosition);
        }

        public static Vector3 LerpVector3(Vector3 from, Vector3 to)
        {
            // Each call covers 1.5/SerializationRate of the remaining gap: at rate 10, a 10-unit
            // gap becomes 8.5. MoveTowards never overshoots, and a rate of 1 or less reaches the
            // target at once.
            return Vector3.MoveTowards(from, to, Vector3.Distance(from, to) * (1.5f / PhotonNetwork.SerializationRate));
        }

        public static void LerpRotation(Transform transform, Quaternion targetRotation)
        {
            transform.rotation = LerpQuaternion(transform.rotation, targetRotation);
        }

        public static Quaternion LerpQuaternion(Quaternion from, Quaternion to)
        {
            // Same rule in degrees for rotations.
            return Quaternion.RotateTowards(from, to, Quaternion.Angle(from, to) * (1.5f / PhotonNetwork.SerializationRate));
        }

        private static void LerpScale(Transform transform, Vector3 targetScale)
        {
            // Scale uses localScale, while position and rotation use world space.
            transform.localScale = LerpVector3(transform.localScale, targetScale);
        }
        
        public static T Deserialize<T>(byte[] bytes)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    return Serializer.Deserialize<T>(memoryStream);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // Any failure, including null input, is logged and yields default(T), which is
                // null for reference types, so callers must check the result.
                return default(T);
            }
        }

        public static byte[] Serialize<T>(T input)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Serializer.Serialize(memoryStream, input);
                    return memoryStream.ToArray();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // Returns null on failure rather than an empty array.
                return null;
            }
        }
    }

}
