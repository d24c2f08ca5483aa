// Stand-in for SWIG's generated SmartBindToleranceLevelId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Tolerance level of SmartBind, passed as its int.
/// </summary>
public enum SmartBindToleranceLevelId {
}

}
