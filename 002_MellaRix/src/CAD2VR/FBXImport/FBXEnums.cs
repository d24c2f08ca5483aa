/*
 * Holds the small enums for FBX data: array element types, header kinds, exporting software,
 * texture slots and property groups.
 */
namespace CAD2VR.FBXImport
{
    public enum ArrayType
    {
        Byte = 0,
        Int = 1,
        Long = 2,
        Float = 3,
        Double = 4
    }

    public enum HeaderType
    {
        None = 0,
        Author = 1
    }

    public enum SoftwareType
    {
        /// <summary>
        /// Unknown is -1, so default(SoftwareType) is UnityTechnologies, not Unknown.
        /// </summary>
        Unknown = -1,
        UnityTechnologies = 0,
        Blender = 1,
        XREasy = 2
    }

    public enum TextureType
    {
        None = 0,
        DiffuseColor = 1,
        NormalMap = 2,
        Displacement = 3,
        SpecularColor = 4,
        SpecularFactor = 5
    }

    public enum TypePropertis
    {
        None = 0,
        GeometryProperties = 1,
        ModelProperties = 2,
        MaterialProperties = 3,
        TextureProperties = 4,
        UnsupportedProperties = 5
    }
}
