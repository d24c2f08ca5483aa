// Stand-in for SWIG's generated CmActActivationMethodId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Preferred activation method of a CmActParamSet, passed as its int.
/// </summary>
public enum CmActActivationMethodId {
}

}
