/*
 * Wraps a native text parameter set derived from PioParamSet, reads its class type and text
 * through P/Invoke, and frees it once on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class TextPioParamSet : PioParamSet {
  private HandleRef swigCPtr;
  
  /// <summary>
  /// The base class receives the upcast pointer, while the original pointer stays here for this
  /// class's delete, class type and text calls.
  /// </summary>
  internal TextPioParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.TextPioParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(TextPioParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TextPioParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_TextPioParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.TextPioParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmString Text() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.TextPioParamSet_Text(swigCPtr), false);
    // Each call returns a fresh CmString wrapper built with ownership false.
    return ret;
  }
}

}
