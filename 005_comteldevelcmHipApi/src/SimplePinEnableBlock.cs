/*
 * Wraps a native simple PIN enable block derived from EnableBlock, and adds only its class type to
 * the disposal chain it shares with the base.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class SimplePinEnableBlock : EnableBlock {
  private HandleRef swigCPtr;
  
  /// <summary>
  /// The upcast pointer goes to EnableBlock, and the original pointer stays here for this class's
  /// own delete and class type calls.
  /// </summary>
  internal SimplePinEnableBlock(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.SimplePinEnableBlock_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(SimplePinEnableBlock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SimplePinEnableBlock() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_SimplePinEnableBlock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinEnableBlock_GetClassType(swigCPtr);
    return ret;
  }
}

}
