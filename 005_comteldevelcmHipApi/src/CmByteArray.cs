/*
 * Wraps a native byte buffer with creation, copying, comparison, element access and resizing, each
 * passed to a native call. Unlike the box classes it has no base class and keeps its own ownership
 * flag. Buffers from the public constructors and from Clone are owned, while arrays returned by
 * other wrappers are borrowed and are not deleted by Dispose. Dispose zeroes the handle, so repeat
 * calls delete nothing.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmByteArray : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Protected, so subclasses can read it; it is set to false before the delete, so an owned buffer
  /// is freed at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal CmByteArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmByteArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmByteArray() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmByteArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone is wrapped as owned, so disposing it frees the native copy.
  /// </summary>
  public CmByteArray Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmByteArray_Clone(swigCPtr);
    CmByteArray ret = (cPtr == IntPtr.Zero) ? null : new CmByteArray(cPtr, true);
    return ret;
  }

  public CmByteArray() : this(TeldevelCmHipApiPINVOKE.new_CmByteArray__SWIG_0(), true) {
  }

  /// <summary>
  /// A null source reaches native code as a zero handle; if a native error is pending it is thrown
  /// after the chained constructor has already built the wrapper.
  /// </summary>
  public CmByteArray(CmByteArray cmba) : this(TeldevelCmHipApiPINVOKE.new_CmByteArray__SWIG_1(CmByteArray.getCPtr(cmba)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the byte by value, unlike CmByteArrayList.At, which returns a borrowed wrapper.
  /// </summary>
  public byte At(int idx) {
    byte ret = TeldevelCmHipApiPINVOKE.CmByteArray_At__SWIG_0(swigCPtr, idx);
    return ret;
  }

  public void Clear() {
    TeldevelCmHipApiPINVOKE.CmByteArray_Clear(swigCPtr);
  }

  public int Compare(CmByteArray cmba) {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArray_Compare(swigCPtr, CmByteArray.getCPtr(cmba));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The pointer wrapper is not owned and is null when the native pointer is zero.
  /// </summary>
  public SWIGTYPE_p_unsigned_char Data() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmByteArray_Data(swigCPtr);
    SWIGTYPE_p_unsigned_char ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_char(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The result goes into vbData, which is passed by handle, so the caller supplies the vector.
  /// </summary>
  public void GetData(CMBYTEVector vbData) {
    TeldevelCmHipApiPINVOKE.CmByteArray_GetData(swigCPtr, CMBYTEVector.getCPtr(vbData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.CmByteArray_IsEmpty(swigCPtr);
    return ret;
  }

  public int Resize(int cbDataSize) {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArray_Resize(swigCPtr, cbDataSize);
    return ret;
  }

  /// <summary>
  /// Takes a raw pointer with an explicit size; unlike the vector overload, no pending-exception
  /// check follows.
  /// </summary>
  public int SetData(SWIGTYPE_p_unsigned_char pabData, int cbDataSize) {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArray_SetData__SWIG_0(swigCPtr, SWIGTYPE_p_unsigned_char.getCPtr(pabData), cbDataSize);
    return ret;
  }

  public int SetData(CMBYTEVector vbData) {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArray_SetData__SWIG_1(swigCPtr, CMBYTEVector.getCPtr(vbData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Size() {
    int ret = TeldevelCmHipApiPINVOKE.CmByteArray_Size(swigCPtr);
    return ret;
  }

}
}
