/*
 * Orders three error-handling levels, from Permissive at 0 to Strict at 2.
 */
namespace CAD2VR.FBXError
{
    public enum ErrorLevel
    {
        Permissive = 0,
        Checked = 1,
        Strict = 2
    }
}
