/*
 * Wraps a native parameter-set object and reads its server-side values through native calls that
 * each take the stored handle. The constructor hands an upcast pointer to the PioParamSet base and
 * keeps the original pointer here. Dispose frees the native object only when this wrapper owns it,
 * then lets the base clean up.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowClientConfigParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base is given the pointer converted to its own type, while this class keeps the original
  /// pointer for its own accessors.
  /// </summary>
  internal BorrowClientConfigParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowClientConfigParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(BorrowClientConfigParamSet obj) {
    // A null wrapper becomes a zero pointer, so callers can pass null through to native code
    // instead of dereferencing it.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowClientConfigParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the delete, so a second Dispose, or the finalizer after an
        // explicit call, cannot free the object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowClientConfigParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CopyProtectionSystemId CopyProtSystemServer() {
    // The native integer is cast straight to the enum, so a value with no matching member still
    // comes through unchanged.
    CopyProtectionSystemId ret = (CopyProtectionSystemId)TeldevelCmHipApiPINVOKE.BorrowClientConfigParamSet_CopyProtSystemServer(swigCPtr);
    return ret;
  }

  public virtual uint FirmCodeServer() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigParamSet_FirmCodeServer(swigCPtr);
    return ret;
  }

  public virtual uint ProductCodeServer() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowClientConfigParamSet_ProductCodeServer(swigCPtr);
    return ret;
  }

  public virtual CmByteArray ServerId() {
    // The returned wrapper is built with ownership false, so disposing it frees no native memory.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.BorrowClientConfigParamSet_ServerId(swigCPtr), false);
    return ret;
  }

}

}
