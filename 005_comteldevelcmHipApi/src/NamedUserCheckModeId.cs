// Stand-in for SWIG's generated NamedUserCheckModeId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Check mode of a named-user option, passed as its int.
/// </summary>
public enum NamedUserCheckModeId {
}

}
