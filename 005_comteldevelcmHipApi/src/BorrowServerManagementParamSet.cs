/*
 * Wraps a native parameter set exposing only its class type code. The constructor passes an upcast
 * pointer to the PioParamSet base, and Dispose frees the native object only when this wrapper owns
 * it before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowServerManagementParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal BorrowServerManagementParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowServerManagementParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowServerManagementParamSet obj) {
    // A null wrapper is passed on as a zero pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowServerManagementParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is reset before deleting so a later call cannot free the object again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowServerManagementParamSet(swigCPtr);
        }
        // The handle is zeroed even when not owned, so the wrapper stops referring to it either
        // way.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerManagementParamSet_GetClassType(swigCPtr);
    return ret;
  }

}

}
