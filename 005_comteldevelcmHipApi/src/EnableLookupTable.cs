/*
 * Wraps a native lookup table so managed code can fetch entries by position or by enable-block
 * index, and ask whether the table is empty or full and how many entries it holds. Each query
 * passes the stored native handle to an interop call. Entries come back as non-owning wrappers, or
 * null when the native side returns a zero pointer. The native table is freed only if this wrapper
 * was constructed as its owner, during Dispose or finalization.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class EnableLookupTable : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer converted to its own type, while this class keeps the
  /// original pointer for its own calls.
  /// </summary>
  internal EnableLookupTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.EnableLookupTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(EnableLookupTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~EnableLookupTable() {
    Dispose();
  }

  public override void Dispose() {
    // Deletes the native table at most once: after the first call the handle is zero, so later
    // calls skip deletion.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_EnableLookupTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.EnableLookupTable_GetClassType(swigCPtr);
    return ret;
  }

  public virtual EnableLookupEntry At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.EnableLookupTable_At(swigCPtr, idx);
    EnableLookupEntry ret = (cPtr == IntPtr.Zero) ? null : new EnableLookupEntry(cPtr, false);
    return ret;
  }

  public virtual EnableLookupEntry Find(int idxEnableBlock, bool fIsRefToImplicitFirmItem) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.EnableLookupTable_Find__SWIG_0(swigCPtr, idxEnableBlock, fIsRefToImplicitFirmItem);
    EnableLookupEntry ret = (cPtr == IntPtr.Zero) ? null : new EnableLookupEntry(cPtr, false);
    return ret;
  }

  public virtual EnableLookupEntry Find(int idxEnableBlock) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.EnableLookupTable_Find__SWIG_1(swigCPtr, idxEnableBlock);
    EnableLookupEntry ret = (cPtr == IntPtr.Zero) ? null : new EnableLookupEntry(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.EnableLookupTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual bool IsFull() {
    bool ret = TeldevelCmHipApiPINVOKE.EnableLookupTable_IsFull(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.EnableLookupTable_Size(swigCPtr);
    return ret;
  }

}

}
