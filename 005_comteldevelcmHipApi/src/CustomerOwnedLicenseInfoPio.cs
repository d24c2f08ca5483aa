// CustomerOwnedLicenseInfoPio.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): construction and disposal, the only members its callers use.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Product item option with customer-owned license information.
/// </summary>
public class CustomerOwnedLicenseInfoPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal CustomerOwnedLicenseInfoPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CustomerOwnedLicenseInfoPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~CustomerOwnedLicenseInfoPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CustomerOwnedLicenseInfoPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
