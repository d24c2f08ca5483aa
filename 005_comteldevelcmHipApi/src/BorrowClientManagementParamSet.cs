/*
 * Wraps a native parameter set whose only member here is its class type code, read through the
 * stored handle. The constructor passes an upcast pointer to the PioParamSet base, and Dispose
 * frees the native object only when owned before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowClientManagementParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class keeps the upcast pointer; this field keeps the original one for this class's
  /// native calls.
  /// </summary>
  internal BorrowClientManagementParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowClientManagementParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowClientManagementParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowClientManagementParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Clearing the flag before deleting means a repeated Dispose will not delete again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowClientManagementParamSet(swigCPtr);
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
    int ret = TeldevelCmHipApiPINVOKE.BorrowClientManagementParamSet_GetClassType(swigCPtr);
    return ret;
  }

}

}
