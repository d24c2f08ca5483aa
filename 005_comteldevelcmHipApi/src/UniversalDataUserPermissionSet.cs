/*
 * Reads a native set of user permissions as three separate UniversalDataPermission values, reached
 * through Read, Write and Use. Each accessor passes the stored handle to its own native function
 * and wraps the result without ownership, so disposing those wrappers does not free the native
 * permission. Dispose deletes the set only when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataUserPermissionSet : InterfaceObject {
  private HandleRef swigCPtr;

  internal UniversalDataUserPermissionSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataUserPermissionSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataUserPermissionSet() {
    Dispose();
  }

  public override void Dispose() {
    // The lock keeps the finalizer and an explicit Dispose call from deleting the native set at
    // the same time.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataUserPermissionSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataPermission Read() {
    // A zero native pointer gives null, so each of the three accessors needs a null check before
    // use.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionSet_Read(swigCPtr);
    UniversalDataPermission ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPermission(cPtr, false);
    return ret;
  }

  public virtual UniversalDataPermission Write() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionSet_Write(swigCPtr);
    UniversalDataPermission ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPermission(cPtr, false);
    return ret;
  }

  public virtual UniversalDataPermission Use() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionSet_Use(swigCPtr);
    UniversalDataPermission ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPermission(cPtr, false);
    return ret;
  }

} 

}
