// EnableBlock.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): construction and disposal, the only members its callers use.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Base of the enable block wrappers; SimplePinEnableBlock and TimePinEnableBlock upcast to it.
/// </summary>
public class EnableBlock : InterfaceObject {
  private HandleRef swigCPtr;

  internal EnableBlock(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.EnableBlock_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~EnableBlock() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_EnableBlock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
