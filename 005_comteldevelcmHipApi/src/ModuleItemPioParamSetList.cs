/*
 * Presents a native list of module-item option parameter sets as an indexable managed object. Size
 * and IsEmpty query the native list directly. At wraps each element in a new non-owning
 * ModuleItemPioParamSet, so two calls for one index give two distinct wrappers over the same
 * native entry.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ModuleItemPioParamSetList : InterfaceObject {
  private HandleRef swigCPtr;

  internal ModuleItemPioParamSetList(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ModuleItemPioParamSetList_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ModuleItemPioParamSetList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ModuleItemPioParamSetList() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ModuleItemPioParamSetList(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }



  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemPioParamSetList_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The index is passed unchecked. Whatever a bad index does is decided natively, and a zero
  /// pointer comes back as null.
  /// </summary>
  public virtual ModuleItemPioParamSet At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPioParamSetList_At(swigCPtr, idx);
    ModuleItemPioParamSet ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPioParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Asked of the native list separately, rather than derived here by comparing Size() with zero.
  /// </summary>
  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.ModuleItemPioParamSetList_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemPioParamSetList_Size(swigCPtr);
    return ret;
  }

}

}
