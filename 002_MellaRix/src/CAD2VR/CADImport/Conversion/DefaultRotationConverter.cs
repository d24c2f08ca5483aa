/*
 * Maps a configured up axis to a default rotation for the assembly tree.
 */
using MellaRix.Configuration;

namespace CAD2VR.CADImport.Conversion
{
    public static class DefaultRotationConverter
    {
        public static float[] GetDefaultRotation(FormatConfig.Axis axis)
        {
            // Rotations of 90°
            const float sin = 0.7071068f;
            const float neg_sin = -0.7071068f;
            const float cos = 0.7071068f;

            // The arrays fit a unit quaternion in x, y, z, w order; 0.7071068 is sin and cos of
            // 45°, half the 90° turn. X turns 90° about z, Z turns -90° about x, NegY turns 180°
            // about z.
            switch (axis)
            {
                case FormatConfig.Axis.X:
                    return new[] {0f, 0, sin, cos};
                case FormatConfig.Axis.NegX:
                    return new[] {0f, 0, neg_sin, cos};
                case FormatConfig.Axis.Y:
                    return new[] {0f, 0, 0, 1f};
                case FormatConfig.Axis.NegY:
                    return new[] {0f, 0, -1, 0};
                case FormatConfig.Axis.Z:
                    return new[] {neg_sin, 0, 0, cos};
                case FormatConfig.Axis.NegZ:
                    return new[] {sin, 0, 0, cos};
                // Unlisted axes fall back to identity, the same as Y.
                default:
                    return new[] {0f, 0, 0, 1f};
            }
        }
    }
}
