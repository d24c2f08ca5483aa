/*
 * Wraps a native list of CmAct identifiers that can be queried by index, matched against a given
 * identifier, and checked for size, empty and full state. No managed method here adds entries.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class CmActIdList : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmActIdList(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmActIdList_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActIdList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmActIdList() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActIdList(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmActIdList_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// idx is passed to native code with no managed range check, and the result is wrapped with
  /// ownership false.
  /// </summary>
  public virtual CmString At(int idx) {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActIdList_At(swigCPtr, idx), false);
    return ret;
  }

  /// <summary>
  /// This is the only method here that takes an argument, so it is the only one that checks for a
  /// native exception queued during the call and throws it.
  /// </summary>
  public virtual bool IsMatchedByEntry(CmString cmstrCmActId) {
    bool ret = TeldevelCmHipApiPINVOKE.CmActIdList_IsMatchedByEntry(swigCPtr, CmString.getCPtr(cmstrCmActId));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActIdList_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual bool IsFull() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActIdList_IsFull(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returned as int, the same type At takes as its index.
  /// </summary>
  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.CmActIdList_Size(swigCPtr);
    return ret;
  }

}

}
