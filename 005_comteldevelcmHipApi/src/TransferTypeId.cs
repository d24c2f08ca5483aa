// TransferTypeId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Transfer type of a transfer option, passed as its int.
/// </summary>
public enum TransferTypeId {
}

}
