// CMULONGVector.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): the members that 005's wrappers and the licence reader call.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Native vector of unsigned longs (firm codes) for CmBoxProgrammer.CreateRemoteContext.
/// </summary>
public class CMULONGVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CMULONGVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CMULONGVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CMULONGVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CMULONGVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
