/*
 * Wraps a native option object as a ProductItemOption subclass, exposing its class type. The
 * wrapper frees the native object through its own delete call when it owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class AccessPasswordPio : ProductItemOption {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the upcast pointer, and this class keeps the unconverted one.
  /// </summary>
  internal AccessPasswordPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.AccessPasswordPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(AccessPasswordPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~AccessPasswordPio() {
    Dispose();
  }

  /// <summary>
  /// The handle is zeroed after deletion, so a second Dispose call or the finalizer skips the
  /// native delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_AccessPasswordPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.AccessPasswordPio_GetClassType(swigCPtr);
    return ret;
  }

}

}
