/*
 * Wraps a native parameter-set object as a PioParamSet subclass, exposing its class type, an
 * unsigned increment, a reference-time id and a time value. Each getter is a single native call on
 * this class's own handle. Dispose deletes the native object only when this wrapper owns it, then
 * hands off to the base chain.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ActivationTimeParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base chain gets the upcast pointer, while this class keeps the original one for its own
  /// calls.
  /// </summary>
  internal ActivationTimeParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ActivationTimeParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(ActivationTimeParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ActivationTimeParamSet() {
    Dispose();
  }

  /// <summary>
  /// The lock keeps an explicit Dispose and the finalizer from running this body at the same time.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ActivationTimeParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ActivationTimeParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint Increment() {
    uint ret = TeldevelCmHipApiPINVOKE.ActivationTimeParamSet_Increment(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The cast does not check the value, so a native number with no named member still comes back as
  /// an enum value.
  /// </summary>
  public virtual CmDateTime.ReferenceTimeId ReferenceTime() {
    CmDateTime.ReferenceTimeId ret = (CmDateTime.ReferenceTimeId)TeldevelCmHipApiPINVOKE.ActivationTimeParamSet_ReferenceTime(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The time wrapper is created with its ownership flag set to false.
  /// </summary>
  public virtual CmDateTime Time() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.ActivationTimeParamSet_Time(swigCPtr), false);
    return ret;
  }

}

}
