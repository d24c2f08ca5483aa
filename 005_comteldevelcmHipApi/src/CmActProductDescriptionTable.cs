/*
 * Exposes a native table of product descriptions for lookup: entries are read by position, by
 * position within one product code, or by product code and feature map, and each comes back as a
 * non-owning CmActProductDescription or null. Size, Count, IsEmpty and IsFull report how full it
 * is, and the table offers no methods to change its entries.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmActProductDescriptionTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmActProductDescriptionTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActProductDescriptionTable obj) {
    if (obj != null) return obj.swigCPtr; else return new HandleRef(null, IntPtr.Zero);}

  ~CmActProductDescriptionTable()  {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActProductDescriptionTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmActProductDescription At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_At__SWIG_0(swigCPtr, idx);
    // Entries are borrowed from the table, so disposing them frees nothing; a zero pointer from
    // the native side becomes null, so callers must test for null.
    CmActProductDescription ret = (cPtr == IntPtr.Zero) ? null : new CmActProductDescription(cPtr, false);
    return ret;
  }

  public virtual CmActProductDescription At(uint ulProductCode, int idx) {
    // The index is passed together with the product code; pairing it with Count(ulProductCode)
    // lets a caller walk the entries of one product.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_At__SWIG_1(swigCPtr, ulProductCode, idx);
    CmActProductDescription ret = (cPtr == IntPtr.Zero) ? null : new CmActProductDescription(cPtr, false);
    return ret;
  }

  public virtual int Count(uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_Count(swigCPtr, ulProductCode);
    return ret;
  }

  public virtual CmActProductDescription Find(uint ulProductCode, uint ulFeatureMap) {
    // Looks up by the same product code and feature map pair that
    // CmActParamSet.AddProductDescription takes, giving null when the native side returns no
    // entry.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_Find(swigCPtr, ulProductCode, ulFeatureMap);
    CmActProductDescription ret = (cPtr == IntPtr.Zero) ? null : new CmActProductDescription(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual bool IsFull() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_IsFull(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.CmActProductDescriptionTable_Size(swigCPtr);
    return ret;
  }
}
}
