// Stand-in for SWIG's generated PlatformId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Platform that a box or host reports, cast from the native int.
/// </summary>
public enum PlatformId {
}

}
