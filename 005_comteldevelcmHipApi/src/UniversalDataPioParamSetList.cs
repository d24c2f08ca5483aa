/*
 * Gives managed code a read-only view of a native list of UniversalDataPioParamSet objects. Each
 * method passes the stored handle through TeldevelCmHipApiPINVOKE and converts the native result.
 * Elements come back as wrappers that do not own their native memory. Dispose deletes the native
 * list only when this wrapper owns it, then clears the handle and hands over to the base class.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPioParamSetList : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class gets the pointer returned by the upcast call, while this field keeps cPtr for
  /// this type's own native calls.
  /// </summary>
  internal UniversalDataPioParamSetList(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataPioParamSetList_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPioParamSetList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPioParamSetList() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPioParamSetList(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSetList_GetClassType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataPioParamSet At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSetList_At(swigCPtr, idx);
    UniversalDataPioParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPioParamSet(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSetList_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPioParamSetList_Size(swigCPtr);
    return ret;
  }

} 

}
