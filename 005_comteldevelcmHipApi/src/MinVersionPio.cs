/*
 * Wraps a native minimum-version product-item option and forwards each call to the native object
 * through P/Invoke with its held pointer. The base class receives an upcast pointer, while this
 * class keeps the raw one. Dispose frees native memory only when this wrapper owns it, then clears
 * the pointer and chains to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class MinVersionPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal MinVersionPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.MinVersionPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MinVersionPio obj) {
    // A null wrapper yields a zero handle, so the native side receives a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MinVersionPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing ownership before deleting keeps a second Dispose or the finalizer from
          // deleting again.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_MinVersionPio(swigCPtr);
        }
        // The zeroed handle makes any later Dispose skip this block.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionPio_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Major, minor and build are read by separate native calls.
  /// </summary>
  public virtual int CmRuntimeMajorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionPio_CmRuntimeMajorVersion(swigCPtr);
    return ret;
  }

  public virtual int CmRuntimeMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionPio_CmRuntimeMinorVersion(swigCPtr);
    return ret;
  }

  public virtual int CmRuntimeBuildVersion() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionPio_CmRuntimeBuildVersion(swigCPtr);
    return ret;
  }

}

}
