/*
 * Wraps a native parameter record carrying the same client-side values and borrow limits as a
 * borrow item, each read through a native call on the stored handle. It derives from
 * InterfaceObject rather than PioParamSet, and its elements are what a BorrowItemParamSetTable
 * hands out. The constructor gives the base an upcast pointer and keeps the original here; Dispose
 * frees the native object only when owned, then chains to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowItemParamSet : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// When created by the table's At the wrapper is non-owning, so its Dispose only zeroes the
  /// handle.
  /// </summary>
  internal BorrowItemParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowItemParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowItemParamSet obj) {
    // A null record becomes a zero pointer instead of a null dereference.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowItemParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete, so a later Dispose or the finalizer will not free
        // the object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowItemParamSet(swigCPtr);
        }
        // The handle is zeroed even when the object was not owned, so the wrapper stops referring
        // to it either way.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CopyProtectionSystemId CopyProtSystemClient() {
    // The cast passes undefined values through unchecked.
    CopyProtectionSystemId ret = (CopyProtectionSystemId)TeldevelCmHipApiPINVOKE.BorrowItemParamSet_CopyProtSystemClient(swigCPtr);
    return ret;
  }

  public virtual uint FirmCodeClient() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSet_FirmCodeClient(swigCPtr);
    return ret;
  }

  public virtual uint ProductCodeClient() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSet_ProductCodeClient(swigCPtr);
    return ret;
  }

  public virtual uint FeatureMapClient() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSet_FeatureMapClient(swigCPtr);
    return ret;
  }

  public virtual uint MaxBorrowCount() {
    // The count and period are returned as raw unsigned values; no units or limits are applied
    // here.
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSet_MaxBorrowCount(swigCPtr);
    return ret;
  }

  public virtual uint MaxBorrowPeriod() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSet_MaxBorrowPeriod(swigCPtr);
    return ret;
  }

  public virtual CmByteArray ServerId() {
    // Ownership false: disposing the returned array frees no native memory.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.BorrowItemParamSet_ServerId(swigCPtr), false);
    return ret;
  }

}

}
