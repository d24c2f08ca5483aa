/*
 * Wraps a native server-configuration parameter set whose one value is a table of borrow-item
 * parameter records. The constructor passes an upcast pointer to the PioParamSet base, and Dispose
 * frees the native object only when owned before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowServerConfigParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer while this field keeps the original for the table accessor.
  /// </summary>
  internal BorrowServerConfigParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowServerConfigParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowServerConfigParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowServerConfigParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete so repeated disposal is harmless.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowServerConfigParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowServerConfigParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual BorrowItemParamSetTable BorrowItemParameterSets() {
    // The native call returns a raw pointer, so it is checked against zero before wrapping.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.BorrowServerConfigParamSet_BorrowItemParameterSets(swigCPtr);
    // The table is wrapped with ownership false, so disposing it leaves the native table alone;
    // null comes back when native code gives no table.
    BorrowItemParamSetTable ret = (cPtr == IntPtr.Zero) ? null : new BorrowItemParamSetTable(cPtr, false);
    return ret;
  }

}

}
