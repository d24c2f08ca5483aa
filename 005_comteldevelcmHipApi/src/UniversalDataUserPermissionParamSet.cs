/*
 * Reads one native user-permission entry: the permission type, the permission value and the
 * password references attached to it. Each getter forwards the stored handle through
 * TeldevelCmHipApiPINVOKE. The password list comes back as a non-owning wrapper, and Dispose
 * deletes the entry only when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataUserPermissionParamSet : InterfaceObject {
  private HandleRef swigCPtr;

  internal UniversalDataUserPermissionParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataUserPermissionParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataUserPermissionParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataUserPermissionParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A zero native pointer gives null; otherwise the list is wrapped without ownership, so
  /// disposing it does not free the native list.
  /// </summary>
  public virtual UniversalDataPasswordRefList PasswordReferences() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSet_PasswordReferences(swigCPtr);
    UniversalDataPasswordRefList ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPasswordRefList(cPtr, false);
    return ret;
  }

  public virtual UniversalDataPermissionTypeId PermissionType() {
    // The native int is cast straight to the enum; C# does not check the cast, so a value with no
    // named member passes through unchanged.
    UniversalDataPermissionTypeId ret = (UniversalDataPermissionTypeId)TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSet_PermissionType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataPermissionId PermissionValue() {
    UniversalDataPermissionId ret = (UniversalDataPermissionId)TeldevelCmHipApiPINVOKE.UniversalDataUserPermissionParamSet_PermissionValue(swigCPtr);
    return ret;
  }

} 

}
