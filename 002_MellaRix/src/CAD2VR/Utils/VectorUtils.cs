using System;
using UnityEngine;

namespace CAD2VR.Utils
{
    public static class VectorUtils
    {
        /// <summary>
        /// Computes the length of an vector with the length 3.
        /// </summary>
        /// <param name="vector">The float vector to calculate its length.</param>
        /// <returns>The length of the given vector.</returns>
        public static float Length(this float[] vector)
        {
            // Only three-component vectors are handled; any other length throws instead of
            // returning a partial result.
            if (vector.Length != 3)
            {
                throw new NotImplementedException();
            }

            // Example: {3, 4, 0} gives sqrt(9 + 16 + 0) = 5.
            return (float)Math.Sqrt(vector[0] * vector[0] + vector[1] * vector[1] + vector[2] * vector[2]);
        }

        /// <summary>
        /// Computes the length of an vector with the length 3.
        /// </summary>
        /// <param name="vector">The double vector to calculate its length.</param>
        /// <returns>The length of the given vector.</returns>
        public static double Length(this double[] vector)
        {
            // Same three-component rule as the float overload, so callers get one failure mode for
            // both precisions.
            if (vector.Length != 3)
            {
                throw new NotImplementedException();
            }

            return Math.Sqrt(vector[0] * vector[0] + vector[1] * vector[1] + vector[2] * vector[2]);
        }

        /// <summary>
        /// Normalizes a float vector with the length 3.
        /// </summary>
        /// <param name="vector">The float vector to normalize.</param>
        /// <returns>The normalized float vector.</returns>
        public static float[] Normalize(this float[] vector)
        {
            // The length check comes before Length() so a wrong-sized array throws here rather
            // than from inside that call.
            if (vector.Length != 3)
            {
                throw new NotImplementedException();
            }

            // A zero vector has length 0, so every component becomes NaN; nothing here guards
            // against that.
            float length = vector.Length();

            // Returns a new array and leaves the input unchanged. Example: {3, 4, 0} becomes {0.6,
            // 0.8, 0}.
            return new float[3] { vector[0] / length, vector[1] / length, vector[2] / length };
        }

        /// <summary>
        /// Normalizes a double vector with the length 3.
        /// </summary>
        /// <param name="vector">The double vector to normalize.</param>
        /// <returns>The normalized double vector.</returns>
        public static double[] Normalize(this double[] vector)
        {
            if (vector.Length != 3)
            {
                throw new NotImplementedException();
            }

            double length = vector.Length();

            return new double[3] { vector[0] / length, vector[1] / length, vector[2] / length };
        }
    }
}
