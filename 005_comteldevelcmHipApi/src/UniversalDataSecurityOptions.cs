/*
 * Reads native security options for universal data: a raw protection value and a set of user
 * permissions. Calls go through TeldevelCmHipApiPINVOKE with the stored handle, and Dispose
 * deletes the native object only when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataSecurityOptions : InterfaceObject {
  private HandleRef swigCPtr;

  internal UniversalDataSecurityOptions(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptions_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataSecurityOptions obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataSecurityOptions() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataSecurityOptions(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptions_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The unsigned value is returned as the native side gives it; no flag type is applied, so
  /// callers decode the bits.
  /// </summary>
  public virtual uint ProtectionOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptions_ProtectionOptions(swigCPtr);
    return ret;
  }

  public virtual UniversalDataUserPermissionSet UserPermissions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptions_UserPermissions(swigCPtr);
    // The permission set is wrapped without ownership, so disposing it leaves the native set in
    // place; a zero pointer gives null.
    UniversalDataUserPermissionSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataUserPermissionSet(cPtr, false);
    return ret;
  }

} 

}
