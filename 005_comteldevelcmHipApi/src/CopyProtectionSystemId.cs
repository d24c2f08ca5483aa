// CopyProtectionSystemId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Copy protection system of a license, passed as its int.
/// </summary>
public enum CopyProtectionSystemId {
}

}
