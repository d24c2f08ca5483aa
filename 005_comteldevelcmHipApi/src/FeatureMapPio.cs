/*
 * Wraps a native product item option carrying an unsigned 32-bit feature map value, mirroring the
 * parameter-set counterpart but deriving from ProductItemOption.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class FeatureMapPio : ProductItemOption {
  private HandleRef swigCPtr;

  /// <summary>
  /// The handle keeps a reference to this wrapper, so the wrapper cannot be collected while a
  /// native call using the handle is in progress.
  /// </summary>
  internal FeatureMapPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.FeatureMapPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(FeatureMapPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FeatureMapPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_FeatureMapPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.FeatureMapPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint Value() {
    uint ret = TeldevelCmHipApiPINVOKE.FeatureMapPio_Value(swigCPtr);
    return ret;
  }

}

}
