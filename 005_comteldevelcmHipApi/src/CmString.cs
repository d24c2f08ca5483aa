/*
 * Wraps a native string that managed code fills from .NET strings, compares, and reads back as
 * .NET strings. Unlike the InterfaceObject wrappers, it keeps its own ownership flag and has no
 * base to dispose. The internal constructor can also wrap a pointer without owning it. Every
 * method forwards the stored handle, so after Dispose calls pass a zero handle.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Owns its native string when made through a public constructor or returned from Clone.
/// </summary>
public class CmString : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Protected so derived classes can read or change it; Dispose sets it false before deleting, so
  /// the native string is freed at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal CmString(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmString obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmString() {
    Dispose();
  }

  /// <summary>
  /// Repeatable under the lock: the first call zeroes the handle, so later calls and the finalizer
  /// do nothing native.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmString(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone is wrapped with ownership true, so disposing it frees the native copy.
  /// </summary>
  public CmString Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmString_Clone(swigCPtr);
    // A zero pointer from the native clone yields null rather than an empty CmString.
    CmString ret = (cPtr == IntPtr.Zero) ? null : new CmString(cPtr, true);
    return ret;
  }

  public CmString() : this(TeldevelCmHipApiPINVOKE.new_CmString__SWIG_0(), true) {
  }

  /// <summary>
  /// The body runs after the native string is created and wrapped, so an exception queued during
  /// creation is thrown from the constructor. The already wrapped instance is then freed only by
  /// its finalizer.
  /// </summary>
  public CmString(string str) : this(TeldevelCmHipApiPINVOKE.new_CmString__SWIG_1(str), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null cmstr is passed as a zero handle.
  /// </summary>
  public CmString(CmString cmstr) : this(TeldevelCmHipApiPINVOKE.new_CmString__SWIG_3(CmString.getCPtr(cmstr)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    TeldevelCmHipApiPINVOKE.CmString_Clear(swigCPtr);
  }

  public int Compare(CmString cmstr) {
    // cmstr goes over as a handle, so a null argument reaches the native side as zero; a queued
    // exception is rethrown.
    int ret = TeldevelCmHipApiPINVOKE.CmString_Compare(swigCPtr, CmString.getCPtr(cmstr));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int CompareNoCase(CmString cmstr) {
    int ret = TeldevelCmHipApiPINVOKE.CmString_CompareNoCase(swigCPtr, CmString.getCPtr(cmstr));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int FromAscii(string psz, int cchSize) {
    // The two-argument overload also passes cchSize; the one-argument overload calls a separate
    // native entry without it. Neither checks for a queued exception.
    int ret = TeldevelCmHipApiPINVOKE.CmString_FromAscii__SWIG_0(swigCPtr, psz, cchSize);
    return ret;
  }

  public int FromAscii(string psz) {
    int ret = TeldevelCmHipApiPINVOKE.CmString_FromAscii__SWIG_1(swigCPtr, psz);
    return ret;
  }

  public int FromWCharArray(string pwsz, int cchSize) {
    int ret = TeldevelCmHipApiPINVOKE.CmString_FromWCharArray__SWIG_0(swigCPtr, pwsz, cchSize);
    return ret;
  }

  public int FromWCharArray(string pwsz) {
    int ret = TeldevelCmHipApiPINVOKE.CmString_FromWCharArray__SWIG_1(swigCPtr, pwsz);
    return ret;
  }

  public int FromStdString(string str) {
    int ret = TeldevelCmHipApiPINVOKE.CmString_FromStdString(swigCPtr, str);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int FromStdWString(string wstr) {
    int ret = TeldevelCmHipApiPINVOKE.CmString_FromStdWString(swigCPtr, wstr);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.CmString_IsEmpty(swigCPtr);
    return ret;
  }

  public int Size() {
    int ret = TeldevelCmHipApiPINVOKE.CmString_Size(swigCPtr);
    return ret;
  }

  public string ToStdString() {
    // Returns a new .NET string read from the native contents; later changes to this CmString do
    // not alter it.
    string ret = TeldevelCmHipApiPINVOKE.CmString_ToStdString(swigCPtr);
    return ret;
  }

  public string ToStdWString() {
    string ret = TeldevelCmHipApiPINVOKE.CmString_ToStdWString(swigCPtr);
    return ret;
  }

}

}
