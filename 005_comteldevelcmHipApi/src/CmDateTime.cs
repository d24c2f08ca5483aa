// CmDateTime.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): the members that 005's wrappers and the licence reader call.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Native date and time. The wrappers that return it do not own it, so Dispose never frees
/// their copy.
/// </summary>
public class CmDateTime : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CmDateTime(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmDateTime obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmDateTime() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmDateTime(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int Year() {
    int ret = TeldevelCmHipApiPINVOKE.CmDateTime_Year(swigCPtr);
    return ret;
  }

  public int Month() {
    int ret = TeldevelCmHipApiPINVOKE.CmDateTime_Month(swigCPtr);
    return ret;
  }

  public int Day() {
    int ret = TeldevelCmHipApiPINVOKE.CmDateTime_Day(swigCPtr);
    return ret;
  }

  public int Hour() {
    int ret = TeldevelCmHipApiPINVOKE.CmDateTime_Hour(swigCPtr);
    return ret;
  }

  public int Minute() {
    int ret = TeldevelCmHipApiPINVOKE.CmDateTime_Minute(swigCPtr);
    return ret;
  }

  public int Second() {
    int ret = TeldevelCmHipApiPINVOKE.CmDateTime_Second(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Reference point of a relative time, passed to and from native code as its int; no caller names a
  /// member.
  /// </summary>
  public enum ReferenceTimeId {
  }

}

}
