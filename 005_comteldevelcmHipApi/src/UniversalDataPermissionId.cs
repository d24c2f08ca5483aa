// Stand-in for SWIG's generated UniversalDataPermissionId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Permission value of universal data, passed as its int.
/// </summary>
public enum UniversalDataPermissionId {
}

}
