/*
 * Wraps a native table of module items and offers positional access plus several native lookups
 * keyed by product code. Every result is a fresh non-owning ModuleItemPio wrapper, or null when
 * the native side returns a zero pointer. Callers therefore test for null rather than catch
 * exceptions when nothing matches.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ModuleItemTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal ModuleItemTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ModuleItemTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ModuleItemTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ModuleItemTable() {
    Dispose();
  }

  /// <summary>
  /// Whether the native table is freed depends on ownership. Tables handed out by ModuleItemPio are
  /// wrapped as not owned, so disposing those never deletes them.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ModuleItemTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }



  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call builds a new wrapper. Reference equality between two results for the same index is
  /// therefore never true, even though both address one native item.
  /// </summary>
  public virtual ModuleItemPio At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemTable_At(swigCPtr, idx);
    ModuleItemPio ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Only the product code is passed. Any filtering or counting rule for matching items is applied
  /// natively.
  /// </summary>
  public virtual int Count(uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemTable_Count(swigCPtr, ulProductCode);
    return ret;
  }

  /// <summary>
  /// The position is forwarded unchecked alongside the product code. A position with no matching
  /// item yields null.
  /// </summary>
  public virtual ModuleItemPio Find(uint ulProductCode, int nPos) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemTable_Find__SWIG_0(swigCPtr, ulProductCode, nPos);
    ModuleItemPio ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// This overload passes no position, leaving the choice among several matches to the native
  /// lookup.
  /// </summary>
  public virtual ModuleItemPio Find(uint ulProductCode) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemTable_Find__SWIG_1(swigCPtr, ulProductCode);
    ModuleItemPio ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The fullMatch flag is forwarded as given, and the native side decides how the feature map is
  /// compared under it.
  /// </summary>
  public virtual ModuleItemPio FindByFeatureMap(uint ulProductCode, uint ulFeatureMap, bool fullMatch) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemTable_FindByFeatureMap(swigCPtr, ulProductCode, ulFeatureMap, fullMatch);
    ModuleItemPio ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The item reference is a 16-bit value narrowed from the table's keys by type. A miss returns
  /// null, like every other lookup here.
  /// </summary>
  public virtual ModuleItemPio FindByItemReference(uint ulProductCode, ushort usItemRef) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemTable_FindByItemReference(swigCPtr, ulProductCode, usItemRef);
    ModuleItemPio ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Combines the product code with a module item identifier. This is the same kind of identifier
  /// that ModuleItemParamSet.SelectByModuleItemIdentifier takes.
  /// </summary>
  public virtual ModuleItemPio FindByModuleItemIdentifier(uint ulProductCode, ushort usModuleItemId) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemTable_FindByModuleItemIdentifier(swigCPtr, ulProductCode, usModuleItemId);
    ModuleItemPio ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemPio(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.ModuleItemTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemTable_Size(swigCPtr);
    return ret;
  }

}

}
