/*
 * Wraps a native borrow-server-management product item option in a managed class. The base
 * ProductItemOption gets an upcast pointer, and this class keeps its own pointer for the calls
 * specific to it. Dispose deletes the native object only when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class BorrowServerManagementPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal BorrowServerManagementPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowServerManagementPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowServerManagementPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowServerManagementPio() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the delete and the handle is zeroed after it, so repeat
  /// calls, including the finalizer's, skip the delete here.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowServerManagementPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerManagementPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint BorrowCount() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowServerManagementPio_BorrowCount(swigCPtr);
    return ret;
  }

}

}
