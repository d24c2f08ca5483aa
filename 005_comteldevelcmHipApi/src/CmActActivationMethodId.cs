// CmActActivationMethodId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Preferred activation method of a CmActParamSet, passed as its int.
/// </summary>
public enum CmActActivationMethodId {
}

}
