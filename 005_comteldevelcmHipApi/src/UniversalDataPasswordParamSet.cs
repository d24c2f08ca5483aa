/*
 * Wraps a native parameter set that holds a byte array and a password string. Each value has a
 * native flag that reports whether it has been set. The public constructors create owned native
 * objects. Getters return borrowed wrappers. Setters rethrow any exception the native side queued
 * during the call.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPasswordParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native object. It is cleared first so the finalizer cannot
  /// delete a second time.
  /// </summary>
  protected bool swigCMemOwn;

  internal UniversalDataPasswordParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPasswordParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPasswordParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPasswordParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// This returns null on failure. The wrapper takes ownership of the clone.
  /// </summary>
  public UniversalDataPasswordParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_Clone(swigCPtr);
    UniversalDataPasswordParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPasswordParamSet(cPtr, true);
    return ret;
  }

  public UniversalDataPasswordParamSet() : this(TeldevelCmHipApiPINVOKE.new_UniversalDataPasswordParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// A null source is passed as a zero handle. A native copy failure is thrown from this
  /// constructor after the base allocation has run.
  /// </summary>
  public UniversalDataPasswordParamSet(UniversalDataPasswordParamSet passwordPars) : this(TeldevelCmHipApiPINVOKE.new_UniversalDataPasswordParamSet__SWIG_1(UniversalDataPasswordParamSet.getCPtr(passwordPars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public CmByteArray Data() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_Data(swigCPtr), false);
    return ret;
  }

  public CmString Password() {
    // Wrapped with ownership false, so the returned string does not free the stored password when
    // disposed.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_Password(swigCPtr), false);
    return ret;
  }

  public bool IsDataSet() {
    // Returns the native flag itself. Data can still return a wrapper when this is false.
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_IsDataSet(swigCPtr);
    return ret;
  }

  public bool IsPasswordSet() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_IsPasswordSet(swigCPtr);
    return ret;
  }

  public int SetData(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_SetData(swigCPtr, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetPassword(CmString cmstrPassword) {
    // The password is passed by handle, not by value, and a null CmString becomes a zero handle.
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_SetPassword(swigCPtr, CmString.getCPtr(cmstrPassword));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reset() {
    // A native call with no result or exception check.
    TeldevelCmHipApiPINVOKE.UniversalDataPasswordParamSet_Reset(swigCPtr);
  }

}

}
