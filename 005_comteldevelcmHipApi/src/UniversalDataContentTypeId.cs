// Stand-in for SWIG's generated UniversalDataContentTypeId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Content type of universal data, passed as its int.
/// </summary>
public enum UniversalDataContentTypeId {
}

}
