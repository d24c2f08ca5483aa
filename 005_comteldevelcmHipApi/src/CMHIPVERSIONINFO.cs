// CMHIPVERSIONINFO.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): the members that 005's wrappers and the licence reader call.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Native version record that TeldevelCmHipApi.CmHipGetVersion fills.
/// </summary>
public class CMHIPVERSIONINFO : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CMHIPVERSIONINFO(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CMHIPVERSIONINFO obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CMHIPVERSIONINFO() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CMHIPVERSIONINFO(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
