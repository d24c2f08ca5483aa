/*
 * Wraps a native table of UniversalDataUserPermissionParamSet entries. Entries are read by
 * position with At or by permission type with Find, and the table is measured with Size and
 * IsEmpty. Entries are returned as wrappers that do not own their native memory, and a zero
 * pointer yields null. Clear changes the native table in place, and Dispose deletes the table only
 * if this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataUserPermissionParamSetTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal UniversalDataUserPermissionParamSetTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataUserPermissionParamSetTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataUserPermissionParamSetTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataUserPermissionParamSetTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataUserPermissionParamSet At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_At(swigCPtr, idx);
    UniversalDataUserPermissionParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataUserPermissionParamSet(cPtr, false);
    return ret;
  }

  public virtual void Clear() {
    // Wrappers obtained earlier from At or Find own nothing, so they do not keep their native
    // entries alive through this call.
    TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_Clear(swigCPtr);
  }

  public virtual UniversalDataUserPermissionParamSet Find(UniversalDataPermissionTypeId uvdPermType) {
    // The permission type is sent as its int value; a zero result, meaning native code returned no
    // entry, gives null.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_Find(swigCPtr, (int)uvdPermType);
    UniversalDataUserPermissionParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataUserPermissionParamSet(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSetTable_Size(swigCPtr);
    return ret;
  }

} 

}
