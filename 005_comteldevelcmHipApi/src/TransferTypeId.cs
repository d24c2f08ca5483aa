// Stand-in for SWIG's generated TransferTypeId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Transfer type of a transfer option, passed as its int.
/// </summary>
public enum TransferTypeId {
}

}
