// AesKeyLength.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// AES key length of an AesKeyParamSet, passed to and from native code as its int.
/// </summary>
public enum AesKeyLength {
}

}
