/*
 * Exposes a native parameter set holding a byte array and a password, with flags telling whether
 * each was set. Each accessor passes the stored handle to an interop call and wraps the result.
 * The Data and Password wrappers are created as non-owning, so disposing them leaves the native
 * values in place.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class EnablingAccessCodeParamSet : InterfaceObject {
  private HandleRef swigCPtr;

  internal EnablingAccessCodeParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.EnablingAccessCodeParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(EnablingAccessCodeParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~EnablingAccessCodeParamSet() {
    Dispose();
  }

  /// <summary>
  /// Frees the native object only when this wrapper owns it, then hands off to the base class for
  /// its own handle.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_EnablingAccessCodeParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.EnablingAccessCodeParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wraps the returned pointer without a zero check, unlike the table lookups that map a zero
  /// pointer to null.
  /// </summary>
  public virtual CmByteArray Data() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.EnablingAccessCodeParamSet_Data(swigCPtr), false);
    return ret;
  }

  public virtual CmString Password() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.EnablingAccessCodeParamSet_Password(swigCPtr), false);
    return ret;
  }

  public virtual bool IsDataSet() {
    bool ret = TeldevelCmHipApiPINVOKE.EnablingAccessCodeParamSet_IsDataSet(swigCPtr);
    return ret;
  }

  public virtual bool IsPasswordSet() {
    bool ret = TeldevelCmHipApiPINVOKE.EnablingAccessCodeParamSet_IsPasswordSet(swigCPtr);
    return ret;
  }

}

}
