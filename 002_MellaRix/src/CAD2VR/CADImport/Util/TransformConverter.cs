/*
 * Turns a Dtk transformation into arrays for Unity-style placement: a rotation quaternion, an
 * origin translation, a per-axis scale that carries a negative sign for a mirrored axis, and a
 * handedness test. Each property reads the axis vectors from the transformation again, and Scale
 * calls Rotation, so nothing is cached between calls.
 */
using CAD2VR.Utils;
using LorneNex;
using UnityEngine;

namespace CAD2VR.CADImport.Util
{
    public class TransformConverter
    {
        private IDtk_Transfo _transformation;

        public float[] Rotation
        {
            get
            {
                var xAxis = _transformation.GetXdir().GetValues();
                var yAxis = _transformation.GetYdir().GetValues();
                var zAxis = _transformation.GetZdir().GetValues();
                Vector4 x = new Vector4((float)xAxis[0], (float)xAxis[1], (float)xAxis[2]);
                Vector4 y = new Vector4((float)yAxis[0], (float)yAxis[1], (float)yAxis[2]);
                Vector4 z = new Vector4((float)zAxis[0], (float)zAxis[1], (float)zAxis[2]);
                Vector4 w = new Vector4(0f, 0f, 0f, 1f);
                var m = new Matrix4x4();
                // The axis vectors become the matrix columns, so forward below is the z axis and
                // up is the y axis; the x axis takes no part in the rotation.
                m.SetColumn(0, x);
                m.SetColumn(1, y);
                m.SetColumn(2, z);
                m.SetColumn(3, w);
                Vector3 forward = new Vector3(m.m02, m.m12, m.m22);
                Vector3 up = new Vector3(m.m01, m.m11, m.m21);
                // LookRotation normalises forward and makes up orthogonal to it, so axis lengths
                // and skew drop out; identity axes give forward (0,0,1) and up (0,1,0), hence the
                // quaternion (0,0,0,1).
                Quaternion q = Quaternion.LookRotation(forward, up);
                float[] rotation = { q.x, q.y, q.z, q.w };
                return rotation;
            }
        }

        public float[] Translation
        {
            get
            {
                var origin = _transformation.GetOrigin().GetValues();
                // The origin is passed through as it is, with no scale factor applied.
                float[] translation = { (float)origin[0], (float)origin[1], (float)origin[2] };
                return translation;
            }
        }

