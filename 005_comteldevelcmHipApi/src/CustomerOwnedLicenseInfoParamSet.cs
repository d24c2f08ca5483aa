// CustomerOwnedLicenseInfoParamSet.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): construction and disposal, the only members its callers use.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Parameters of a customer-owned license information option.
/// </summary>
public class CustomerOwnedLicenseInfoParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal CustomerOwnedLicenseInfoParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CustomerOwnedLicenseInfoParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~CustomerOwnedLicenseInfoParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CustomerOwnedLicenseInfoParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
