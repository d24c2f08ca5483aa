/*
 * Wraps a native usage-period parameter set that derives from PioParamSet and exposes a single
 * unsigned value. The getter forwards the stored handle through TeldevelCmHipApiPINVOKE. Dispose
 * deletes the native object only when this wrapper owns it, then passes on to PioParamSet's
 * Dispose.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UsagePeriodParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal UsagePeriodParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UsagePeriodParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UsagePeriodParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UsagePeriodParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UsagePeriodParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UsagePeriodParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint Value() {
    // The unsigned value is returned exactly as native code gives it; no unit is applied here.
    uint ret = TeldevelCmHipApiPINVOKE.UsagePeriodParamSet_Value(swigCPtr);
    return ret;
  }

} 

}
