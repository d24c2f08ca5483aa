/*
 * Wraps one native record of client-side values and borrow limits, each read by passing the stored
 * handle to a native accessor. The values are a copy-protection system id, firm, product and
 * feature-map codes, a maximum count and period, and a server id. The constructor hands an upcast
 * pointer to the InterfaceObject base, and Dispose frees the native object only when this wrapper
 * owns it before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowItem : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// Items returned by a table's At are built with ownership false, so disposing them never deletes
  /// the native record.
  /// </summary>
  internal BorrowItem(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowItem_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null item is sent to native code as a zero pointer.
  /// </summary>
  internal static HandleRef getCPtr(BorrowItem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowItem() {
    Dispose();
  }

  public override void Dispose() {
    // Locking on the instance serializes Dispose against itself across threads.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowItem(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // This runs whether or not anything was deleted, so an explicitly disposed wrapper is not
      // finalized again.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowItem_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CopyProtectionSystemId CopyProtSystemClient() {
    // The cast does not check whether the native integer is a defined member of the enum.
    CopyProtectionSystemId ret = (CopyProtectionSystemId)TeldevelCmHipApiPINVOKE.BorrowItem_CopyProtSystemClient(swigCPtr);
    return ret;
  }

  public virtual uint FirmCodeClient() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItem_FirmCodeClient(swigCPtr);
    return ret;
  }

  public virtual uint ProductCodeClient() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItem_ProductCodeClient(swigCPtr);
    return ret;
  }

  public virtual uint FeatureMapClient() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItem_FeatureMapClient(swigCPtr);
    return ret;
  }

  public virtual uint MaxBorrowCount() {
    // Both limits come back as unsigned 32-bit values straight from native code, with no
    // conversion or bounds check here.
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItem_MaxBorrowCount(swigCPtr);
    return ret;
  }

  public virtual uint MaxBorrowPeriod() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItem_MaxBorrowPeriod(swigCPtr);
    return ret;
  }

  public virtual CmByteArray ServerId() {
    // The returned array wrapper does not own its data, so disposing it frees nothing.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.BorrowItem_ServerId(swigCPtr), false);
    return ret;
  }

}

}
