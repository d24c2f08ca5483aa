/*
 * Wraps a native status product item option, exposes its class type and product item status
 * through P/Invoke, and deletes it once on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class StatusPio : ProductItemOption {
  private HandleRef swigCPtr;
  
  /// <summary>
  /// The base receives the upcast pointer, and this class keeps the original for its own calls.
  /// </summary>
  internal StatusPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.StatusPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(StatusPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~StatusPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_StatusPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.StatusPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual ProductItemStatusId ProductItemStatus() {
    // The native int is cast directly to ProductItemStatusId, so a value with no named member
    // still appears as that number.
    ProductItemStatusId ret = (ProductItemStatusId)TeldevelCmHipApiPINVOKE.StatusPio_ProductItemStatus(swigCPtr);
    return ret;
  }
}

}
