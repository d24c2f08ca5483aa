/*
 * Reads a component info's color and returns it as an integer array.
 */
using LorneNex;
using UnityEngine.Assertions;

namespace CAD2VR.CADImport.Conversion
{
    public class ColorConverter
    {
        public int[] Convert(IDtk_Info info)
        {
            return info.GetColor().GetAsArray();
        }
    }
}
