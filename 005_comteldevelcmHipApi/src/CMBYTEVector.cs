// CMBYTEVector.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): the members that 005's wrappers and the licence reader call.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Native byte vector that CmByteArray reads into or fills from.
/// </summary>
public class CMBYTEVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CMBYTEVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CMBYTEVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CMBYTEVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CMBYTEVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
