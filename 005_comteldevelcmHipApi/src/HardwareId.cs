/*
 * Wraps a native hardware identifier and exposes its raw bytes, type tests and numeric parts by
 * forwarding each call with the stored handle. It derives from InterfaceObject, so construction
 * hands the base a converted pointer, and Dispose releases this class's part before calling the
 * base.
 */
namespace com.teldevel.cm.HipApi
{
	public class HardwareId : InterfaceObject {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  internal HardwareId(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.HardwareId_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(HardwareId obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~HardwareId() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // The delete runs only while the inherited ownership flag is set. The flag is cleared first,
      // so repeat calls skip the delete.
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_HardwareId(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.HardwareId_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmByteArray Data() {
    // The byte array is wrapped with ownership false and refers to data exposed by this
    // identifier; a new wrapper is built on each call.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.HardwareId_Data(swigCPtr), false);
    return ret;
  }

  public virtual bool IsCmDongleSerialNumber() {
    bool ret = TeldevelCmHipApiPINVOKE.HardwareId_IsCmDongleSerialNumber(swigCPtr);
    return ret;
  }

  public virtual bool IsComputerId() {
    bool ret = TeldevelCmHipApiPINVOKE.HardwareId_IsComputerId(swigCPtr);
    return ret;
  }

  public virtual bool IsValid() {
    bool ret = TeldevelCmHipApiPINVOKE.HardwareId_IsValid(swigCPtr);
    return ret;
  }

  public virtual ushort MaskCode() {
    ushort ret = TeldevelCmHipApiPINVOKE.HardwareId_MaskCode(swigCPtr);
    return ret;
  }

  public virtual uint SerialCode() {
    uint ret = TeldevelCmHipApiPINVOKE.HardwareId_SerialCode(swigCPtr);
    return ret;
  }

}
}
