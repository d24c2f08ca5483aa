/*
 * Wraps a native parameter set describing an expiration time: an unsigned increment, a
 * reference-time identifier and a date-time value. Each accessor forwards the stored handle to an
 * interop call, and the date-time comes back as a non-owning wrapper.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class ExpirationTimeParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The ownership flag goes to the base class, and Dispose later checks and clears it.
  /// </summary>
  internal ExpirationTimeParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ExpirationTimeParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(ExpirationTimeParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ExpirationTimeParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ExpirationTimeParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ExpirationTimeParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint Increment() {
    uint ret = TeldevelCmHipApiPINVOKE.ExpirationTimeParamSet_Increment(swigCPtr);
    return ret;
  }

  public virtual CmDateTime.ReferenceTimeId ReferenceTime() {
    // The native integer is cast straight to the enum without a range check, so an unknown value
    // yields an unnamed enum value rather than an exception.
    CmDateTime.ReferenceTimeId ret = (CmDateTime.ReferenceTimeId)TeldevelCmHipApiPINVOKE.ExpirationTimeParamSet_ReferenceTime(swigCPtr);
    return ret;
  }

  public virtual CmDateTime Time() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.ExpirationTimeParamSet_Time(swigCPtr), false);
    return ret;
  }

}

}
