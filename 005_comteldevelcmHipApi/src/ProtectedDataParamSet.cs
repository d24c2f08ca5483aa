/*
 * Wraps a native parameter set that exposes one byte array through Data. It derives from
 * PioParamSet and uses the same upcast, ownership and locked Dispose pattern as the other
 * wrappers. Data builds a new non-owning CmByteArray on each call.
 */
namespace com.teldevel.cm.HipApi {

public class ProtectedDataParamSet : PioParamSet {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  internal ProtectedDataParamSet(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProtectedDataParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ProtectedDataParamSet obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ProtectedDataParamSet() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when owned, then lets PioParamSet run its own cleanup.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProtectedDataParamSet(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Overrides the base virtual so the class type comes from this object's own native entry point.
  /// </summary>
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ProtectedDataParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// No zero-pointer check is made, so the result is never null, and disposing it frees nothing.
  /// </summary>
  public virtual CmByteArray Data() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.ProtectedDataParamSet_Data(swigCPtr), false);
    return ret;
  }

}

}
