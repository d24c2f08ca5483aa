// ProductItemStatusId.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): no caller names a member.
namespace com.teldevel.cm.HipApi {

/// <summary>
/// Status of a product item that StatusPio reports, cast from the native int.
/// </summary>
public enum ProductItemStatusId {
}

}
