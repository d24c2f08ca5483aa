/*
 * Wraps a native hidden-data product item option and forwards every accessor to the native layer
 * with the stored handle. The availability checks are their own native calls, and the wrapper does
 * not consult them before calling AccessCode or Data.
 */
namespace com.teldevel.cm.HipApi
{
	public class HiddenDataPio : ProductItemOption {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// The base ProductItemOption receives the upcast pointer and the ownership flag, which this
  /// class's Dispose then reads as an inherited field.
  /// </summary>
  internal HiddenDataPio(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.HiddenDataPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(HiddenDataPio obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~HiddenDataPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_HiddenDataPio(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.HiddenDataPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint AccessCode() {
    uint ret = TeldevelCmHipApiPINVOKE.HiddenDataPio_AccessCode(swigCPtr);
    return ret;
  }

  public virtual CmByteArray Data() {
    // Wrapped with ownership false; a new wrapper is created on each call, even when native code
    // returns a zero pointer.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.HiddenDataPio_Data(swigCPtr), false);
    return ret;
  }

  public virtual bool IsAccessCodeAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.HiddenDataPio_IsAccessCodeAvailable(swigCPtr);
    return ret;
  }

  public virtual bool IsDataAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.HiddenDataPio_IsDataAvailable(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.HiddenDataPio_Size(swigCPtr);
    return ret;
  }

}
}
