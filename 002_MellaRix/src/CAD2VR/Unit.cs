/*
 * Lists length units numbered 0 to 11, with Unknown as 0, in the same order as ScaleUnit.
 */
namespace CAD2VR
{
    public enum Unit
    {
        Unknown = 0,
        Millimeter = 1,
        Centimeter = 2,
        Decimeter = 3,
        Meter = 4,
        Decameter = 5,
        Hectometer = 6,
        Kilometer = 7,
        Foot = 8,
        Yard = 9,
        Mile = 10,
        Inch = 11
    }
}
