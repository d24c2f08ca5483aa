// Stand-in for SWIG's generated UniversalDataPermissionTypeId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Permission type of universal data, passed as its int.
/// </summary>
public enum UniversalDataPermissionTypeId {
}

}
