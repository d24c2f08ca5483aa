/*
 * Wraps a native time PIN enable block derived from EnableBlock and reads its disable time, its
 * text and its time-limit flag through P/Invoke. Values come back as fresh wrappers built with
 * ownership false.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class TimePinEnableBlock : EnableBlock {
  private HandleRef swigCPtr;
  
  internal TimePinEnableBlock(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.TimePinEnableBlock_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(TimePinEnableBlock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TimePinEnableBlock() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The delete goes through this class's own entry point, and then base.Dispose runs with
        // the shared ownership flag already false.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_TimePinEnableBlock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.TimePinEnableBlock_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmDateTime DisableTime() {
    // A new CmDateTime wrapper with ownership false is built around the returned pointer on each
    // call.
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.TimePinEnableBlock_DisableTime(swigCPtr), false);
    return ret;
  }

  public virtual CmString Text() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.TimePinEnableBlock_Text(swigCPtr), false);
    return ret;
  }

  public virtual bool HasTimeLimit() {
    bool ret = TeldevelCmHipApiPINVOKE.TimePinEnableBlock_HasTimeLimit(swigCPtr);
    return ret;
  }
}

}
