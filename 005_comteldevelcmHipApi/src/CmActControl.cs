/*
 * Gives managed code access to a native activation-control object. Each method passes this
 * wrapper's pointer and its arguments to a native entry point and returns the native result.
 * Methods that take CmString or CmByteArray arguments check for an exception queued by the native
 * call and throw it before returning. Pointer results become non-owning wrappers, or null.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class CmActControl : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer upcast to its own native type, while swigCPtr keeps this
  /// type's pointer for the calls below.
  /// </summary>
  internal CmActControl(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmActControl_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActControl obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmActControl() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActControl(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmActControl_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The key is written into the cmstrActivationKey argument, and the int is the native status. If
  /// a native exception was queued during the call, it is thrown instead.
  /// </summary>
  public virtual int CalculateActivationKey(uint ulFirmCode, CmString cmstrProductIdMajor, CmString cmstrInstallationId, CmString cmstrActivationKey) {
    int ret = TeldevelCmHipApiPINVOKE.CmActControl_CalculateActivationKey(swigCPtr, ulFirmCode, CmString.getCPtr(cmstrProductIdMajor), CmString.getCPtr(cmstrInstallationId), CmString.getCPtr(cmstrActivationKey));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The mask code and serial code come back through the out parameters, and the int is the native
  /// status.
  /// </summary>
  public virtual int SplitActivationCode(CmString cmstrActivationCode, out ushort usMaskCode, out uint ulSerialCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmActControl_SplitActivationCode(swigCPtr, CmString.getCPtr(cmstrActivationCode), out usMaskCode, out ulSerialCode);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int SplitInstallationId(CmString cmstrInstallationId, CmByteArray cmbaClientSecKey, out uint ulTelephoneId, out uint ulGeneration) {
    int ret = TeldevelCmHipApiPINVOKE.CmActControl_SplitInstallationId(swigCPtr, CmString.getCPtr(cmstrInstallationId), CmByteArray.getCPtr(cmbaClientSecKey), out ulTelephoneId, out ulGeneration);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A zero native pointer gives null; otherwise the CmBox wrapper is created with ownership false.
  /// </summary>
  public virtual CmBox BoxMemory() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActControl_BoxMemory(swigCPtr);
    CmBox ret = (cPtr == IntPtr.Zero) ? null : new CmBox(cPtr, false);
    return ret;
  }

  public virtual bool IsBoxMemoryAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActControl_IsBoxMemoryAvailable(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native int is cast straight to CmActCtrlModeId, so a value with no named member passes
  /// through unchanged.
  /// </summary>
  public virtual CmActCtrlModeId Mode() {
    CmActCtrlModeId ret = (CmActCtrlModeId)TeldevelCmHipApiPINVOKE.CmActControl_Mode(swigCPtr);
    return ret;
  }

}

}
