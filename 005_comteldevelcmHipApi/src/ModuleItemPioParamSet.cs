/*
 * Wraps a native parameter set for a module item option and lets a caller reach the nested
 * module-item programming parameters. The outer object derives from the generic option parameter
 * set. The inner parameters are returned as a non-owning ModuleItemParamSet wrapper that points
 * into the same native data.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ModuleItemPioParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal ModuleItemPioParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ModuleItemPioParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ModuleItemPioParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ModuleItemPioParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ModuleItemPioParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }



  /// <summary>
  /// The type code is read natively, so it reflects the native object's kind rather than the
  /// managed wrapper's.
  /// </summary>
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemPioParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wrapped with ownership false, so disposing the result leaves the native parameters in place. A
  /// zero pointer becomes null.
  /// </summary>
  public virtual ModuleItemParamSet ProgrammingParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPioParamSet_ProgrammingParameters(swigCPtr);
    ModuleItemParamSet ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemParamSet(cPtr, false);
    return ret;
  }

}

}
