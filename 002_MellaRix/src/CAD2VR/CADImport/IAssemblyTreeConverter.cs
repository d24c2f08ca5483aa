/*
 * Declares building an assembly tree from a document, a file path, a default rotation and a scale
 * unit, and exposes a map from each component to its integer assembly ID.
 */
using System.Collections.Generic;
using LorneNex;

namespace CAD2VR.CADImport
{
    public interface IAssemblyTreeConverter
    {
        Dictionary<IDtk_Component, int> ComponentAssemblyIDMap { get; }
        void BuildTree(IDtk_MainDoc document, string path, float[] defaultRotation, ScaleUnit scaleUnit);
    }

    /// <summary>
    /// Numbered like CAD2VR.Unit, 0 to 11, so a cast between the two keeps the unit.
    /// </summary>
    public enum ScaleUnit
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
