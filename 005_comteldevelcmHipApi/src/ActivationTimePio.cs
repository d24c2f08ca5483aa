/*
 * Wraps a native option object as a ProductItemOption subclass, exposing its class type and a time
 * value. Disposal releases the native object only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ActivationTimePio : ProductItemOption {
  private HandleRef swigCPtr;

  internal ActivationTimePio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ActivationTimePio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(ActivationTimePio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer runs the same Dispose, and Dispose suppresses later finalization.
  /// </summary>
  ~ActivationTimePio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ActivationTimePio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ActivationTimePio_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned CmDateTime is built as non-owning.
  /// </summary>
  public virtual CmDateTime Time() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.ActivationTimePio_Time(swigCPtr), false);
    return ret;
  }

}

}
