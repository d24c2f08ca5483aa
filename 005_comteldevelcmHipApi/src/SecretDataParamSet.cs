/*
 * Wraps a native secret data parameter object derived from PioParamSet. It keeps its own pointer
 * next to the upcast pointer handed to the base, and reads the data, the random flag, the size,
 * the class type and the extended type through P/Invoke.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class SecretDataParamSet : PioParamSet {
  private HandleRef swigCPtr;
  
  /// <summary>
  /// The base gets the pointer converted by the upcast call, while this class keeps the original
  /// for its own entry points.
  /// </summary>
  internal SecretDataParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.SecretDataParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(SecretDataParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SecretDataParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // swigCMemOwn is the inherited flag, and clearing it here means base.Dispose sees it as
        // false after this delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_SecretDataParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.SecretDataParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public override byte ExtendedType() {
    return TeldevelCmHipApiPINVOKE.SecretDataParamSet_ExtendedType(swigCPtr);
  }

  public virtual CmByteArray Data() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.SecretDataParamSet_Data(swigCPtr), false);
    return ret;
  }

  public virtual bool IsRandomData() {
    bool ret = TeldevelCmHipApiPINVOKE.SecretDataParamSet_IsRandomData(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.SecretDataParamSet_Size(swigCPtr);
    return ret;
  }
}

}
