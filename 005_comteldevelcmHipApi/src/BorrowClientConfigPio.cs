/*
 * Wraps a native product item option and exposes its client-borrowing settings. Each accessor
 * passes the stored handle to a native function and returns the result. The constructor hands an
 * upcast pointer to the ProductItemOption base, and Dispose releases the native object only if
 * this wrapper owns it before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowClientConfigPio : ProductItemOption {
  /// <summary>
  /// The handle keeps this wrapper reachable for the length of each native call, so the finalizer
  /// cannot free the object mid-call.
  /// </summary>
  private HandleRef swigCPtr;

  internal BorrowClientConfigPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowClientConfigPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowClientConfigPio() {
    Dispose();
  }

  public override void Dispose() {
    // Locking on the instance serializes concurrent Dispose calls, so only one of them can see
    // ownership still set.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared first so that any later Dispose skips the delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowClientConfigPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Once disposed explicitly, the finalizer is no longer needed; when running from the
      // finalizer this call has no further effect.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CopyProtectionSystemId CopyProtSystemServer() {
    // The cast does not check that the native value is a defined member of the enum.
    CopyProtectionSystemId ret = (CopyProtectionSystemId)TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_CopyProtSystemServer(swigCPtr);
    return ret;
  }

  public virtual int EnableBlockIndex() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_EnableBlockIndex(swigCPtr);
    return ret;
  }

  public virtual uint FirmCodeServer() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_FirmCodeServer(swigCPtr);
    return ret;
  }

  public virtual uint ProductCodeServer() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_ProductCodeServer(swigCPtr);
    return ret;
  }

  public virtual CmByteArray ServerId() {
    // Ownership false means disposing the returned array leaves the native data alone.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.BorrowClientConfigPio_ServerId(swigCPtr), false);
    return ret;
  }

}

}
