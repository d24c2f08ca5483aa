/*
 * Wraps a native RSA key parameter object through a pointer held in a HandleRef, and every getter
 * and setter forwards to an entry point on TeldevelCmHipApiPINVOKE. Instances built by the public
 * constructors or by Clone own their native object. Dispose, called directly or from the
 * finalizer, deletes it at most once. Calls that take wrapper arguments check for a pending native
 * exception afterwards and rethrow it.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class RsaKeyParamSet : IDisposable {
  /// <summary>
  /// HandleRef ties the wrapper to the pointer, so the wrapper is not collected while a native call
  /// that uses it is running.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must delete the native object. It is protected, so subclasses can
  /// read and clear it.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal RsaKeyParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(RsaKeyParamSet obj) {
    // A null wrapper maps to a zero handle, so a null argument reaches native code as a null
    // pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RsaKeyParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_RsaKeyParamSet(swigCPtr);
        }
        // Zeroing the handle makes every later Dispose skip the native call, even for a wrapper
        // that never owned its pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public RsaKeyParamSet Clone() {
    // The clone is wrapped with ownership true, so disposing it frees the native copy; a
    // zero pointer yields null.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_Clone(swigCPtr);
    RsaKeyParamSet ret = (cPtr == IntPtr.Zero) ? null : new RsaKeyParamSet(cPtr, true);
    return ret;
  }

  public RsaKeyParamSet() : this(TeldevelCmHipApiPINVOKE.new_RsaKeyParamSet__SWIG_0(), true) {
  }

  public RsaKeyParamSet(RsaKeyParamSet rsaKeyPars) : this(TeldevelCmHipApiPINVOKE.new_RsaKeyParamSet__SWIG_1(RsaKeyParamSet.getCPtr(rsaKeyPars)), true) {
    // If native code recorded an exception, it is rethrown here, after the chained constructor has
    // already built an owning wrapper.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public CmByteArray Exponent() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.RsaKeyParamSet_Exponent(swigCPtr), false);
    return ret;
  }

  public CmByteArray PrimeP() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.RsaKeyParamSet_PrimeP(swigCPtr), false);
    return ret;
  }

  public CmByteArray PrimeQ() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.RsaKeyParamSet_PrimeQ(swigCPtr), false);
    return ret;
  }

  public RsaKeyLength KeyLength() {
    // The native int is cast straight to the enum, so a value with no named member still comes
    // through as that number.
    RsaKeyLength ret = (RsaKeyLength)TeldevelCmHipApiPINVOKE.RsaKeyParamSet_KeyLength(swigCPtr);
    return ret;
  }

  public bool IsRandomKeyGeneration() {
    bool ret = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_IsRandomKeyGeneration(swigCPtr);
    return ret;
  }

  public bool IsUserDefinedKeySet() {
    bool ret = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_IsUserDefinedKeySet(swigCPtr);
    return ret;
  }

  public int SetKeyLength(RsaKeyLength keyLength) {
    int ret = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_SetKeyLength(swigCPtr, (int)keyLength);
    return ret;
  }

  public int SetKeys(CmByteArray cmbaExponent_LE, CmByteArray cmbaPrimeP_LE, CmByteArray cmbaPrimeQ_LE) {
    int ret = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_SetKeys(swigCPtr, CmByteArray.getCPtr(cmbaExponent_LE), CmByteArray.getCPtr(cmbaPrimeP_LE), CmByteArray.getCPtr(cmbaPrimeQ_LE));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetRandomKeyGeneration() {
    int ret = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_SetRandomKeyGeneration(swigCPtr);
    return ret;
  }

  public int SetRandomKeyGenerationByExponent(CmByteArray cmbaExponent_LE) {
    int ret = TeldevelCmHipApiPINVOKE.RsaKeyParamSet_SetRandomKeyGenerationByExponent(swigCPtr, CmByteArray.getCPtr(cmbaExponent_LE));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.RsaKeyParamSet_Reset(swigCPtr);
  }
}
}
