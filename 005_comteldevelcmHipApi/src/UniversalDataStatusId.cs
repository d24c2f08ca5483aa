// UniversalDataStatusId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Status of a universal data option, cast from the native int.
/// </summary>
public enum UniversalDataStatusId {
}

}
