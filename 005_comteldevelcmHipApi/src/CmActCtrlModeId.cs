// CmActCtrlModeId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Control mode of CmAct, passed as its int.
/// </summary>
public enum CmActCtrlModeId {
}

}
