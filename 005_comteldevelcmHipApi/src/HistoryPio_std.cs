/*
 * Wraps one native history entry of a product item option and forwards each accessor to the native
 * layer. Byte arrays, time stamps and the hardware identifier come back as wrappers passed false
 * as the ownership flag. Status and TransferType cast native ints directly to enums.
 */
namespace com.teldevel.cm.HipApi
{
	public class HistoryPio : ProductItemOption {
  /// <summary>
  /// Pointer of this derived type; the base keeps the upcast one.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  internal HistoryPio(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.HistoryPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(HistoryPio obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~HistoryPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_HistoryPio(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.HistoryPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmByteArray ConfirmedTransferId() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.HistoryPio_ConfirmedTransferId(swigCPtr), false);
    return ret;
  }

  public virtual int Index() {
    int ret = TeldevelCmHipApiPINVOKE.HistoryPio_Index(swigCPtr);
    return ret;
  }

  public virtual CmDateTime TimeStamp() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.HistoryPio_TimeStamp(swigCPtr), false);
    return ret;
  }

  public virtual HardwareId HardwareIdentifier() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.HistoryPio_HardwareIdentifier(swigCPtr);
    // A zero native pointer gives null here. The byte-array and date getters, by contrast, build a
    // wrapper without checking the pointer.
    HardwareId ret = (cPtr == global::System.IntPtr.Zero) ? null : new HardwareId(cPtr, false);
    return ret;
  }

  public virtual uint ReceiverLtUpdateCounter() {
    uint ret = TeldevelCmHipApiPINVOKE.HistoryPio_ReceiverLtUpdateCounter(swigCPtr);
    return ret;
  }

  public virtual HistoryPio.HistoryStatusId Status() {
    // This is a plain cast, so a native value outside 0 to 4 is not rejected and becomes an
    // unnamed HistoryStatusId. For example, a native 4 maps to eStatusActive.
    HistoryPio.HistoryStatusId ret = (HistoryPio.HistoryStatusId)TeldevelCmHipApiPINVOKE.HistoryPio_Status(swigCPtr);
    return ret;
  }

  public virtual CmByteArray TransferId() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.HistoryPio_TransferId(swigCPtr), false);
    return ret;
  }

  public virtual TransferTypeId TransferType() {
    TransferTypeId ret = (TransferTypeId)TeldevelCmHipApiPINVOKE.HistoryPio_TransferType(swigCPtr);
    return ret;
  }

  public virtual CmDateTime BorrowExpirationTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.HistoryPio_BorrowExpirationTime(swigCPtr), false);
    return ret;
  }

  public virtual uint TransferredQuantity() {
    uint ret = TeldevelCmHipApiPINVOKE.HistoryPio_TransferredQuantity(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The numbering must stay aligned with the native status values, because Status converts by
  /// direct cast.
  /// </summary>
  public enum HistoryStatusId {
    eStatusHidden = 0,
    eStatusInPushTransit = 1,
    eStatusInReturnTransit = 2,
    eStatusInPullTransit = 3,
    eStatusActive = 4
 }
}
}
