/*
 * Wraps a native host fingerprint made of ushort parts and forwards each query with the stored
 * handle. Parts are read by index through PartAt, with PartCount as the upper limit, and IsEmpty
 * is a separate native check.
 */
namespace com.teldevel.cm.HipApi
{
	public class HostInfoFingerPrint : InterfaceObject {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  internal HostInfoFingerPrint(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.HostInfoFingerPrint_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(HostInfoFingerPrint obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~HostInfoFingerPrint() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when owned, then clears the handle and hands off to
  /// InterfaceObject.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_HostInfoFingerPrint(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.HostInfoFingerPrint_GetClassType(swigCPtr);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.HostInfoFingerPrint_IsEmpty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// idx reaches native code unchecked, so keep it below PartCount(); for example, use 0 to 2 when
  /// PartCount() returns 3.
  /// </summary>
  public virtual ushort PartAt(int idx) {
    ushort ret = TeldevelCmHipApiPINVOKE.HostInfoFingerPrint_PartAt(swigCPtr, idx);
    return ret;
  }

  public virtual int PartCount() {
    int ret = TeldevelCmHipApiPINVOKE.HostInfoFingerPrint_PartCount(swigCPtr);
    return ret;
  }

}
}
