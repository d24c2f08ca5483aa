// CmFirmItemProgrammer.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): construction and disposal, the only members its callers use.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Firm item programmer of a ProgrammingEngine, borrowed from the engine.
/// </summary>
public class CmFirmItemProgrammer : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmFirmItemProgrammer(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmFirmItemProgrammer_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~CmFirmItemProgrammer() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmFirmItemProgrammer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
