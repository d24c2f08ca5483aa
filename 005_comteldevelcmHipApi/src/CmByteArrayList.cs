/*
 * Wraps a native list of byte arrays, the kind passed to CmBoxProgrammer.MergeUpdates. It follows
 * the same ownership rules as CmByteArray: lists that are constructed or cloned are owned and
 * deleted on Dispose, while borrowed ones are not. Dispose clears the flag before deleting and
 * zeroes the handle, so a second call deletes nothing.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmByteArrayList : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CmByteArrayList(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmByteArrayList obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmByteArrayList() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmByteArrayList(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// As with CmByteArray.Clone, the result is wrapped as owned, so disposing it frees the list.
  /// </summary>
  public CmByteArrayList Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmByteArrayList_Clone(swigCPtr);
    CmByteArrayList ret = (cPtr == IntPtr.Zero) ? null : new CmByteArrayList(cPtr, true);
    return ret;
  }

  public CmByteArrayList() : this(TeldevelCmHipApiPINVOKE.new_CmByteArrayList__SWIG_0(), true) {
  }

  /// <summary>
  /// A null source list reaches native code as a zero handle, and any recorded native error is
  /// thrown after the wrapper is built.
  /// </summary>
  public CmByteArrayList(CmByteArrayList byteArrayList) : this(TeldevelCmHipApiPINVOKE.new_CmByteArrayList__SWIG_1(CmByteArrayList.getCPtr(byteArrayList)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The element is passed by handle; a null array becomes a zero handle, and any recorded native
  /// error is thrown.
  /// </summary>
  public void Append(CmByteArray cmba) {
    TeldevelCmHipApiPINVOKE.CmByteArrayList_Append(swigCPtr, CmByteArray.getCPtr(cmba));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public CmByteArray At(int idx) {
    // The element wrapper is not owned and has no zero check, so disposing it never frees the
    // element. A zero pointer comes back as a wrapper with a zero handle, not as null.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmByteArrayList_At__SWIG_0(swigCPtr, idx), false);
    return ret;
  }

  public void Clear() {
    TeldevelCmHipApiPINVOKE.CmByteArrayList_Clear(swigCPtr);
  }

  public bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.CmByteArrayList_IsEmpty(swigCPtr);
    return ret;
  }

  public int Resize(int cSize) {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArrayList_Resize(swigCPtr, cSize);
    return ret;
  }

  public int Size() {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArrayList_Size(swigCPtr);
    return ret;
  }

}
}
