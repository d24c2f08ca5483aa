// UniversalDataContentTypeId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Content type of universal data, passed as its int.
/// </summary>
public enum UniversalDataContentTypeId {
}

}
