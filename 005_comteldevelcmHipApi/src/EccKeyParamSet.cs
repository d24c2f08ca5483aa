// EccKeyParamSet.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): the members that 005's wrappers and the licence reader call.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Standalone native wrapper of ECC key settings, like AesKeyParamSet and RsaKeyParamSet.
/// </summary>
public class EccKeyParamSet : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal EccKeyParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(EccKeyParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~EccKeyParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_EccKeyParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
