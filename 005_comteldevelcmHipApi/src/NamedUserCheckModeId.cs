// NamedUserCheckModeId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Check mode of a named-user option, passed as its int.
/// </summary>
public enum NamedUserCheckModeId {
}

}
