// Stand-in for SWIG's generated ProductItemStatusId.cs of the HIP wrapper (not regenerated here): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Status of a product item that StatusPio reports, cast from the native int.
/// </summary>
public enum ProductItemStatusId {
}

}
