/*
 * Wraps the native parameter set used when a named-user option is written. It exposes the same
 * mode, name-list and single-allocation values as NamedUserPio, plus a save-plain-text flag. All
 * reads go straight to the native object, so values reflect its current state and are not cached
 * here.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class NamedUserPioParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal NamedUserPioParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NamedUserPioParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NamedUserPioParamSet() {
    Dispose();
  }

  /// <summary>
  /// Releases the native parameter set only when this wrapper owns it. The handle is then zeroed so
  /// that later calls do nothing.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_NamedUserPioParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }



  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Pairs with PlainText: the flag says whether plain text is kept, and PlainText returns a
  /// wrapper either way.
  /// </summary>
  public virtual bool IsSavePlainTextMode() {
    bool ret = TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_IsSavePlainTextMode(swigCPtr);
    return ret;
  }

  public virtual bool IsSingleAllocation() {
    bool ret = TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_IsSingleAllocation(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The cast is unchecked, so native values outside the enum's named members come through
  /// unchanged.
  /// </summary>
  public virtual NamedUserCheckModeId Mode() {
    NamedUserCheckModeId ret = (NamedUserCheckModeId)TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_Mode(swigCPtr);
    return ret;
  }

  public virtual uint NameListId() {
    uint ret = TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_NameListId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wrapped without ownership and without a zero check, so the result is never null even when no
  /// text was set.
  /// </summary>
  public virtual CmString PlainText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_PlainText(swigCPtr), false);
    return ret;
  }

  public virtual bool UseNameList() {
    bool ret = TeldevelCmHipApiPINVOKE.NamedUserPioParamSet_UseNameList(swigCPtr);
    return ret;
  }

}

}
