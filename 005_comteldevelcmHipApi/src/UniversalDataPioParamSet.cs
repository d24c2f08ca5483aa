/*
 * Wraps a native parameter set for one data option, deriving from PioParamSet. It exposes an index
 * and the nested UniversalDataParamSet. The nested set comes back as a borrowed wrapper and is
 * never deleted by its own Dispose.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPioParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// PioParamSet holds the upcast pointer and the ownership flag, and this class keeps the typed
  /// pointer.
  /// </summary>
  internal UniversalDataPioParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataPioParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPioParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPioParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPioParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual int Index() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSet_Index(swigCPtr);
    return ret;
  }

  public virtual UniversalDataParamSet Parameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSet_Parameters(swigCPtr);
    // A zero pointer yields null. Any other pointer is wrapped with ownership false, so changes
    // made through it act on this object's native parameters.
    UniversalDataParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataParamSet(cPtr, false);
    return ret;
  }

}

}
