/*
 * Wraps a native parameter set for a firm item and forwards each getter and setter to the native
 * layer through the interop class, passing the stored handle every time. A wrapper either owns its
 * native object, as with the public constructors and Clone, or only refers to one it was handed,
 * and Dispose frees the native side only when it is the owner. Values read back as CmDateTime or
 * CmString are wrapped without ownership. Setters return the native int result unchanged, and
 * calls that pass another wrapper rethrow any exception the native side left pending.
 */
namespace com.teldevel.cm.HipApi
{
	public class FirmItemParamSet : global::System.IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper; HandleRef keeps the wrapper reachable during each
  /// native call, so the finalizer cannot free the object while a call is still running. It is
  /// reset to a zero handle once the wrapper is disposed.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. It is cleared before the delete, so a
  /// second Dispose cannot free the object twice.
  /// </summary>
  protected bool swigCMemOwn;
  internal FirmItemParamSet(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for a null wrapper, so native functions receive a null pointer and the
  /// managed code does not throw.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(FirmItemParamSet obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Finalizer path: runs the same Dispose logic when the wrapper was never disposed explicitly.
  /// </summary>
  ~FirmItemParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock serializes Dispose between an explicit call and the finalizer thread; the
    // zero-handle check turns every later call into a no-op.
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_FirmItemParamSet(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone is wrapped with ownership, so disposing it frees the native copy; returns
  /// null when native returns a zero pointer.
  /// </summary>
  public FirmItemParamSet Clone() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.FirmItemParamSet_Clone(swigCPtr);
    FirmItemParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new FirmItemParamSet(cPtr, true);
    return ret;
  }

  public FirmItemParamSet() : this(TeldevelCmHipApiPINVOKE.new_FirmItemParamSet__SWIG_0(), true) {
  }

  public FirmItemParamSet(uint ulFirmCode) : this(TeldevelCmHipApiPINVOKE.new_FirmItemParamSet__SWIG_1(ulFirmCode), true) {
  }

  /// <summary>
  /// Copy constructor: the native side builds a new object from fipars, and this wrapper owns it. A
  /// null fipars reaches native code as a zero pointer.
  /// </summary>
  public FirmItemParamSet(FirmItemParamSet fipars) : this(TeldevelCmHipApiPINVOKE.new_FirmItemParamSet__SWIG_2(FirmItemParamSet.getCPtr(fipars)), true) {
    // Rethrows an exception that the native copy routine recorded; by this point the wrapper has
    // already been built.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public ushort AccessCounter() {
    ushort ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_AccessCounter(swigCPtr);
    return ret;
  }

  public uint TargetFirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_TargetFirmCode(swigCPtr);
    return ret;
  }

  public CmDateTime FirmPreciseTime() {
    // Passed false as the ownership flag, so the returned CmDateTime is not marked as owner of the
    // native value it points to.
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.FirmItemParamSet_FirmPreciseTime(swigCPtr), false);
    return ret;
  }

  public uint FirmPreciseTimeIncrement() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_FirmPreciseTimeIncrement(swigCPtr);
    return ret;
  }

  public CmString FirmItemText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.FirmItemParamSet_FirmItemText(swigCPtr), false);
    return ret;
  }

  public bool IsBoxBased() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_IsBoxBased(swigCPtr);
    return ret;
  }

  public bool IsFileBased() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_IsFileBased(swigCPtr);
    return ret;
  }

  public bool IsRelativeFirmPreciseTime() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_IsRelativeFirmPreciseTime(swigCPtr);
    return ret;
  }

  public uint TransferPermissions() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_TransferPermissions(swigCPtr);
    return ret;
  }

  public uint UpdateCounter() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_UpdateCounter(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Like the other setters, this returns the native int result as is. No exception is raised here
  /// for a rejected value, so callers must check the result themselves.
  /// </summary>
  public int SetAccessCounter(ushort usAccessCounter) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAccessCounter(swigCPtr, usAccessCounter);
    return ret;
  }

  public int SetAccessCounterUnlimited() {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAccessCounterUnlimited(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A null cmdt is passed as a zero pointer; any exception recorded by native code is rethrown
  /// after the call.
  /// </summary>
  public int SetAbsoluteFirmPreciseTime(CmDateTime cmdt) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_0(swigCPtr, CmDateTime.getCPtr(cmdt));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each of these overloads calls its own native entry point. The shorter ones drop trailing
  /// components, so the three-argument form passes only year, month and day.
  /// </summary>
  public int SetAbsoluteFirmPreciseTime(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_1(swigCPtr, nYear, nMonth, nDay, nHour, nMinute, nSecond);
    return ret;
  }

  public int SetAbsoluteFirmPreciseTime(int nYear, int nMonth, int nDay, int nHour, int nMinute) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_2(swigCPtr, nYear, nMonth, nDay, nHour, nMinute);
    return ret;
  }

  public int SetAbsoluteFirmPreciseTime(int nYear, int nMonth, int nDay, int nHour) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_3(swigCPtr, nYear, nMonth, nDay, nHour);
    return ret;
  }

  public int SetAbsoluteFirmPreciseTime(int nYear, int nMonth, int nDay) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_4(swigCPtr, nYear, nMonth, nDay);
    return ret;
  }

  public int SetRelativeFirmPreciseTime(uint ulSeconds) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetRelativeFirmPreciseTime(swigCPtr, ulSeconds);
    return ret;
  }

  public int SetTargetFirmCode(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetTargetFirmCode(swigCPtr, ulFirmCode);
    return ret;
  }

  public int SetTypeBoxBased() {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetTypeBoxBased(swigCPtr);
    return ret;
  }

  public int SetTypeFileBased() {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetTypeFileBased(swigCPtr);
    return ret;
  }

  public int SetFirmItemText(CmString cmstrText) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetFirmItemText(swigCPtr, CmString.getCPtr(cmstrText));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetTransferPermissions(uint flCtrl) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetTransferPermissions(swigCPtr, flCtrl);
    return ret;
  }

  public int SetUpdateCounter(uint ulUpdateCounter) {
    int ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_SetUpdateCounter(swigCPtr, ulUpdateCounter);
    return ret;
  }

  public bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_IsEmpty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The enum is cast to int for the native call, so the PropertyId values must match the native
  /// numbering.
  /// </summary>
  public bool IsParameterSet(FirmItem.PropertyId idProperty) {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_IsParameterSet(swigCPtr, (int)idProperty);
    return ret;
  }

  public bool IsParameterValid(FirmItem.PropertyId idProperty) {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItemParamSet_IsParameterValid(swigCPtr, (int)idProperty);
    return ret;
  }

  /// <summary>
  /// Unlike the setters, this returns nothing, so the wrapper reports no result from the native
  /// reset.
  /// </summary>
  public void ResetParameter(FirmItem.PropertyId idProperty) {
    TeldevelCmHipApiPINVOKE.FirmItemParamSet_ResetParameter(swigCPtr, (int)idProperty);
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.FirmItemParamSet_Reset(swigCPtr);
  }

}
}
