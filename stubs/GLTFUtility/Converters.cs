// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: conversion from glTF's right-handed
// axes to Unity's left-handed ones (mirror on X): positions/normals (-x, y, z), tangents (-x, y, z, -w),
// rotations (x, -y, -z, w), matrices S·M·S with S = diag(-1, 1, 1, 1), flipped triangle winding and UV v = 1 - v.
using System;
using UnityEngine;

namespace Siccity.GLTFUtility.Converters
{
    /// <summary>glTF to Unity conversions of vectors, rotations, matrices and triangles.</summary>
    public static class GLTFHandedness
    {
        public static Vector3 Position(float x, float y, float z) => new Vector3(-x, y, z);

        public static Quaternion Rotation(float x, float y, float z, float w) => new Quaternion(x, -y, -z, w);

        public static Vector4 Tangent(Vector4 t) => new Vector4(-t.x, t.y, t.z, -t.w);

        public static Vector2 UV(Vector2 uv) => new Vector2(uv.x, 1f - uv.y);

        /// <summary>Reverses the winding of each triangle (a, b, c) to (a, c, b), in place.</summary>
        public static int[] FlipWinding(int[] triangles)
        {
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int b = triangles[i + 1];
                triangles[i + 1] = triangles[i + 2];
                triangles[i + 2] = b;
            }
            return triangles;
        }

        /// <summary>A column-major glTF matrix converted to Unity's axes (still column-major).</summary>
        public static float[] Matrix(float[] m)
        {
            float[] r = (float[])m.Clone();
            for (int col = 0; col < 4; col++)
            {
                for (int row = 0; row < 4; row++)
                {
                    if ((row == 0) != (col == 0)) r[col * 4 + row] = -r[col * 4 + row];
                }
            }
            return r;
        }

        /// <summary>Splits a column-major glTF matrix into translation, rotation and scale, converted
        /// to Unity's axes.</summary>
        public static void DecomposeMatrix(float[] m, out Vector3 translation, out Quaternion rotation, out Vector3 scale)
        {
            double sx = Math.Sqrt(m[0] * m[0] + m[1] * m[1] + m[2] * m[2]);
            double sy = Math.Sqrt(m[4] * m[4] + m[5] * m[5] + m[6] * m[6]);
            double sz = Math.Sqrt(m[8] * m[8] + m[9] * m[9] + m[10] * m[10]);
            double det = m[0] * (m[5] * m[10] - m[9] * m[6]) - m[4] * (m[1] * m[10] - m[9] * m[2]) + m[8] * (m[1] * m[6] - m[5] * m[2]);
            if (det < 0) sx = -sx;
            double[] s = { sx == 0 ? 1 : sx, sy == 0 ? 1 : sy, sz == 0 ? 1 : sz };
            // r(row, col) of the pure rotation.
            Func<int, int, double> r = (row, col) => m[col * 4 + row] / s[col];
            double x, y, z, w;
            double trace = r(0, 0) + r(1, 1) + r(2, 2);
            if (trace > 0)
            {
                double k = Math.Sqrt(trace + 1.0) * 2;
                w = 0.25 * k; x = (r(2, 1) - r(1, 2)) / k; y = (r(0, 2) - r(2, 0)) / k; z = (r(1, 0) - r(0, 1)) / k;
            }
            else if (r(0, 0) > r(1, 1) && r(0, 0) > r(2, 2))
            {
                double k = Math.Sqrt(1.0 + r(0, 0) - r(1, 1) - r(2, 2)) * 2;
                w = (r(2, 1) - r(1, 2)) / k; x = 0.25 * k; y = (r(0, 1) + r(1, 0)) / k; z = (r(0, 2) + r(2, 0)) / k;
            }
            else if (r(1, 1) > r(2, 2))
            {
                double k = Math.Sqrt(1.0 + r(1, 1) - r(0, 0) - r(2, 2)) * 2;
                w = (r(0, 2) - r(2, 0)) / k; x = (r(0, 1) + r(1, 0)) / k; y = 0.25 * k; z = (r(1, 2) + r(2, 1)) / k;
            }
            else
            {
                double k = Math.Sqrt(1.0 + r(2, 2) - r(0, 0) - r(1, 1)) * 2;
                w = (r(1, 0) - r(0, 1)) / k; x = (r(0, 2) + r(2, 0)) / k; y = (r(1, 2) + r(2, 1)) / k; z = 0.25 * k;
            }
            translation = Position(m[12], m[13], m[14]);
            rotation = Rotation((float)x, (float)y, (float)z, (float)w);
            scale = new Vector3((float)sx, (float)sy, (float)sz);
        }
    }
}
