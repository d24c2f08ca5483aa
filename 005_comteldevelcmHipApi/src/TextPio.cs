/*
 * Wraps a native text product item option, reads its class type and text through P/Invoke, and
 * deletes the native object once on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class TextPio : ProductItemOption {
  private HandleRef swigCPtr;
  
  internal TextPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.TextPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(TextPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TextPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_TextPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // This runs after the shared ownership flag has been cleared above, so the base sees no
      // ownership left.
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.TextPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmString Text() {
    // Built with ownership false, and a new wrapper is created on every call around the pointer
    // native code returns.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.TextPio_Text(swigCPtr), false);
    return ret;
  }
}

}
