/*
 * Holds one layer's ID, display name and whether it is the document's default layer.
 */
namespace CAD2VR.CADImport.Conversion
{
    public struct LayerInfo
    {
        public int DtkID;
        public string Name;
        public bool IsDefault;

        public LayerInfo(int dtkID, string name, bool isDefault)
        {
            DtkID = dtkID;
            Name = name;
            IsDefault = isDefault;
        }
    }
}
