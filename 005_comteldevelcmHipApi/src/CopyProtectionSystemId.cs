// Stand-in for SWIG's generated CopyProtectionSystemId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Copy protection system of a license, passed as its int.
/// </summary>
public enum CopyProtectionSystemId {
}

}
