// PlatformId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Platform that a box or host reports, cast from the native int.
/// </summary>
public enum PlatformId {
}

}
