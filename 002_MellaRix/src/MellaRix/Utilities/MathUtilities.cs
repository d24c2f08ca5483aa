/*
 * Rounding helpers for floats: to a number of decimals, to the nearest multiple of a step, or to a
 * step multiple away from zero.
 */
using UnityEngine;

namespace MellaRix.Utilities
{
    public static class MathUtilities
    {
        public static float Round(float value, int nbDecimal)
        {
            // For example, 3.14159 with 2 decimals scales to 314.159, rounds to 314, and gives
            // back 3.14.
            float multiplier = Mathf.Pow(10, nbDecimal);
            return Mathf.Round(value * multiplier) / multiplier;
        }

        public static float RoundToStep(float value, float step)
        {
            // For example, 7 with step 5 gives 1.4, which rounds to 1 and returns 5.
            return Mathf.Round(value / step) * step;
        }

        public static float RoundToStep2(float value, float step)
        {
            // Not working in case an approximation without precision
            if (value > 0)
            {
                // This rounds away from zero: 7 with step 5 gives ceil(1.4) = 2, so 10. For -7 the
                // floor is -2, so -10.
                return (float)(System.Math.Ceiling(value / step) * step);
            }
            else if (value < 0)
            {
                return (float)(System.Math.Floor(value / step) * step);
            }
            else
            {
                // An input of exactly zero returns step itself, not zero.
                return step;
            }
        }
    }
}
