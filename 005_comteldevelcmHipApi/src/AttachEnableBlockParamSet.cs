/*
 * Wraps a native parameter set that describes an enable block: an access code, a block index,
 * enable and disable levels, flags, and a target item chosen by firm code, product code, feature
 * map, index or item reference. Each getter, selector and setter is one native call on the held
 * handle. Setters and selectors return the native int result unchanged, and the setters that take
 * a wrapper argument also throw any pending native exception. IsParameterSet and ResetParameter
 * address single properties through PropertyId, while Reset and IsEmpty cover the whole set.
 * Construction, copying and cloning give owning wrappers that delete the native object on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class AttachEnableBlockParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// This flag is true for wrappers made by the public constructors and Clone, and false only when
  /// an internal caller passes false.
  /// </summary>
  protected bool swigCMemOwn;

  internal AttachEnableBlockParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument maps to a zero handle, which the copy constructor then passes to native code.
  /// </summary>
  internal static HandleRef getCPtr(AttachEnableBlockParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~AttachEnableBlockParamSet() {
    Dispose();
  }

  /// <summary>
  /// The flag is reset before the native delete, and the handle is zeroed after it, so repeated
  /// calls do nothing further.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_AttachEnableBlockParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone is returned as an owning wrapper, so disposing it frees the copy.
  /// </summary>
  public AttachEnableBlockParamSet Clone() {
    // A zero pointer from native code becomes null rather than a wrapper around nothing.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_Clone(swigCPtr);
    AttachEnableBlockParamSet ret = (cPtr == IntPtr.Zero) ? null : new AttachEnableBlockParamSet(cPtr, true);
    return ret;
  }

  public AttachEnableBlockParamSet() : this(TeldevelCmHipApiPINVOKE.new_AttachEnableBlockParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// If the native copy raises an error, it is held as pending and thrown only after the new
  /// wrapper has been assigned its pointer.
  /// </summary>
  public AttachEnableBlockParamSet(AttachEnableBlockParamSet aebpars) : this(TeldevelCmHipApiPINVOKE.new_AttachEnableBlockParamSet__SWIG_1(AttachEnableBlockParamSet.getCPtr(aebpars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The access code wrapper is non-owning, so disposing it does not free the native object, and a
  /// zero pointer returns null.
  /// </summary>
  public EnablingAccessCodeParamSet AccessCode() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_AccessCode(swigCPtr);
    EnablingAccessCodeParamSet ret = (cPtr == IntPtr.Zero) ? null : new EnablingAccessCodeParamSet(cPtr, false);
    return ret;
  }

  public int BlockIndex() {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_BlockIndex(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Both level getters cast the native int to EnablingLevel without validation.
  /// </summary>
  public EnableLookupEntry.EnablingLevel DisableLevel() {
    EnableLookupEntry.EnablingLevel ret = (EnableLookupEntry.EnablingLevel)TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_DisableLevel(swigCPtr);
    return ret;
  }

  public EnableLookupEntry.EnablingLevel EnableLevel() {
    EnableLookupEntry.EnablingLevel ret = (EnableLookupEntry.EnablingLevel)TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_EnableLevel(swigCPtr);
    return ret;
  }

  public bool IsRefToImplicitFirmItem() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsRefToImplicitFirmItem(swigCPtr);
    return ret;
  }

  public bool IsRequired() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsRequired(swigCPtr);
    return ret;
  }

  public bool IsFirmItemSelected() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsFirmItemSelected(swigCPtr);
    return ret;
  }

  public bool IsProductItemSelected() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsProductItemSelected(swigCPtr);
    return ret;
  }

  /// <summary>
  /// These Is*Selection queries read which selection mode the native object holds, as set by the
  /// SelectTarget methods below.
  /// </summary>
  public bool IsSelectionByFullFeatureMap() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsSelectionByFullFeatureMap(swigCPtr);
    return ret;
  }

  public bool IsSelectionByPartialFeatureMap() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsSelectionByPartialFeatureMap(swigCPtr);
    return ret;
  }

  public bool IsSelectionByIndex() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsSelectionByIndex(swigCPtr);
    return ret;
  }

  public bool IsSelectionByItemReference() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsSelectionByItemReference(swigCPtr);
    return ret;
  }

  public uint TargetFirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_TargetFirmCode(swigCPtr);
    return ret;
  }

  public uint TargetProductCode() {
    uint ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_TargetProductCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The feature map is returned as a raw uint and is not decoded here.
  /// </summary>
  public uint TargetFeatureMap() {
    uint ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_TargetFeatureMap(swigCPtr);
    return ret;
  }

  public int TargetProductItemIndex() {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_TargetProductItemIndex(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The item reference is a 16-bit value, which matches the ushort taken by
  /// SelectTargetProductItemByItemReference.
  /// </summary>
  public ushort TargetProductItemReference() {
    ushort ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_TargetProductItemReference(swigCPtr);
    return ret;
  }

  public int SelectTargetFirmItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SelectTargetFirmItem(swigCPtr, ulFirmCode);
    return ret;
  }

  public int SelectTargetProductItem(uint ulFirmCode, uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SelectTargetProductItem(swigCPtr, ulFirmCode, ulProductCode);
    return ret;
  }

  /// <summary>
  /// fFullMatch is passed straight through, and the native side applies it.
  /// </summary>
  public int SelectTargetProductItemByFeatureMap(uint ulFirmCode, uint ulProductCode, uint ulFeatureMap, bool fFullMatch) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SelectTargetProductItemByFeatureMap(swigCPtr, ulFirmCode, ulProductCode, ulFeatureMap, fFullMatch);
    return ret;
  }

  /// <summary>
  /// The index is a signed int handed to native code unchanged.
  /// </summary>
  public int SelectTargetProductItemByIndex(uint ulFirmCode, uint ulProductCode, int idx) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SelectTargetProductItemByIndex(swigCPtr, ulFirmCode, ulProductCode, idx);
    return ret;
  }

  public int SelectTargetProductItemByItemReference(uint ulFirmCode, uint ulProductCode, ushort usItemRef) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SelectTargetProductItemByItemReference(swigCPtr, ulFirmCode, ulProductCode, usItemRef);
    return ret;
  }

  /// <summary>
  /// Both SetAccessCode overloads check for a pending native exception after the call, because the
  /// argument is a wrapper converted to a handle.
  /// </summary>
  public int SetAccessCode(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetAccessCode__SWIG_0(swigCPtr, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetAccessCode(CmString cmstrInput) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetAccessCode__SWIG_1(swigCPtr, CmString.getCPtr(cmstrInput));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The block index is forwarded as a signed int, and any range handling is left to native code.
  /// </summary>
  public int SetBlockIndex(int idxBlock) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetBlockIndex(swigCPtr, idxBlock);
    return ret;
  }

  /// <summary>
  /// The level enum is sent as its int value.
  /// </summary>
  public int SetDisableLevel(EnableLookupEntry.EnablingLevel idLevel) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetDisableLevel(swigCPtr, (int)idLevel);
    return ret;
  }

  public int SetEnableLevel(EnableLookupEntry.EnablingLevel idLevel) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetEnableLevel(swigCPtr, (int)idLevel);
    return ret;
  }

  public int SetRefToImplicitFirmItem(bool fRefToImplicitFirmItem) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetRefToImplicitFirmItem(swigCPtr, fRefToImplicitFirmItem);
    return ret;
  }

  public int SetRequired(bool fRequired) {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_SetRequired(swigCPtr, fRequired);
    return ret;
  }

  /// <summary>
  /// IsEmpty reports on the whole set, whereas IsParameterSet asks about one property.
  /// </summary>
  public bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsEmpty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The PropertyId member is converted to its ordinal, from 0 for eAccessCode to 6 for
  /// eTargetSelection.
  /// </summary>
  public bool IsParameterSet(AttachEnableBlockParamSet.PropertyId idProperty) {
    bool ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_IsParameterSet(swigCPtr, (int)idProperty);
    return ret;
  }

  /// <summary>
  /// Reset clears the whole native set, while ResetParameter clears only the property named.
  /// </summary>
  public void Reset() {
    TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_Reset(swigCPtr);
  }

  public void ResetParameter(AttachEnableBlockParamSet.PropertyId idProperty) {
    TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_ResetParameter(swigCPtr, (int)idProperty);
  }

  /// <summary>
  /// Verify returns the native int status, and the wrapper does not interpret it.
  /// </summary>
  public int Verify() {
    int ret = TeldevelCmHipApiPINVOKE.AttachEnableBlockParamSet_Verify(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The members have no explicit values, so they number 0 to 6 in declaration order and are sent
  /// to native code as those ints.
  /// </summary>
  public enum PropertyId {
    eAccessCode,
    eBlockIndex,
    eDisableLevel,
    eEnableLevel,
    eRefToImplicitFirmItem,
    eRequiredMode,
    /// <summary>
    /// One property id covers every SelectTarget method, so all the selection modes are reset or
    /// queried together.
    /// </summary>
    eTargetSelection
  }

}

}
