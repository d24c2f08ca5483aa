// Stand-in for SWIG's generated RsaKeyLength.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// RSA key length of an RsaKeyParamSet, passed as its int.
/// </summary>
public enum RsaKeyLength {
}

}
