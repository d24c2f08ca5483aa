/*
 * Wraps a native product item option that holds a byte array, exposed through Data and Size. It
 * derives from ProductItemOption and uses the same upcast, ownership and locked Dispose pattern as
 * the other wrappers.
 */
namespace com.teldevel.cm.HipApi {

public class ProtectedDataPio : ProductItemOption {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  internal ProtectedDataPio(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProtectedDataPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ProtectedDataPio obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ProtectedDataPio() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when owned, then hands over to the ProductItemOption cleanup.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProtectedDataPio(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ProtectedDataPio_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns a new non-owning CmByteArray on every call, with no zero check.
  /// </summary>
  public virtual CmByteArray Data() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.ProtectedDataPio_Data(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Read straight from the native object, not computed from the array that Data returns.
  /// </summary>
  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.ProtectedDataPio_Size(swigCPtr);
    return ret;
  }

}

}
