/*
 * Wraps a native product item option exposing a class type code and a size, both read by passing
 * the stored handle to native code. The constructor passes an upcast pointer to the
 * ProductItemOption base, and Dispose frees the native object only when owned before chaining to
 * the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowServerInternalPio : ProductItemOption {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base keeps the upcast pointer; this field keeps the original for this class's calls.
  /// </summary>
  internal BorrowServerInternalPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowServerInternalPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowServerInternalPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowServerInternalPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Clearing ownership first stops a second Dispose from deleting again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowServerInternalPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerInternalPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    // The value is returned as read from native code, with no check here.
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerInternalPio_Size(swigCPtr);
    return ret;
  }

}

}
