/*
 * A protobuf-serializable value type holding a position, a rotation and a scale. Extension methods
 * capture it from a Transform and apply it back, in local or world space. Other extensions turn
 * single containers and arrays into bytes and back. Serialization failures are logged and answered
 * with null, a default container or an empty array instead of an exception.
 */
using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

namespace MellaRix.Transformations
{
    /// <summary>
    /// This container is combining transform with Unity's serialisation.
    /// With the position, rotation and scale supported pretty much anything can be implemented.
    /// </summary>
    [ProtoContract]
    public struct TransformContainer
    {
        /// <summary>
        /// The ProtoMember numbers 1 to 3 fix the protobuf field tags. Changing them makes
        /// previously serialized bytes decode into the wrong fields.
        /// </summary>
        [ProtoMember(1)] public Vector3 position { get; set; }
        [ProtoMember(2)] public Quaternion rotation { get; set; }
        [ProtoMember(3)] public Vector3 scale { get; set; }

        public TransformContainer(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            this.position = position;
            this.rotation = rotation;
            this.scale = scale;
        }

        /// <summary>
        /// The implicit conversion captures world space, unlike ToTransformContainer, whose default
        /// is local space. The scale is still the local scale.
        /// </summary>
        public static implicit operator TransformContainer(Transform transform)
        {
            return transform.ToTransformContainer(Space.World);
        }

        public override string ToString()
        {
            string pos = "";
            string rot = "";
            string sca = "";

            if (position != null)
            {
                // As an example, position (1,2,3) becomes "p-(1,2,3);". The rotation is written in
                // x, y, z, w order.
                pos = "p-(" + position[0].ToString() + "," + position[1].ToString() + "," + position[2].ToString() + ");";
            }

            if (rotation != null)
            {
                rot = "r-(" + rotation[0].ToString() + "," + rotation[1].ToString() + "," + rotation[2].ToString() + "," + rotation[3].ToString() + ");";
            }
            
            if (scale != null)
            {
                sca = "s-(" + scale[0].ToString() + "," + scale[1].ToString() + "," + scale[2].ToString() + ");";
            }

            return pos + rot + sca;
        }
    }

    public static class TransformContainerExtensions
    {
        /// <summary>
        /// Creates a Transform Container at the given space, default is local.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="space"></param>
        /// <returns></returns>
        public static TransformContainer ToTransformContainer(this Transform transform, Space space = Space.Self)
        {
            // A null transform yields a default container: zero vectors and an all-zero
            // quaternion, which is not the identity rotation.
            if (transform == null) return new TransformContainer();
            
            switch (space)
            {
                case Space.World:
                    // World capture uses the world position and rotation but keeps localScale, not
                    // lossyScale.
                    return new TransformContainer(transform.position, transform.rotation, transform.localScale);
                case Space.Self:
                default:
                    return new TransformContainer(transform.localPosition, transform.localRotation, transform.localScale);
            }
        }

        /// <summary>
        /// Applies the Transform Container to the transform in the given space, default is local.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="container"></param>
        /// <param name="space"></param>
        public static void ApplyTransformContainer(this Transform transform, TransformContainer container, Space space = Space.Self)
        {
            // A null transform is ignored and nothing is applied.
            if (transform == null) return;

            switch (space)
            {
                case Space.World:
                    transform.position = container.position;
                    transform.rotation = container.rotation;
                    // Even in world space the scale is written as local scale, mirroring how
                    // ToTransformContainer captures it.
                    transform.localScale = container.scale;
                    break;
                case Space.Self:
                default:
                    transform.localPosition = container.position;
                    transform.localRotation = container.rotation;
                    transform.localScale = container.scale;
                    break;
            }
        }

        public static byte[] Serialize(this TransformContainer transform)
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    // protobuf-net writes the ProtoMember-tagged properties into the stream.
                    Serializer.Serialize(stream, transform);
                    return stream.ToArray();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // On failure the exception is logged and null is returned, so callers must check
                // the result before using the bytes.
                return null;
            }
        }
        
        public static byte[] Serialize(this TransformContainer[] transforms)
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    Serializer.Serialize(stream, transforms);
                    return stream.ToArray();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        public static TransformContainer DeserializeTransformContainer(this byte[] data)
        {
            try
            {
                // A null data array makes the MemoryStream constructor throw, and the catch turns
                // that into a default container.
                using (var stream = new MemoryStream(data))
                {
                    return Serializer.Deserialize<TransformContainer>(stream);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return new TransformContainer();
            }
        }
        
        public static TransformContainer[] DeserializeTransformContainers(this byte[] data)
        {
            try
            {
                using (var stream = new MemoryStream(data))
                {
                    return Serializer.Deserialize<TransformContainer[]>(stream);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // On failure the result is an empty array, never null.
                return new TransformContainer[0];
            }
        }
    }
}
