/*
 * Wraps an unmanaged enable-block table pointer as an InterfaceObject. The constructor gives the
 * base an upcast pointer and keeps its own HandleRef, and each query forwards that handle to a
 * matching TeldevelCmHipApiPINVOKE function. Returned blocks are wrapped without ownership.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class EnableBlockTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal EnableBlockTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.EnableBlockTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(EnableBlockTable obj) {
    // A null wrapper yields a zero handle instead of throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~EnableBlockTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing the flag before the delete call, and zeroing the handle afterward, makes a
          // second Dispose (for example from the finalizer) skip the delete.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_EnableBlockTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.EnableBlockTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual EnableBlock At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.EnableBlockTable_At(swigCPtr, idx);
    // A zero pointer becomes null. A nonzero one is wrapped with cMemoryOwn false, so disposing
    // the result never frees the block.
    EnableBlock ret = (cPtr == IntPtr.Zero) ? null : new EnableBlock(cPtr, false);
    return ret;
  }

  public virtual EnableBlock Find(int idxEnableBlock) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.EnableBlockTable_Find(swigCPtr, idxEnableBlock);
    EnableBlock ret = (cPtr == IntPtr.Zero) ? null : new EnableBlock(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.EnableBlockTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual bool IsFull() {
    bool ret = TeldevelCmHipApiPINVOKE.EnableBlockTable_IsFull(swigCPtr);
    return ret;
  }

  public virtual int NextInsertionPos() {
    int ret = TeldevelCmHipApiPINVOKE.EnableBlockTable_NextInsertionPos(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.EnableBlockTable_Size(swigCPtr);
    return ret;
  }

  public enum Constant {
    NPos = -1
  }

}

}
