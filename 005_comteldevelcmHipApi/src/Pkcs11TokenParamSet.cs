/*
 * Wraps a native PKCS#11 token parameter set that is held behind a pointer, and forwards each
 * getter, setter and query to a matching TeldevelCmHipApiPINVOKE entry point along with that
 * pointer. The wrapper and the native object share one lifetime rule. Constructors that create or
 * copy a native object set the ownership flag, and Dispose or the finalizer call the native delete
 * only while that flag is set. PropertyId values are cast to int for IsParameterSet and
 * ResetParameter, so each name selects one parameter by number. After Dispose the stored handle is
 * zero, and later calls pass that zero handle on.
 */
using System;
using System.Runtime.InteropServices;
namespace com.teldevel.cm.HipApi {
/// <summary>
        /// <para>Definition of method set to read info about a PKCS#11 Token</para>
      /// </summary>
  public class Pkcs11TokenParamSet : IDisposable {
    /// <summary>
    /// HandleRef ties the native pointer to this wrapper, so the wrapper is not collected while a
    /// platform invoke call that receives it is still running.
    /// </summary>
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal Pkcs11TokenParamSet(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(Pkcs11TokenParamSet obj) {
      // A null wrapper maps to a zero pointer, so passing null, as the copy constructor can,
      // reaches the native side as a null pointer instead of throwing here.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    ~Pkcs11TokenParamSet() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            // The flag is cleared before the delete call, so a repeat Dispose, or the finalizer
            // after an explicit Dispose, cannot call the native delete on the same object twice.
            swigCMemOwn = false;
            TeldevelCmHipApiPINVOKE.delete_Pkcs11TokenParamSet(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        // This runs even when the handle was already zero, so the finalizer is suppressed from the
        // first Dispose onward.
        System.GC.SuppressFinalize(this);
      }
    }

    public Pkcs11TokenParamSet Clone() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_Clone(swigCPtr);
      // The clone is wrapped with cMemoryOwn true, so disposing the returned wrapper deletes
      // the native copy. A zero pointer from the native side yields null rather than a
      // wrapper around nothing.
      Pkcs11TokenParamSet ret = (cPtr == IntPtr.Zero) ? null : new Pkcs11TokenParamSet(cPtr, true);
      return ret;
    }

      public Pkcs11TokenParamSet() : this(TeldevelCmHipApiPINVOKE.new_Pkcs11TokenParamSet__SWIG_0(), true) {
    }

    public Pkcs11TokenParamSet(Pkcs11TokenParamSet pkcs11pars) : this(TeldevelCmHipApiPINVOKE.new_Pkcs11TokenParamSet__SWIG_1(getCPtr(pkcs11pars)), true) {
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    }

    public CmString CardPin() {
      // The string is wrapped with the ownership flag false, unlike the constructors here, so the
      // CmString is not marked as owning the native string it points to.
      CmString ret = new CmString(TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_CardPin(swigCPtr), false);
      return ret;
    }

    public uint FeatureMap() {
      uint ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_FeatureMap(swigCPtr);
      return ret;
    }

    public int ObjectDataBlockCount() {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_ObjectDataBlockCount(swigCPtr);
      return ret;
    }

    public int RsaKeyProductItemCount() {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_RsaKeyProductItemCount(swigCPtr);
      return ret;
    }

    public uint TargetFirmCode() {
      uint ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_TargetFirmCode(swigCPtr);
      return ret;
    }

    public int SetCardPin(CmString cmstrCardPin) {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_SetCardPin(swigCPtr, CmString.getCPtr(cmstrCardPin));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

      public int SetFeatureMap(uint ulFeatureMap) {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_SetFeatureMap(swigCPtr, ulFeatureMap);
      return ret;
    }

          public int SetObjectDataBlockCount(int nCount) {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_SetObjectDataBlockCount(swigCPtr, nCount);
      return ret;
    }

          public int SetRsaKeyProductItemCount(int nCount) {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_SetRsaKeyProductItemCount(swigCPtr, nCount);
      return ret;
    }

          public int SetTargetFirmCode(uint ulFirmCode) {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_SetTargetFirmCode(swigCPtr, ulFirmCode);
      return ret;
    }

      public bool IsEmpty() {
      bool ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_IsEmpty(swigCPtr);
      return ret;
    }

    public bool IsParameterSet(PropertyId idProperty) {
      bool ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_IsParameterSet(swigCPtr, (int)idProperty);
      return ret;
    }

    public void ResetParameter(PropertyId idProperty) {
      TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_ResetParameter(swigCPtr, (int)idProperty);
    }

    public void Reset() {
      TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_Reset(swigCPtr);
    }

    public int Verify() {
      int ret = TeldevelCmHipApiPINVOKE.Pkcs11TokenParamSet_Verify(swigCPtr);
      return ret;
    }

    /// <summary>
    /// Numbers start at 1 and are sent to native as int; a value outside 1 to 5 cast into this enum
    /// is passed on without any check here.
    /// </summary>
    public enum PropertyId {
      eCardPin = 1,
      eFeatureMap = 2,
      eObjectDataBlockCount = 3,
      eRsaKeyProductItemCount = 4,
      eTargetFirmCode = 5
    }

    public enum ValueRange {
      eMaxLenCardPin = 63,
      eMaxObjectDataBlockCount = 255,
      eMaxRsaKeyProductItemCount = 16
    }

    }
}
