/*
 * Gives read access to a native list of integer references. Every call forwards the handle to a
 * native entry point. The constructor gives the upcast pointer to InterfaceObject and keeps its
 * own typed pointer. Dispose deletes the list only if this wrapper owns it, then calls the base
 * Dispose.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPasswordRefList : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The InterfaceObject base tracks the upcast pointer and the ownership flag. swigCPtr keeps the
  /// pointer typed for this list's native calls.
  /// </summary>
  internal UniversalDataPasswordRefList(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataPasswordRefList_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPasswordRefList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPasswordRefList() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPasswordRefList(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordRefList_GetClassType(swigCPtr);
    return ret;
  }

  public virtual int At(int idx) {
    // Passes idx straight to native code with no managed bounds check against Size.
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordRefList_At(swigCPtr, idx);
    return ret;
  }

  public virtual bool Contains(int idxUniversalData) {
    // Takes a stored value, not a position, unlike At.
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordRefList_Contains(swigCPtr, idxUniversalData);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordRefList_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    // Read from the native list on each call rather than cached, so it reflects the current native
    // state.
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordRefList_Size(swigCPtr);
    return ret;
  }

}

}
