/*
 * Wraps a native collection of boxes, giving access by index, lookup by mask code and serial code,
 * and size queries. Every CmBox it hands out is wrapped without ownership, so disposing one leaves
 * the native box in place. A zero pointer from the native side becomes null.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmBoxTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmBoxTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmBoxTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmBoxTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmBoxTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmBoxTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Pairs with Size(); what happens for an index out of range is left to the native call, and a
  /// zero result is mapped to null.
  /// </summary>
  public virtual CmBox At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmBoxTable_At(swigCPtr, idx);
    CmBox ret = (cPtr == IntPtr.Zero) ? null : new CmBox(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Uses the same pair that CmBox.MaskCode and CmBox.SerialCode return; when the native call
  /// returns zero, the result is null.
  /// </summary>
  public virtual CmBox Find(ushort usMaskCode, uint ulSerialCode) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmBoxTable_Find(swigCPtr, usMaskCode, ulSerialCode);
    CmBox ret = (cPtr == IntPtr.Zero) ? null : new CmBox(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBoxTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxTable_Size(swigCPtr);
    return ret;
  }

}
}
