/*
 * Wraps a native parameter-set object as a PioParamSet subclass, reading its class type and
 * password through native calls. The wrapper frees the native object on Dispose or finalization
 * only when it was built as owning.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class AccessPasswordParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer returned by the upcast call, while this class keeps the original
  /// pointer for its own native calls.
  /// </summary>
  internal AccessPasswordParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.AccessPasswordParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(AccessPasswordParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~AccessPasswordParamSet() {
    Dispose();
  }

  /// <summary>
  /// The inherited ownership flag is cleared before the native delete, so base.Dispose sees false
  /// and does not delete the same object again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_AccessPasswordParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.AccessPasswordParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The result is built with false as its ownership flag.
  /// </summary>
  public virtual CmString Password() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.AccessPasswordParamSet_Password(swigCPtr), false);
    return ret;
  }

}

}
