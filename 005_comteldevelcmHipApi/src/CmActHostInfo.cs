/*
 * Wraps a native host-information object, as returned by CmActFileInfo.HostInfo and
 * CmActFilePropertySet.HostInfo. It exposes a fingerprint and a name through calls that pass this
 * wrapper's pointer to native code.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class CmActHostInfo : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmActHostInfo(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmActHostInfo_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActHostInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmActHostInfo() {
    Dispose();
  }

  /// <summary>
  /// Zeroing the handle after the delete makes a second call skip it.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActHostInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmActHostInfo_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Null for a zero native pointer; otherwise a HostInfoFingerPrint wrapper with ownership false.
  /// </summary>
  public virtual HostInfoFingerPrint FingerPrint() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActHostInfo_FingerPrint(swigCPtr);
    HostInfoFingerPrint ret = (cPtr == IntPtr.Zero) ? null : new HostInfoFingerPrint(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The name comes back as a CmString with ownership false.
  /// </summary>
  public virtual CmString Name() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActHostInfo_Name(swigCPtr), false);
    return ret;
  }

}

}
