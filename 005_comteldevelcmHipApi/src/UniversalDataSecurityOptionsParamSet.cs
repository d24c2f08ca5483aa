/*
 * Holds editable security options in native memory: a protection value and a table of
 * per-permission-type rules, built up through the Allow, Deny and SetProtectionOptions calls.
 * Unlike the other wrappers here it implements IDisposable directly, so it tracks ownership itself
 * and has no base Dispose to call. Each Allow, Deny and Set call returns the native int result
 * unchanged. IsParameterSet and ResetParameter act on one PropertyId.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataSecurityOptionsParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; Dispose clears it before the delete so
  /// the object is deleted at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal UniversalDataSecurityOptionsParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataSecurityOptionsParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataSecurityOptionsParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Objects made by the public constructors or by Clone own their memory; those from other
        // getters do not.
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataSecurityOptionsParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone wrapper is created with ownership, so disposing it deletes the native copy.
  /// </summary>
  public UniversalDataSecurityOptionsParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_Clone(swigCPtr);
    UniversalDataSecurityOptionsParamSet ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataSecurityOptionsParamSet(cPtr, true);
    return ret;
  }

  /// <summary>
  /// Sent to native code as plain ints, 0 for eProtectionOptions and 1 for eUserPermissions, so
  /// reordering the members changes what native code receives.
  /// </summary>
  public enum PropertyId {
    eProtectionOptions,
    eUserPermissions,
  }

  /// <summary>
  /// Creates a fresh native set that this wrapper owns.
  /// </summary>
  public UniversalDataSecurityOptionsParamSet() : this(TeldevelCmHipApiPINVOKE.new_UniversalDataSecurityOptionsParamSet__SWIG_0(), true) {
  }

  public UniversalDataSecurityOptionsParamSet(UniversalDataSecurityOptionsParamSet secOptPars) : this(TeldevelCmHipApiPINVOKE.new_UniversalDataSecurityOptionsParamSet__SWIG_1(UniversalDataSecurityOptionsParamSet.getCPtr(secOptPars)), true) {
    // getCPtr yields a zero handle for a null secOptPars; any error the native copy records is
    // rethrown here as a managed exception.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public uint ProtectionOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_ProtectionOptions(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned table wrapper does not own its native memory, so disposing it frees nothing; a
  /// zero pointer gives null.
  /// </summary>
  public UniversalDataUserPermissionParamSetTable UserPermissions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_UserPermissions(swigCPtr);
    UniversalDataUserPermissionParamSetTable ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataUserPermissionParamSetTable(cPtr, false);
    return ret;
  }

  public int AllowWithoutRestriction(UniversalDataPermissionTypeId uvdPermType) {
    // The enum is passed as its int value, and the int result is returned without any check or
    // exception, so callers must inspect it.
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_AllowWithoutRestriction(swigCPtr, (int)uvdPermType);
    return ret;
  }

  public int AllowWithPassword(UniversalDataPermissionTypeId uvdPermType, int idxPwdFirst, int idxPwdSecond) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_AllowWithPassword__SWIG_0(swigCPtr, (int)uvdPermType, idxPwdFirst, idxPwdSecond);
    return ret;
  }

  /// <summary>
  /// This overload sends only the first password index to native code.
  /// </summary>
  public int AllowWithPassword(UniversalDataPermissionTypeId uvdPermType, int idxPwdFirst) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_AllowWithPassword__SWIG_1(swigCPtr, (int)uvdPermType, idxPwdFirst);
    return ret;
  }

  public int Deny(UniversalDataPermissionTypeId uvdPermType) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_Deny(swigCPtr, (int)uvdPermType);
    return ret;
  }

  public int SetProtectionOptions(uint flCtrlProtOpts) {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_SetProtectionOptions(swigCPtr, flCtrlProtOpts);
    return ret;
  }

  public bool IsParameterSet(UniversalDataSecurityOptionsParamSet.PropertyId idProperty) {
    // Reports whether native code marks the given property as set; ResetParameter clears the mark
    // for one property.
    bool ret = TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_IsParameterSet(swigCPtr, (int)idProperty);
    return ret;
  }

  public void ResetParameter(UniversalDataSecurityOptionsParamSet.PropertyId idProperty) {
    TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_ResetParameter(swigCPtr, (int)idProperty);
  }

  public void Reset() {
    // Takes no PropertyId, unlike ResetParameter, and calls a separate native reset.
    TeldevelCmHipApiPINVOKE.UniversalDataSecurityOptionsParamSet_Reset(swigCPtr);
  }

}

}
