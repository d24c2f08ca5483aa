/*
 * Wraps a native table of parameter records and lets callers index, size and test it through
 * native calls on the stored handle. At wraps each record in a non-owning BorrowItemParamSet, so
 * the records stay under native control. Dispose frees the table itself only when this wrapper
 * owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowItemParamSetTable : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// Tables returned by BorrowServerConfigParamSet are non-owning, so disposing them frees nothing.
  /// </summary>
  internal BorrowItemParamSetTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowItemParamSetTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowItemParamSetTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowItemParamSetTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowItemParamSetTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSetTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual BorrowItemParamSet At(int idx) {
    // The index is passed to native code unchecked; no bounds test happens on this side.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.BorrowItemParamSetTable_At(swigCPtr, idx);
    // A zero pointer from native code yields null; otherwise a new non-owning wrapper is made on
    // each call, so two calls with the same index give distinct objects.
    BorrowItemParamSet ret = (cPtr == IntPtr.Zero) ? null : new BorrowItemParamSet(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSetTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual bool IsFull() {
    bool ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSetTable_IsFull(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    // Size is a signed int, matching the int index taken by At.
    int ret = TeldevelCmHipApiPINVOKE.BorrowItemParamSetTable_Size(swigCPtr);
    return ret;
  }

}

}
