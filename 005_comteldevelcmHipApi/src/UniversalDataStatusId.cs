// Stand-in for SWIG's generated UniversalDataStatusId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Status of a universal data option, cast from the native int.
/// </summary>
public enum UniversalDataStatusId {
}

}
