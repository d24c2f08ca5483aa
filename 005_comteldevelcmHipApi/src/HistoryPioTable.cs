/*
 * Wraps a native table of history entries and offers three ways to reach one: by position, by
 * history index and by time stamp. Each lookup turns a zero native pointer into null and otherwise
 * returns a new HistoryPio wrapper passed false as the ownership flag. Size and IsEmpty come
 * straight from native calls.
 */
namespace com.teldevel.cm.HipApi
{
	public class HistoryPioTable : InterfaceObject {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  internal HistoryPioTable(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.HistoryPioTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(HistoryPioTable obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~HistoryPioTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_HistoryPioTable(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.HistoryPioTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Looks up an entry by history index; this is a separate native lookup from At, which takes a
  /// table position.
  /// </summary>
  public virtual HistoryPio FindByHistoryIndex(int idxHist) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.HistoryPioTable_FindByHistoryIndex(swigCPtr, idxHist);
    HistoryPio ret = (cPtr == global::System.IntPtr.Zero) ? null : new HistoryPio(cPtr, false);
    return ret;
  }

  public virtual HistoryPio FindByTimeStamp(CmDateTime cmdtTimeStamp) {
    // A null cmdtTimeStamp is passed to native code as a zero pointer.
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.HistoryPioTable_FindByTimeStamp(swigCPtr, CmDateTime.getCPtr(cmdtTimeStamp));
    HistoryPio ret = (cPtr == global::System.IntPtr.Zero) ? null : new HistoryPio(cPtr, false);
    // The pending-exception check follows construction of the wrapper, so a native error still
    // throws even when a pointer came back.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Position-based access with no range check in the wrapper, so keep idx below Size().
  /// </summary>
  public virtual HistoryPio At(int idx) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.HistoryPioTable_At(swigCPtr, idx);
    HistoryPio ret = (cPtr == global::System.IntPtr.Zero) ? null : new HistoryPio(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.HistoryPioTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.HistoryPioTable_Size(swigCPtr);
    return ret;
  }

}
}
