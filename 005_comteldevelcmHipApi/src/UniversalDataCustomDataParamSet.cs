/*
 * Wraps a native parameter set that holds custom data as a byte array. It has no managed base, so
 * it keeps its own ownership flag. Objects made by the public constructors or by Clone own their
 * native object and delete it on Dispose. Objects made through the internal constructor with false
 * only borrow it. SetData and the copy constructor check for an exception the native side queued
 * and rethrow it as a managed one.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataCustomDataParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when Dispose must delete the native object. It is cleared before the delete so a repeated
  /// Dispose or the finalizer does not delete twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal UniversalDataCustomDataParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataCustomDataParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataCustomDataParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataCustomDataParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// This returns null when the native clone fails. The wrapper is created with ownership true, so
  /// disposing it deletes the clone.
  /// </summary>
  public UniversalDataCustomDataParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataCustomDataParamSet_Clone(swigCPtr);
    UniversalDataCustomDataParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataCustomDataParamSet(cPtr, true);
    return ret;
  }

  public UniversalDataCustomDataParamSet() : this(TeldevelCmHipApiPINVOKE.new_UniversalDataCustomDataParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// A null source becomes a zero handle through getCPtr. The pending-exception check after the
  /// native copy makes a failure surface as an exception from this constructor.
  /// </summary>
  public UniversalDataCustomDataParamSet(UniversalDataCustomDataParamSet customDataPars) : this(TeldevelCmHipApiPINVOKE.new_UniversalDataCustomDataParamSet__SWIG_1(UniversalDataCustomDataParamSet.getCPtr(customDataPars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public CmByteArray Data() {
    // The array is wrapped with ownership false, so disposing it never frees the data held inside
    // this set.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.UniversalDataCustomDataParamSet_Data(swigCPtr), false);
    return ret;
  }

  public int SetData(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataCustomDataParamSet_SetData(swigCPtr, CmByteArray.getCPtr(cmbaData));
    // Checked only after the int result has come back, so the native result is discarded when an
    // exception was queued.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.UniversalDataCustomDataParamSet_Reset(swigCPtr);
  }

}

}
