// RsaKeyLength.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// RSA key length of an RsaKeyParamSet, passed as its int.
/// </summary>
public enum RsaKeyLength {
}

}
