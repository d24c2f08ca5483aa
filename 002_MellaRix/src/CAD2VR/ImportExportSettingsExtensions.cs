/*
 * Translates the Unit enum into CADImport.ScaleUnit, and turns either enum into a scale factor in
 * meters per file unit. The three methods are separate switch tables. ConvertToScaleUnit falls
 * back to Unknown for any unlisted value. Both meter conversions throw NotImplementedException for
 * unlisted values instead. Unknown is treated like Meter, so it yields a factor of 1.
 */
namespace CAD2VR {
    using Dummiesman;
    using System;

    public static class ImportExportSettingsExtensions {

        /// <summary>
        /// Converts this Unit to a CADImport.ScaleUnit.
        /// </summary>
        /// <param name="unit">The unit of the file to import.</param>
        /// <returns>The converted ScaleUnit.</returns>
        public static CADImport.ScaleUnit ConvertToScaleUnit(this Unit unit) {
            // Each listed Unit maps to the ScaleUnit member of the same name.
            switch (unit) {
                case Unit.Unknown:
                    return CADImport.ScaleUnit.Unknown;
                case Unit.Millimeter:
                    return CADImport.ScaleUnit.Millimeter;
                case Unit.Centimeter:
                    return CADImport.ScaleUnit.Centimeter;
                case Unit.Decimeter:
                    return CADImport.ScaleUnit.Decimeter;
                case Unit.Meter:
                    return CADImport.ScaleUnit.Meter;
                case Unit.Decameter:
                    return CADImport.ScaleUnit.Decameter;
                case Unit.Hectometer:
                    return CADImport.ScaleUnit.Hectometer;
                case Unit.Kilometer:
                    return CADImport.ScaleUnit.Kilometer;
                case Unit.Foot:
                    return CADImport.ScaleUnit.Foot;
                case Unit.Yard:
                    return CADImport.ScaleUnit.Yard;
                case Unit.Mile:
                    return CADImport.ScaleUnit.Mile;
                case Unit.Inch:
                    return CADImport.ScaleUnit.Inch;
                // An unlisted value, such as an integer cast to Unit, maps to Unknown rather than
                // throwing.
                default:
                    return CADImport.ScaleUnit.Unknown;
            }
        }

        /// <summary>
        /// Returns how many meters one unit equals, so multiplying a length in file units by the
        /// result gives meters; for example 250 in Millimeter gives 250 × 0.001 = 0.25 m, and 3 in
        /// Foot gives 0.9144 m.
        /// </summary>
        public static float ConvertToMeters(this Unit unit) {
            switch (unit) {
                // Unknown leaves lengths unchanged, the same as Meter.
                case Unit.Unknown:
                    return 1f;
                case Unit.Millimeter:
                    return 0.001f;
                case Unit.Centimeter:
                    return 0.01f;
                case Unit.Decimeter:
                    return 0.1f;
                case Unit.Meter:
                    return 1f;
                case Unit.Decameter:
                    return 10f;
                case Unit.Hectometer:
                    return 100f;
                case Unit.Kilometer:
                    return 1000f;
                // The imperial factors follow the international definitions: 1 in = 0.0254 m, 1 ft
                // = 12 in, 1 yd = 3 ft, and 1 mile = 1760 yd.
                case Unit.Foot:
                    return 0.3048f;
                case Unit.Yard:
                    return 0.9144f;
                case Unit.Mile:
                    return 1609.344f;
                case Unit.Inch:
                    return 0.0254f;
                // An unlisted value throws here, unlike ConvertToScaleUnit, which returns Unknown.
                default:
            throw new NotImplementedException($"Conversion for unit {unit} not implemented yet.");
            }
        }

        /// <summary>
        /// Holds the same factors as ConvertToMeters, keyed by CADImport.ScaleUnit, and is a plain
        /// static method rather than an extension; a factor changed in one table is not changed in
        /// the other.
        /// </summary>
        public static float ConvertToMeter(CADImport.ScaleUnit unit) {
            switch (unit) {
                case CADImport.ScaleUnit.Unknown:
                    return 1f;
                case CADImport.ScaleUnit.Millimeter:
                    return 0.001f;
                case CADImport.ScaleUnit.Centimeter:
                    return 0.01f;
                case CADImport.ScaleUnit.Decimeter:
                    return 0.1f;
                case CADImport.ScaleUnit.Meter:
                    return 1f;
                case CADImport.ScaleUnit.Decameter:
                    return 10f;
                case CADImport.ScaleUnit.Hectometer:
                    return 100f;
                case CADImport.ScaleUnit.Kilometer:
                    return 1000f;
                case CADImport.ScaleUnit.Foot:
                    return 0.3048f;
                case CADImport.ScaleUnit.Yard:
                    return 0.9144f;
                case CADImport.ScaleUnit.Mile:
                    return 1609.344f;
                case CADImport.ScaleUnit.Inch:
                    return 0.0254f;
                // An unlisted ScaleUnit value throws rather than defaulting to 1.
                default:
            throw new NotImplementedException($"Conversion for unit {unit} not implemented yet.");
            }
        }
    }
}
