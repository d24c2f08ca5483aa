/*
 * Wraps a native table of firm items and forwards each query to the native layer. Lookups by
 * position or firm code return new FirmItem wrappers passed false as the ownership flag, or null
 * when native code returns a zero pointer.
 */
namespace com.teldevel.cm.HipApi
{
	public class FirmItemTable : InterfaceObject {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// The base receives the pointer converted to the base type, while this class keeps the original
  /// pointer for its own calls.
  /// </summary>
  internal FirmItemTable(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.FirmItemTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(FirmItemTable obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirmItemTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_FirmItemTable(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      // Base Dispose runs after this class has already released its native object and cleared the
      // inherited ownership flag.
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The wrapper does no bounds check and passes idx straight to native code; a zero pointer coming
  /// back yields null. Each call creates a fresh wrapper.
  /// </summary>
  public virtual FirmItem At(int idx) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.FirmItemTable_At(swigCPtr, idx);
    FirmItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new FirmItem(cPtr, false);
    return ret;
  }

  public virtual bool Exists(uint ulFirmCode) {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemTable_Exists(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual FirmItem Find(uint ulFirmCode) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.FirmItemTable_Find(swigCPtr, ulFirmCode);
    FirmItem ret = (cPtr == global::System.IntPtr.Zero) ? null : new FirmItem(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemTable_Size(swigCPtr);
    return ret;
  }

}
}
