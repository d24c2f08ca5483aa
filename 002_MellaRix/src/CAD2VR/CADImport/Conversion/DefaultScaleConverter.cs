/*
 * Returns the factor that converts a length in the given unit to meters, e.g. 250 mm × 0.001 =
 * 0.25 m.
 */
using System;

namespace CAD2VR.CADImport.Conversion
{
    public static class DefaultScaleConverter
    {
        public static float GetDefaultScale(ScaleUnit unit)
        {
            switch (unit)
            {
                // Unknown is treated as meters, leaving sizes unchanged.
                case ScaleUnit.Unknown: return 1f;
                case ScaleUnit.Millimeter: return 0.001f;
                case ScaleUnit.Centimeter: return 0.01f;
                case ScaleUnit.Decimeter: return 0.1f;
                case ScaleUnit.Meter: return 1.0f;
                case ScaleUnit.Decameter: return 10f;
                case ScaleUnit.Hectometer: return 100f;
                case ScaleUnit.Kilometer: return 1000f;

                // Imperial factors are the exact international definitions, e.g. 1 ft = 0.3048 m.
                case ScaleUnit.Foot: return 0.3048f;
                case ScaleUnit.Yard: return 0.9144f;
                case ScaleUnit.Mile: return 1609.344f;

                case ScaleUnit.Inch: return 0.0254f;

                // Any unit without a case throws instead of guessing a factor.
                default:
                    throw new NotImplementedException("Conversion for unit " + unit + " not implemented yet.");
            }
        }
    }
}
