/*
 * Lists the split choices None, Object and Material, numbered 0 to 2.
 */
namespace CAD2VR.OBJImport
{
    public enum SplitMode
    {
        None = 0,
        Object = 1,
        Material = 2
    }
}
