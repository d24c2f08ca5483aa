/*
 * Wraps a native table of borrow items with indexing, size and empty/full tests, each forwarded to
 * native code with the stored handle. At wraps each entry in a non-owning BorrowItem, so items
 * stay under native control, while Dispose frees the table only when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowItemTable : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// When reached through BorrowServerConfigPio the table is non-owning.
  /// </summary>
  internal BorrowItemTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowItemTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowItemTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowItemTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowItemTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowItemTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual BorrowItem At(int idx) {
    // The index goes to native code without a range check on this side.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.BorrowItemTable_At(swigCPtr, idx);
    // Null is returned when native code gives a zero pointer; otherwise each call builds a new
    // non-owning wrapper.
    BorrowItem ret = (cPtr == IntPtr.Zero) ? null : new BorrowItem(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.BorrowItemTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual bool IsFull() {
    bool ret = TeldevelCmHipApiPINVOKE.BorrowItemTable_IsFull(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    // Combined with At, valid indexes would run from zero to one less than this count.
    int ret = TeldevelCmHipApiPINVOKE.BorrowItemTable_Size(swigCPtr);
    return ret;
  }

}

}
