/*
 * Wraps a native product item option that carries an expiration time, returned as a non-owning
 * date-time wrapper; the native option is deleted only if this wrapper was created as its owner.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class ExpirationTimePio : ProductItemOption {
  private HandleRef swigCPtr;

  internal ExpirationTimePio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ExpirationTimePio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(ExpirationTimePio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ExpirationTimePio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ExpirationTimePio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ExpirationTimePio_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A new wrapper is built on every call, so repeated calls give distinct managed objects, none of
  /// which frees the native value.
  /// </summary>
  public virtual CmDateTime Time() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.ExpirationTimePio_Time(swigCPtr), false);
    return ret;
  }

}

}
