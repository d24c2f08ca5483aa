/*
 * Wraps a native parameter set of extended protected data, exposing its extended type byte and its
 * data as a byte-array wrapper, each read through an interop call on the stored handle.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class ExtProtectedDataParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal ExtProtectedDataParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ExtProtectedDataParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(ExtProtectedDataParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ExtProtectedDataParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ExtProtectedDataParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ExtProtectedDataParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Overrides the base class's ExtendedType, so callers holding a PioParamSet reference reach this
  /// native accessor.
  /// </summary>
  public override byte ExtendedType() {
    byte ret = TeldevelCmHipApiPINVOKE.ExtProtectedDataParamSet_ExtendedType(swigCPtr);
    return ret;
  }

  public virtual CmByteArray Data() {
    // The returned byte array does not own its native memory, so disposing it does not free the
    // data.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.ExtProtectedDataParamSet_Data(swigCPtr), false);
    return ret;
  }

}

}
