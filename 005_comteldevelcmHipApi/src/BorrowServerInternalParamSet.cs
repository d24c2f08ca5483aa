/*
 * Wraps a native parameter set exposing only its class type code. The constructor passes an upcast
 * pointer to the PioParamSet base, and Dispose frees the native object only when this wrapper owns
 * it before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowServerInternalParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal BorrowServerInternalParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowServerInternalParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowServerInternalParamSet obj) {
    // Null is sent to native code as a zero pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowServerInternalParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete so repeated disposal never frees twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowServerInternalParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called even after a non-owning release, so the finalizer never runs for a disposed
      // wrapper.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerInternalParamSet_GetClassType(swigCPtr);
    return ret;
  }

}

}
