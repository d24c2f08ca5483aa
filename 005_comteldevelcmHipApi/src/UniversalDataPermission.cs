/*
 * Wraps a native permission object that pairs a permission value with a list of password
 * references. The list comes back as a borrowed wrapper and the value is cast to an enum. Disposal
 * follows the owned-or-borrowed pattern and chains to InterfaceObject.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPermission : InterfaceObject {
  private HandleRef swigCPtr;

  internal UniversalDataPermission(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataPermission_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPermission obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPermission() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPermission(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPermission_GetClassType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataPasswordRefList PasswordReferences() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPermission_PasswordReferences(swigCPtr);
    // Zero pointer gives null. Otherwise the list is borrowed, so disposing it never deletes the
    // permission's native list.
    UniversalDataPasswordRefList ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPasswordRefList(cPtr, false);
    return ret;
  }

  public virtual UniversalDataPermissionId PermissionValue() {
    // Cast without validation, so an unexpected native int becomes an unnamed enum value.
    UniversalDataPermissionId ret = (UniversalDataPermissionId)TeldevelCmHipApiPINVOKE.UniversalDataPermission_PermissionValue(swigCPtr);
    return ret;
  }

}

}
