/*
 * Wraps a native table of product items. Callers read its size and emptiness, index it with At, or
 * look items up by product code, position, feature map, item reference or product item identifier.
 * Each lookup returns a ProductItem wrapper that does not own its native object, or null when the
 * native side returns a zero pointer. Construction and disposal follow the same upcast and
 * ownership pattern as the other wrappers. The only constructor is internal, so only code in this
 * assembly can create a table wrapper.
 */
namespace com.teldevel.cm.HipApi {

public class ProductItemTable : InterfaceObject {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base InterfaceObject gets the upcast pointer, while this class keeps the original.
  /// </summary>
  internal ProductItemTable(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductItemTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ProductItemTable obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ProductItemTable() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native table only when this wrapper owns it. The flag is cleared before the
  /// delete, so repeated calls are harmless.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductItemTable(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Overrides the base virtual so the class type comes from this table's own native entry point.
  /// </summary>
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// idx is passed unchecked; a zero return becomes null rather than an exception.
  /// </summary>
  public virtual ProductItem At(int idx) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemTable_At(swigCPtr, idx);
    ProductItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItem(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Takes a product code, whereas Size takes none; both values come straight from native code.
  /// </summary>
  public virtual int Count(uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemTable_Count(swigCPtr, ulProductCode);
    return ret;
  }

  /// <summary>
  /// The one-argument overload below reaches a separate native entry point rather than passing a
  /// default nPos from here.
  /// </summary>
  public virtual ProductItem Find(uint ulProductCode, int nPos) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemTable_Find__SWIG_0(swigCPtr, ulProductCode, nPos);
    ProductItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItem(cPtr, false);
    return ret;
  }

  public virtual ProductItem Find(uint ulProductCode) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemTable_Find__SWIG_1(swigCPtr, ulProductCode);
    ProductItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItem(cPtr, false);
    return ret;
  }

  /// <summary>
  /// fullMatch is forwarded unchanged to the native comparison.
  /// </summary>
  public virtual ProductItem FindByFeatureMap(uint ulProductCode, uint ulFeatureMap, bool fullMatch) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemTable_FindByFeatureMap(swigCPtr, ulProductCode, ulFeatureMap, fullMatch);
    ProductItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItem(cPtr, false);
    return ret;
  }

  public virtual ProductItem FindByItemReference(uint ulProductCode, ushort usItemRef) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemTable_FindByItemReference(swigCPtr, ulProductCode, usItemRef);
    ProductItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItem(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The wrapper is built before the pending-exception check. If that check throws, the non-owning
  /// wrapper is simply dropped, with nothing to delete.
  /// </summary>
  public virtual ProductItem FindByProductItemIdentifier(uint ulProductCode, CmByteArray cmbaProductItemId) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemTable_FindByProductItemIdentifier(swigCPtr, ulProductCode, CmByteArray.getCPtr(cmbaProductItemId));
    ProductItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItem(cPtr, false);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemTable_Size(swigCPtr);
    return ret;
  }

}

}