        public float[] Scale
        {
            get
            {
                double unifiedScale = _transformation.GetScale();
                double[][] scale = { _transformation.GetXdir().GetValues(), _transformation.GetYdir().GetValues(), _transformation.GetZdir().GetValues() };
                // The unsigned scale of each axis is the length of that axis vector, later
                // multiplied by the uniform factor from GetScale.
                double[] currentMeshScale = { VectorUtils.Length(scale[0]), VectorUtils.Length(scale[1]), VectorUtils.Length(scale[2]) };
                float[] rotations = Rotation;
                // Each row of A is one basis axis turned by the quaternion (x, y, z, w) from
                // Rotation.
                double[][] A = { new double[] { 1f - 2 * rotations[1] * rotations[1] - 2 * rotations[2] * rotations[2], 2 * rotations[0] * rotations[1] + 2 * rotations[2] * rotations[3], 2 * rotations[0] * rotations[2] - 2 * rotations[1] * rotations[3] },
                new double[] { 2 * rotations[0] * rotations[1] - 2 * rotations[2] * rotations[3], 1 - 2 * rotations[0] * rotations[0] - 2 * rotations[2] * rotations[2], 2 * rotations[1] * rotations[2] + 2 * rotations[0] * rotations[3] },
                new double[] { 2 * rotations[0] * rotations[2] + 2 * rotations[1] * rotations[3], 2 * rotations[1] * rotations[2] - 2 * rotations[0] * rotations[3], 1 - 2 * rotations[0] * rotations[0] - 2 * rotations[1] * rotations[1] } };
                double det = (A[0][0] * (A[1][1] * A[2][2] - A[2][1] * A[1][2]) -
                 A[0][1] * (A[1][0] * A[2][2] - A[1][2] * A[2][0]) +
                 A[0][2] * (A[1][0] * A[2][1] - A[1][1] * A[2][0]));
                // A zero determinant gives no inverse, so the lengths are returned without signs.
                if (det == 0)
                    return new float[] { (float)(currentMeshScale[0] * unifiedScale), (float)(currentMeshScale[1] * unifiedScale), (float)(currentMeshScale[2] * unifiedScale) };

                double invdet = 1 / det;
                double[][] invA = { new double[3], new double[3], new double[3] };

                // The inverse is built from cofactors divided by the determinant.
                invA[0][0] = (A[1][1] * A[2][2] - A[2][1] * A[1][2]) * invdet;
                invA[0][1] = (A[0][2] * A[2][1] - A[0][1] * A[2][2]) * invdet;
                invA[0][2] = (A[0][1] * A[1][2] - A[0][2] * A[1][1]) * invdet;
                invA[1][0] = (A[1][2] * A[2][0] - A[1][0] * A[2][2]) * invdet;
                invA[1][1] = (A[0][0] * A[2][2] - A[0][2] * A[2][0]) * invdet;
                invA[1][2] = (A[1][0] * A[0][2] - A[0][0] * A[1][2]) * invdet;
                invA[2][0] = (A[1][0] * A[2][1] - A[2][0] * A[1][1]) * invdet;
                invA[2][1] = (A[2][0] * A[0][1] - A[0][0] * A[2][1]) * invdet;
                invA[2][2] = (A[0][0] * A[1][1] - A[1][0] * A[0][1]) * invdet;
                double[][] axisScale = new double[3][];
                // axisScale is scale times invA, which expresses each source axis in the rotated
                // basis; a mirrored axis comes out with negative components.
                for (int row = 0; row < 3; row++)
                {
                    axisScale[row] = new double[3];
                    for (int col = 0; col < 3; col++)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            axisScale[row][col] += scale[row][k] * invA[k][col];
                        }
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    double col_tmp = 0;
                    for (int j = 0; j < 3; j++)
                    {
                        col_tmp += axisScale[i][j];
                    }
                    // A row sum within 0.000001 of zero keeps the positive length. For example,
                    // axes (-2,0,0), (0,1,0) and (0,0,1) give the identity rotation, row 0 sums to
                    // -2, and with a uniform scale of 1 the result is (-2, 1, 1).
                    if (System.Math.Abs(col_tmp) > 0.000001)
                    {
                        currentMeshScale[i] *= System.Math.Sign(col_tmp);
                    }
                }
                return new float[] { (float)(currentMeshScale[0] * unifiedScale), (float)(currentMeshScale[1] * unifiedScale), (float)(currentMeshScale[2] * unifiedScale) };
            }
        }

        public bool IsDeterminantPositive
        {
            get
            {
                var xAxis = _transformation.GetXdir().GetValues();
                var yAxis = _transformation.GetYdir().GetValues();
                var zAxis = _transformation.GetZdir().GetValues();

                var determinant = CalculateDeterminant(xAxis, yAxis, zAxis);

                // A determinant of exactly zero counts as positive; the mirrored example above
                // gives -2 and so returns false.
                return determinant >= 0;
            }
        }

        public TransformConverter(IDtk_Transfo transfo)
        {
            this._transformation = transfo;
        }

        /// <summary>
        /// Applies Sarrus' rule with x, y and z as the rows of the matrix, then narrows the double
        /// result to float.
        /// </summary>
        private static float CalculateDeterminant(double[] x, double[] y, double[] z)
        {
            return (float)(x[0] * y[1] * z[2] +
                x[1] * y[2] * z[0] +
                x[2] * y[0] * z[1] -
                x[0] * y[2] * z[1] -
                x[1] * y[0] * z[2] -
                x[2] * y[1] * z[0]);
        }
    }
}
