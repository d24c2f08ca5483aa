/*
 * Wraps a native parameter set that groups an index with optional AES, RSA, ECC, custom-data,
 * password and security-option parameter sets. Getters return nested wrappers that borrow native
 * memory, or null when the native pointer is zero. Setters forward the wrapped handle of the
 * argument and rethrow any exception the native side queued. PropertyId names each part for
 * IsParameterSet and ResetParameter, which pass it to native code as an int.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True for objects from the public constructors and Clone, which delete the native object on
  /// Dispose. Nested parameter sets never set it.
  /// </summary>
  protected bool swigCMemOwn;

  internal UniversalDataParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataParamSet() {
    Dispose();
  }

  /// <summary>
  /// Locking on the instance stops Dispose and the finalizer from both deleting. The handle is
  /// zeroed whether or not it was owned.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Values run from 1, so eAesParameters is 2 and eSecurityOptionParameters is 7. They are passed
  /// to native calls by these numbers, so reordering members changes which part is addressed.
  /// </summary>
  public enum PropertyId {
    eIndex = 1,
    eAesParameters,
    eRsaParameters,
    eEccParameters,
    eCustomDataParameters,
    ePasswordParameters,
    eSecurityOptionParameters
  }

  /// <summary>
  /// This returns null when the native clone fails. The wrapper takes ownership.
  /// </summary>
  public UniversalDataParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_Clone(swigCPtr);
    UniversalDataParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataParamSet(cPtr, true);
    return ret;
  }


  public UniversalDataParamSet() : this(TeldevelCmHipApiPINVOKE.new_UniversalDataParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// Copies through the native side. A null argument is passed as a zero handle, and any error
  /// queued during the copy is thrown here.
  /// </summary>
  public UniversalDataParamSet(UniversalDataParamSet universalDataPars) : this(TeldevelCmHipApiPINVOKE.new_UniversalDataParamSet__SWIG_1(UniversalDataParamSet.getCPtr(universalDataPars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }


  public int Index() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_Index(swigCPtr);
    return ret;
  }

  public AesKeyParamSet AesParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_AesParameters(swigCPtr);
    // The nested set is borrowed with ownership false, so disposing the returned wrapper does not
    // remove the AES parameters from this set.
    AesKeyParamSet ret = (cPtr == IntPtr.Zero) ? null : new AesKeyParamSet(cPtr, false);
    return ret;
  }

  public RsaKeyParamSet RsaParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_RsaParameters(swigCPtr);
    RsaKeyParamSet ret = (cPtr == IntPtr.Zero) ? null : new RsaKeyParamSet(cPtr, false);
    return ret;
  }

  public EccKeyParamSet EccParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_EccParameters(swigCPtr);
    EccKeyParamSet ret = (cPtr == IntPtr.Zero) ? null : new EccKeyParamSet(cPtr, false);
    return ret;
  }

  public UniversalDataCustomDataParamSet CustomDataParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_CustomDataParameters(swigCPtr);
    // Both the zero-pointer check and the borrowed ownership follow the same pattern as the other
    // nested getters.
    UniversalDataCustomDataParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataCustomDataParamSet(cPtr, false);
    return ret;
  }

  public UniversalDataPasswordParamSet PasswordParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_PasswordParameters(swigCPtr);
    UniversalDataPasswordParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPasswordParamSet(cPtr, false);
    return ret;
  }

  public UniversalDataSecurityOptionsParamSet SecurityOptionParameters() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SecurityOptionParameters(swigCPtr);
    UniversalDataSecurityOptionsParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataSecurityOptionsParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Unlike the other setters, this takes a plain int and does not check for a pending native
  /// exception.
  /// </summary>
  public int SetIndex(int idxUniversalData) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetIndex(swigCPtr, idxUniversalData);
    return ret;
  }

  public int SetAesParameters(AesKeyParamSet aesKeyPars) {
    // The argument goes through getCPtr, so null reaches native code as a zero handle. Any
    // exception queued for it is thrown after the call.
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetAesParameters(swigCPtr, AesKeyParamSet.getCPtr(aesKeyPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetRsaParameters(RsaKeyParamSet rsaKeyPars) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetRsaParameters(swigCPtr, RsaKeyParamSet.getCPtr(rsaKeyPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetEccParameters(EccKeyParamSet eccKeyPars) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetEccParameters(swigCPtr, EccKeyParamSet.getCPtr(eccKeyPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetCustomDataParameters(UniversalDataCustomDataParamSet customDataPars) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetCustomDataParameters(swigCPtr, UniversalDataCustomDataParamSet.getCPtr(customDataPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetPasswordParameters(UniversalDataPasswordParamSet passwordPars) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetPasswordParameters(swigCPtr, UniversalDataPasswordParamSet.getCPtr(passwordPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetSecurityOptionParameters(UniversalDataSecurityOptionsParamSet secOptPars) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_SetSecurityOptionParameters(swigCPtr, UniversalDataSecurityOptionsParamSet.getCPtr(secOptPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsParameterSet(UniversalDataParamSet.PropertyId idProperty) {
    // The enum is cast to int, so for example ePasswordParameters is sent as 6.
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataParamSet_IsParameterSet(swigCPtr, (int)idProperty);
    return ret;
  }

  public void ResetParameter(UniversalDataParamSet.PropertyId idProperty) {
    // Clears only the part named by idProperty; Reset below is a separate native call that takes
    // no part.
    TeldevelCmHipApiPINVOKE.UniversalDataParamSet_ResetParameter(swigCPtr, (int)idProperty);
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.UniversalDataParamSet_Reset(swigCPtr);
  }

}

}
