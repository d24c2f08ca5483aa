/*
 * Wraps a native product-item programmer so managed code can add, update and delete product items
 * and decrypt hidden data through TeldevelCmHipApiPINVOKE. Each method passes the stored native
 * handle and its arguments to one native entry point and returns the native int result unchanged.
 * Wrapper arguments become native handles through their getCPtr. Calls that take such an argument
 * rethrow any exception the native side queued. After Dispose the handle is zero, so any later
 * call passes a zero handle to the native function.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmProductItemProgrammer : InterfaceObject {
  /// <summary>
  /// Handle to this derived native object; the base class keeps its own handle, which is why
  /// Dispose clears this one and then calls base.Dispose.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer converted to the base type, while this class keeps the original
  /// pointer for its own calls; cMemoryOwn decides whether Dispose deletes the native object.
  /// </summary>
  internal CmProductItemProgrammer(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmProductItemProgrammer obj) {
    // A null wrapper becomes a zero handle, so callers can pass null straight into native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmProductItemProgrammer() {
    Dispose();
  }

  public override void Dispose() {
    // The lock makes this repeatable. The first call zeroes the handle, so a second call or the
    // finalizer skips the delete. The inherited ownership flag is cleared before the delete, so
    // the native object is freed only once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmProductItemProgrammer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_GetClassType(swigCPtr);
    return ret;
  }

  public virtual int Add(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, ProductItemParamSet pipars) {
    // A null pipars is sent as a zero handle; if the native call queued an exception, the next
    // line throws it instead of returning ret.
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_Add(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ProductItemParamSet.getCPtr(pipars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int Update(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, ProductItemParamSet pipars, bool fAutomaticAdd) {
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_Update__SWIG_0(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ProductItemParamSet.getCPtr(pipars), fAutomaticAdd);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int Update(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, ProductItemParamSet pipars) {
    // Same as the five-argument Update but without fAutomaticAdd; it calls a separate native entry
    // rather than supplying a value for it.
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_Update__SWIG_1(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ProductItemParamSet.getCPtr(pipars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int Delete(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, uint ulProductCode, int nPos) {
    // Only value arguments go over, so no queued exception is checked here or in the other Delete
    // methods without a wrapper argument.
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_Delete__SWIG_0(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ulProductCode, nPos);
    return ret;
  }

  public virtual int Delete(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_Delete__SWIG_1(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ulProductCode);
    return ret;
  }

  public virtual int DeleteByItemReference(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, uint ulProductCode, ushort usItemRef) {
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_DeleteByItemReference(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ulProductCode, usItemRef);
    return ret;
  }

  public virtual int DeleteByFeatureMap(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, uint ulProductCode, uint ulFeatureMap, bool fFullMatch) {
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_DeleteByFeatureMap(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ulProductCode, ulFeatureMap, fFullMatch);
    return ret;
  }

  public virtual int DeleteByProductItemIdentifier(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, uint ulProductCode, CmByteArray cmbaProductItemId) {
    // cmbaProductItemId goes over as a handle; a null array is a zero handle, and a queued native
    // exception is rethrown.
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_DeleteByProductItemIdentifier(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, ulProductCode, CmByteArray.getCPtr(cmbaProductItemId));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int DeleteAll(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_DeleteAll(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode);
    return ret;
  }

  public virtual int DecryptHiddenData(uint ulAccessCode, HiddenDataPio hiddenDataPio) {
    // hiddenDataPio is passed by handle, so the native call works on the caller's object; a null
    // one becomes a zero handle.
    int ret = TeldevelCmHipApiPINVOKE.CmProductItemProgrammer_DecryptHiddenData(swigCPtr, ulAccessCode, HiddenDataPio.getCPtr(hiddenDataPio));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
