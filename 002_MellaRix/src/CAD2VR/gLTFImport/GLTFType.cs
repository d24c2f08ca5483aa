/*
 * Distinguishes glTF text and GLB binary loading, each in a plain and an async form.
 */
namespace CAD2VR.gLTFImport
{
    public enum GLTFType
    {
        None = 0,
        GLTF = 1,
        GLB = 2,
        GLTFAsync = 3,
        GLBAsync = 4
    }
}
