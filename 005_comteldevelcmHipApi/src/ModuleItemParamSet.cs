/*
 * Wraps a native module-item parameter set in a managed class and forwards each query and setter
 * to the native library through the P/Invoke class. The wrapper keeps its own typed handle, and
 * the base class receives an upcast pointer to the same native object. The swigCMemOwn flag
 * records whether this wrapper owns that object, and Dispose uses it to decide whether to free it.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ModuleItemParamSet : ProductItemParamSetBase {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base is given the pointer converted to its own type, so both layers reach one native
  /// object through differently typed handles.
  /// </summary>
  internal ModuleItemParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ModuleItemParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ModuleItemParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ModuleItemParamSet() {
    Dispose();
  }

  /// <summary>
  /// The lock stops the finalizer and an explicit call from racing. Zeroing the handle makes any
  /// later call skip the delete, and the ownership flag is cleared before the delete so the object
  /// is released at most once.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ModuleItemParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public ModuleItemParamSet() : this(TeldevelCmHipApiPINVOKE.new_ModuleItemParamSet__SWIG_0(), true) {
  }

  public ModuleItemParamSet(uint ulProductCode) : this(TeldevelCmHipApiPINVOKE.new_ModuleItemParamSet__SWIG_1(ulProductCode), true) {
  }

  /// <summary>
  /// A null source passes a zero handle. Errors raised natively during the copy are held as pending
  /// and rethrown here, right after construction.
  /// </summary>
  public ModuleItemParamSet(ModuleItemParamSet mipars) : this(TeldevelCmHipApiPINVOKE.new_ModuleItemParamSet__SWIG_2(ModuleItemParamSet.getCPtr(mipars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsForcedAdd() {
    bool ret = TeldevelCmHipApiPINVOKE.ModuleItemParamSet_IsForcedAdd(swigCPtr);
    return ret;
  }

  public bool IsSelectionByModuleItemIdentifier() {
    bool ret = TeldevelCmHipApiPINVOKE.ModuleItemParamSet_IsSelectionByModuleItemIdentifier(swigCPtr);
    return ret;
  }

  public void ForceAdd() {
    TeldevelCmHipApiPINVOKE.ModuleItemParamSet_ForceAdd(swigCPtr);
  }

  public int SelectByModuleItemIdentifier(ushort usModuleItemId) {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemParamSet_SelectByModuleItemIdentifier(swigCPtr, usModuleItemId);
    return ret;
  }

  public ushort TargetModuleItemIdentifier() {
    ushort ret = TeldevelCmHipApiPINVOKE.ModuleItemParamSet_TargetModuleItemIdentifier(swigCPtr);
    return ret;
  }

}

}
