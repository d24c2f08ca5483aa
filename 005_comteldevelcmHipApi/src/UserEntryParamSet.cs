/*
 * Wraps a native user-entry parameter object behind a HandleRef and forwards each getter and
 * setter to the interop layer with that handle. The ownership flag decides whether Dispose,
 * reached directly or from the finalizer, deletes the native object. Objects from the public
 * constructors or Clone own theirs, while the internal constructor lets the caller choose. Setters
 * that take CmString arguments, and the copy constructor, rethrow any pending native exception;
 * the other setters report only through their int status.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UserEntryParamSet : IDisposable {
  /// <summary>
  /// Becomes a zero handle once disposed, and later calls then pass that zero handle to native
  /// code.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must delete the native object.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Takes the pointer as is; with cMemoryOwn false this wrapper never deletes the native object.
  /// </summary>
  internal UserEntryParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UserEntryParamSet obj) {
    // A null wrapper maps to a zero handle, so null arguments reach native code as null pointers
    // instead of throwing here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UserEntryParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock and the flag cleared before the delete together make the native object be deleted
    // at most once, even if Dispose is called twice or concurrently.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UserEntryParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs even when the handle was already zero, so an explicit Dispose always stops the
      // finalizer from running later.
      GC.SuppressFinalize(this);
    }
  }

  public UserEntryParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UserEntryParamSet_Clone(swigCPtr);
    // The clone is wrapped with ownership, so its Dispose deletes the native copy. A zero
    // pointer from the native side gives null.
    UserEntryParamSet ret = (cPtr == IntPtr.Zero) ? null : new UserEntryParamSet(cPtr, true);
    return ret;
  }

  public UserEntryParamSet() : this(TeldevelCmHipApiPINVOKE.new_UserEntryParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// The new wrapper owns the native copy. A native error raised while copying is thrown only after
  /// the wrapper has been built.
  /// </summary>
  public UserEntryParamSet(UserEntryParamSet userEntryPars) : this(TeldevelCmHipApiPINVOKE.new_UserEntryParamSet__SWIG_1(UserEntryParamSet.getCPtr(userEntryPars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsSavePlainTextMode() {
    bool ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_IsSavePlainTextMode(swigCPtr);
    return ret;
  }

  public bool IsSingleAllocation() {
    bool ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_IsSingleAllocation(swigCPtr);
    return ret;
  }

  public NamedUserCheckModeId Mode() {
    NamedUserCheckModeId ret = (NamedUserCheckModeId)TeldevelCmHipApiPINVOKE.UserEntryParamSet_Mode(swigCPtr);
    return ret;
  }

  public uint NameListId() {
    uint ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_NameListId(swigCPtr);
    return ret;
  }

  public CmString PlainText() {
    // Unlike Clone's result, this CmString is created with ownership false, so disposing it does
    // not delete the native string it refers to.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.UserEntryParamSet_PlainText(swigCPtr), false);
    return ret;
  }

  public bool UseNameList() {
    bool ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_UseNameList(swigCPtr);
    return ret;
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.UserEntryParamSet_Reset(swigCPtr);
  }

  public int SetDomainAndUserName(CmString cmstrDomain, CmString cmstrUser) {
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetDomainAndUserName(swigCPtr, CmString.getCPtr(cmstrDomain), CmString.getCPtr(cmstrUser));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetNameListId(NamedUserCheckModeId idMode, uint ulNameListId) {
    // The mode travels to native code as its underlying int value.
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetNameListId(swigCPtr, (int)idMode, ulNameListId);
    return ret;
  }

  public int SetPlainText(NamedUserCheckModeId idMode, CmString cmstrPlainText) {
    // Both the mode and the text are sent in one call, and a native exception raised for the
    // string is rethrown here.
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetPlainText(swigCPtr, (int)idMode, CmString.getCPtr(cmstrPlainText));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetSavePlainTextMode(bool fSavePlainText) {
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetSavePlainTextMode(swigCPtr, fSavePlainText);
    return ret;
  }

  public int SetSingleAllocation(bool fSingleAllocation) {
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetSingleAllocation(swigCPtr, fSingleAllocation);
    return ret;
  }

  public int SetUserDefinedText(CmString cmstrText) {
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetUserDefinedText(swigCPtr, CmString.getCPtr(cmstrText));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetUserName(CmString cmstrUser) {
    int ret = TeldevelCmHipApiPINVOKE.UserEntryParamSet_SetUserName(swigCPtr, CmString.getCPtr(cmstrUser));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
