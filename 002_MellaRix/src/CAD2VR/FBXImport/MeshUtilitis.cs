using System.Collections.Generic;
using MellaRix.Configuration;
using UnityEngine;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Transform helpers of the mesh importers: Euler rotations in a given order, the world
    /// transform of a <see cref="NodeBasic"/> hierarchy, and vertices and normals brought into
    /// world space (optionally mirrored).
    /// </summary>
    public static class MeshUtilitis
    {
        /// <summary>An axis to mirror the coordinates on (None keeps them).</summary>
        public enum MirrorAxisType
        {
            None,
            X,
            Y,
            Z
        }

        /// <summary>
        /// Rotation of Euler angles (degrees) applied in the given order, e.g. XYZ turns about X
        /// first, then Y, then Z (as FBX defines its rotation orders).
        /// </summary>
        public static Quaternion GetRotationOrder(float x, float y, float z, FormatConfig.RotationOrder order)
        {
            Quaternion qx = Quaternion.AngleAxis(x, Vector3.right), qy = Quaternion.AngleAxis(y, Vector3.up), qz = Quaternion.AngleAxis(z, Vector3.forward);
            switch (order)
            {
                case FormatConfig.RotationOrder.XZY: return qy * qz * qx;
                case FormatConfig.RotationOrder.YXZ: return qz * qx * qy;
                case FormatConfig.RotationOrder.YZX: return qx * qz * qy;
                case FormatConfig.RotationOrder.ZXY: return qy * qx * qz;
                case FormatConfig.RotationOrder.ZYX: return qx * qy * qz;
                default: return qz * qy * qx;
            }
        }

        /// <summary>
        /// Combines a local transform with a geometric transform applied below it (the geometric
        /// one moves only the mesh, inside the local space).
        /// </summary>
        public static void Transformation(Vector3 geomTranslation, Quaternion geomRotation, Vector3 geomScale,
            Vector3 translation, Quaternion rotation, Vector3 scale,
            out Vector3 resultTranslation, out Quaternion resultRotation, out Vector3 resultScale)
        {
            resultTranslation = translation + rotation * Vector3.Scale(scale, geomTranslation);
            resultRotation = rotation * geomRotation;
            resultScale = Vector3.Scale(scale, geomScale);
        }

        /// <summary>
        /// Sets the node's global transform from its parent's global transform (already set) and
        /// its local one; a node without parent keeps its local transform as global.
        /// </summary>
        public static void Transformation(NodeBasic node)
        {
            var parent = node.Parent;
            if (parent == null)
            {
                node.GlobalPosition = node.LocalPosition;
                node.GlobalRotation = node.LocalRotation;
                node.GlobalScale = node.LocalScale;
                return;
            }
            node.GlobalPosition = parent.GlobalPosition + parent.GlobalRotation * Vector3.Scale(parent.GlobalScale, node.LocalPosition);
            node.GlobalRotation = parent.GlobalRotation * node.LocalRotation;
            node.GlobalScale = Vector3.Scale(parent.GlobalScale, node.LocalScale);
        }

        /// <summary>Flat x, y, z coordinates brought into world space and scaled; one array per vertex.</summary>
        public static List<float[]> GlobalVertexTransform(NodeBasic node, List<double> vertices, float scale, MirrorAxisType mirror)
        {
            var result = new List<float[]>(vertices == null ? 0 : vertices.Count / 3);
            if (vertices == null)
                return result;
            for (var i = 0; i + 2 < vertices.Count; i += 3)
            {
                var v = new Vector3((float)vertices[i], (float)vertices[i + 1], (float)vertices[i + 2]);
                v = (node.GlobalPosition + node.GlobalRotation * Vector3.Scale(node.GlobalScale, v)) * scale;
                result.Add(Mirror(v, mirror));
            }
            return result;
        }

        /// <summary>Normals turned into world space (inverse scale, normalised); one array per normal.</summary>
        public static List<float[]> GlobalNormalTrabsform(NodeBasic node, List<float[]> normals, float scale, MirrorAxisType mirror)
        {
            var result = new List<float[]>(normals == null ? 0 : normals.Count);
            if (normals == null)
                return result;
            var s = node.GlobalScale;
            var inverse = new Vector3(s.x != 0 ? 1 / s.x : 0, s.y != 0 ? 1 / s.y : 0, s.z != 0 ? 1 / s.z : 0);
            foreach (var n in normals)
            {
                var v = node.GlobalRotation * Vector3.Scale(inverse, new Vector3(n[0], n[1], n[2]));
                result.Add(Mirror(v.normalized, mirror));
            }
            return result;
        }

        private static float[] Mirror(Vector3 v, MirrorAxisType mirror)
        {
            switch (mirror)
            {
                case MirrorAxisType.X: return new[] { -v.x, v.y, v.z };
                case MirrorAxisType.Y: return new[] { v.x, -v.y, v.z };
                case MirrorAxisType.Z: return new[] { v.x, v.y, -v.z };
                default: return new[] { v.x, v.y, v.z };
            }
        }
    }
}
