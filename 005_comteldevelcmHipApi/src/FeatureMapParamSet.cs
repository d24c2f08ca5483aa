/*
 * Wraps a native parameter set whose single value is an unsigned 32-bit feature map, read through
 * an interop call on the stored handle.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class FeatureMapParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal FeatureMapParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.FeatureMapParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(FeatureMapParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FeatureMapParamSet() {
    Dispose();
  }

  /// <summary>
  /// Locks the instance so that concurrent Dispose calls cannot both pass the handle check and
  /// delete the native object twice.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_FeatureMapParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Suppressing finalization after an explicit Dispose keeps the finalizer from running
      // Dispose again.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.FeatureMapParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint Value() {
    uint ret = TeldevelCmHipApiPINVOKE.FeatureMapParamSet_Value(swigCPtr);
    return ret;
  }

}

}
