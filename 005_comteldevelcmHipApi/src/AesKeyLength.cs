// Stand-in for SWIG's generated AesKeyLength.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// AES key length of an AesKeyParamSet, passed to and from native code as its int.
/// </summary>
public enum AesKeyLength {
}

}
