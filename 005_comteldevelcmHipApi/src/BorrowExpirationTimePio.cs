/*
 * Wraps a native product item option whose one value is a time, returned as a date-time wrapper.
 * The constructor passes an upcast pointer to the ProductItemOption base, and Dispose frees the
 * native object only when this wrapper owns it before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowExpirationTimePio : ProductItemOption {
  private HandleRef swigCPtr;

  /// <summary>
  /// The cMemoryOwn flag decides whether Dispose will delete the native object later.
  /// </summary>
  internal BorrowExpirationTimePio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowExpirationTimePio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowExpirationTimePio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowExpirationTimePio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before deleting so a second call skips the delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowExpirationTimePio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowExpirationTimePio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmDateTime Time() {
    // The date-time wrapper does not own its native object, so disposing it leaves the value in
    // place.
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.BorrowExpirationTimePio_Time(swigCPtr), false);
    return ret;
  }

}

}
