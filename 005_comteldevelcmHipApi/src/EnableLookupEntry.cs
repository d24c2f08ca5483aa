/*
 * Wraps an unmanaged enable lookup entry pointer as an InterfaceObject and exposes its data
 * read-only. Each accessor passes the held HandleRef to a TeldevelCmHipApiPINVOKE function and
 * returns the result, casting level codes to EnablingLevel. Native memory is deleted on Dispose
 * only when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class EnableLookupEntry : InterfaceObject {
  private HandleRef swigCPtr;

  internal EnableLookupEntry(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.EnableLookupEntry_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(EnableLookupEntry obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~EnableLookupEntry() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before deletion, so a repeated Dispose, including one from the
        // finalizer, cannot delete twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_EnableLookupEntry(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// The values are not contiguous (0, 1, 3, 5, 7). DisableLevel and EnableLevel cast the returned
  /// integer without checking, so any other code becomes an unnamed enum value.
  /// </summary>
  public enum EnablingLevel {
    eLocate = 0,
    eRead = 1,
    eEncrypt = 3,
    eUnitUse = 5,
    eModify = 7
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.EnableLookupEntry_GetClassType(swigCPtr);
    return ret;
  }

  public virtual EnableLookupEntry.EnablingLevel DisableLevel() {
    EnableLookupEntry.EnablingLevel ret = (EnableLookupEntry.EnablingLevel)TeldevelCmHipApiPINVOKE.EnableLookupEntry_DisableLevel(swigCPtr);
    return ret;
  }

  public virtual EnableLookupEntry.EnablingLevel EnableLevel() {
    EnableLookupEntry.EnablingLevel ret = (EnableLookupEntry.EnablingLevel)TeldevelCmHipApiPINVOKE.EnableLookupEntry_EnableLevel(swigCPtr);
    return ret;
  }

  public virtual int BlockIndex() {
    int ret = TeldevelCmHipApiPINVOKE.EnableLookupEntry_BlockIndex(swigCPtr);
    return ret;
  }

  public virtual bool IsRefToImplicitFirmItem() {
    bool ret = TeldevelCmHipApiPINVOKE.EnableLookupEntry_IsRefToImplicitFirmItem(swigCPtr);
    return ret;
  }

  public virtual bool IsRequired() {
    bool ret = TeldevelCmHipApiPINVOKE.EnableLookupEntry_IsRequired(swigCPtr);
    return ret;
  }
}

}
