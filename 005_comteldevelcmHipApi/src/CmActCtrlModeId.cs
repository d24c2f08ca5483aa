// Stand-in for SWIG's generated CmActCtrlModeId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Control mode of CmAct, passed as its int.
/// </summary>
public enum CmActCtrlModeId {
}

}
