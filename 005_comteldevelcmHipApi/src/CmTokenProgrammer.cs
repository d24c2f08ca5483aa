/*
 * Wraps a native token programmer that adds and deletes PKCS#11 token infrastructure for a given
 * mask and serial code. It follows the same handle and Dispose pattern as the other
 * InterfaceObject wrappers. Adding takes a Pkcs11TokenParamSet handle and rethrows queued native
 * exceptions. Deleting takes a firm code and only value arguments, so no exception check follows
 * it.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmTokenProgrammer : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmTokenProgrammer(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmTokenProgrammer_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmTokenProgrammer obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmTokenProgrammer() {
    Dispose();
  }

  public override void Dispose() {
    // Repeatable under the lock: the ownership flag is cleared before the delete, and the handle
    // is zeroed so a second call or the finalizer skips it.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmTokenProgrammer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmTokenProgrammer_GetClassType(swigCPtr);
    return ret;
  }

  public virtual int AddPkcs11TokenInfrastructure(ushort usMaskCode, uint ulSerialCode, Pkcs11TokenParamSet pkcs11pars) {
    // A null pkcs11pars is passed as a zero handle.
    int ret = TeldevelCmHipApiPINVOKE.CmTokenProgrammer_AddPkcs11TokenInfrastructure(swigCPtr, usMaskCode, ulSerialCode, Pkcs11TokenParamSet.getCPtr(pkcs11pars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int DeletePkcs11TokenInfrastructure(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, bool fItemsMustExist) {
    // The overload without fItemsMustExist calls its own native entry rather than passing a value
    // for it.
    int ret = TeldevelCmHipApiPINVOKE.CmTokenProgrammer_DeletePkcs11TokenInfrastructure__SWIG_0(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, fItemsMustExist);
    return ret;
  }

  public virtual int DeletePkcs11TokenInfrastructure(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmTokenProgrammer_DeletePkcs11TokenInfrastructure__SWIG_1(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode);
    return ret;
  }

}

}
