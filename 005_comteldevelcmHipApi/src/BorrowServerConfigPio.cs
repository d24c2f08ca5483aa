/*
 * Wraps a native server-configuration option that exposes a table of borrow items. The constructor
 * passes an upcast pointer to the ProductItemOption base, and Dispose frees the native object only
 * when owned before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowServerConfigPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal BorrowServerConfigPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowServerConfigPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowServerConfigPio obj) {
    // Null maps to a zero pointer rather than a dereference.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowServerConfigPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared first, so a second Dispose skips the delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowServerConfigPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerConfigPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual BorrowItemTable BorrowItems() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.BorrowServerConfigPio_BorrowItems(swigCPtr);
    // A zero pointer gives null; otherwise a new non-owning table wrapper is made on every call.
    BorrowItemTable ret = (cPtr == IntPtr.Zero) ? null : new BorrowItemTable(cPtr, false);
    return ret;
  }

}

}
