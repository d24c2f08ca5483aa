/*
 * Exposes a native table of UniversalDataPio entries to managed code, by position through At or by
 * a universal-data index through FindByUniversalDataIndex. Both lookups turn a zero native pointer
 * into null and otherwise wrap the entry without ownership, so the wrappers do not release the
 * entries' native memory. Dispose frees the table itself only if this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPioTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal UniversalDataPioTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataPioTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPioTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPioTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // After the first Dispose the handle is zero, so later calls skip the delete and only reach
      // the base Dispose again.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPioTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPioTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataPio FindByUniversalDataIndex(int idxUniversalData) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPioTable_FindByUniversalDataIndex(swigCPtr, idxUniversalData);
    UniversalDataPio ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPio(cPtr, false);
    return ret;
  }

  public virtual UniversalDataPio At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPioTable_At(swigCPtr, idx);
    UniversalDataPio ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPio(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataPioTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPioTable_Size(swigCPtr);
    return ret;
  }

} 

}
