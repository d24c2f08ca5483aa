/*
 * Root wrapper for a native programming engine. Managed code constructs it, then calls one
 * Initialize overload to point it at a port, or at context and update data given as file names
 * (CmString) or bytes (CmByteArray), optionally with a CmActParamSet. It then reaches the
 * programmers, security, CmAct control and target box table through accessors. Unlike the other
 * wrappers, it implements IDisposable directly and declares the swigCMemOwn flag itself. Every
 * accessor returns a non-owning wrapper or null, so those objects are never deleted through their
 * wrappers. Int results are native status values, and LastErrorCode and LastErrorText read the
 * engine's last error.
 */
namespace com.teldevel.cm.HipApi {

public class ProgrammingEngine : global::System.IDisposable {
  /// <summary>
  /// The native engine pointer inside a HandleRef, which keeps this wrapper alive during each
  /// native call.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Protected so subclasses can read it. It is true when the public constructor created the native
  /// object, or when an internal caller passed true.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// There is no base wrapper to upcast for, so the pointer is stored exactly as given.
  /// </summary>
  internal ProgrammingEngine(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ProgrammingEngine obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, and goes through the same locked path.
  /// </summary>
  ~ProgrammingEngine() {
    Dispose();
  }

  /// <summary>
  /// Virtual so subclasses can extend cleanup. There is no base Dispose to chain to, so this method
  /// ends the chain.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // Ownership is cleared before the delete, which makes a second Dispose, or the finalizer
        // after an explicit Dispose, a no-op.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProgrammingEngine(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Creates and owns a new native engine.
  /// </summary>
  public ProgrammingEngine() : this(TeldevelCmHipApiPINVOKE.new_ProgrammingEngine(), true) {
  }

  /// <summary>
  /// Port-based form with a uint control value sent unchanged; the five-argument overload below
  /// reaches a separate entry point without it. Each enum is passed as its int value. Neither port
  /// overload takes a wrapper argument, so neither checks for a pending exception.
  /// </summary>
  public int Initialize(PortTypeId idPort, NetworkAccessModeId networkAccessModeTarget, LicenseAccessModeId licenseAccessModeTarget, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity, uint flCtrlDirectMode) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_0(swigCPtr, (int)idPort, (int)networkAccessModeTarget, (int)licenseAccessModeTarget, (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity, flCtrlDirectMode);
    return ret;
  }

  public int Initialize(PortTypeId idPort, NetworkAccessModeId networkAccessModeTarget, LicenseAccessModeId licenseAccessModeTarget, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_1(swigCPtr, (int)idPort, (int)networkAccessModeTarget, (int)licenseAccessModeTarget, (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    return ret;
  }

  /// <summary>
  /// File-based overloads pass the three CmString paths as pointers, each zero when null. The type
  /// of the sixth argument picks the native entry point. For example, passing true reaches
  /// __SWIG_2, passing the constant 0 (convertible to uint) reaches __SWIG_4, and omitting it
  /// reaches __SWIG_3.
  /// </summary>
  public int Initialize(CmString cmstrContextFile, CmString cmstrUpdateFile, CmString cmstrModifiedContextFile, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity, bool fValidateSignature) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_2(swigCPtr, CmString.getCPtr(cmstrContextFile), CmString.getCPtr(cmstrUpdateFile), CmString.getCPtr(cmstrModifiedContextFile), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity, fValidateSignature);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmString cmstrContextFile, CmString cmstrUpdateFile, CmString cmstrModifiedContextFile, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_3(swigCPtr, CmString.getCPtr(cmstrContextFile), CmString.getCPtr(cmstrUpdateFile), CmString.getCPtr(cmstrModifiedContextFile), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmString cmstrContextFile, CmString cmstrUpdateFile, CmString cmstrModifiedContextFile, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity, uint flCtrlCmFasMode) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_4(swigCPtr, CmString.getCPtr(cmstrContextFile), CmString.getCPtr(cmstrUpdateFile), CmString.getCPtr(cmstrModifiedContextFile), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity, flCtrlCmFasMode);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The same three shapes for in-memory data: a bool reaches __SWIG_5, no sixth argument reaches
  /// __SWIG_6, and a uint reaches __SWIG_7.
  /// </summary>
  public int Initialize(CmByteArray cmbaContextData, CmByteArray cmbaUpdateData, CmByteArray cmbaModifiedContextData, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity, bool fValidateSignature) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_5(swigCPtr, CmByteArray.getCPtr(cmbaContextData), CmByteArray.getCPtr(cmbaUpdateData), CmByteArray.getCPtr(cmbaModifiedContextData), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity, fValidateSignature);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmByteArray cmbaContextData, CmByteArray cmbaUpdateData, CmByteArray cmbaModifiedContextData, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_6(swigCPtr, CmByteArray.getCPtr(cmbaContextData), CmByteArray.getCPtr(cmbaUpdateData), CmByteArray.getCPtr(cmbaModifiedContextData), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmByteArray cmbaContextData, CmByteArray cmbaUpdateData, CmByteArray cmbaModifiedContextData, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity, uint flCtrlCmFasMode) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_7(swigCPtr, CmByteArray.getCPtr(cmbaContextData), CmByteArray.getCPtr(cmbaUpdateData), CmByteArray.getCPtr(cmbaModifiedContextData), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity, flCtrlCmFasMode);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The CmActParamSet variants come in pairs. Those without a modified-context argument reach
  /// __SWIG_8 for files and __SWIG_9 for bytes; those with one reach __SWIG_10 and __SWIG_11. None
  /// of them take a flag.
  /// </summary>
  public int Initialize(CmString cmstrContextFile, CmString cmstrUpdateFile, CmActParamSet cmapars, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_8(swigCPtr, CmString.getCPtr(cmstrContextFile), CmString.getCPtr(cmstrUpdateFile), CmActParamSet.getCPtr(cmapars), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmByteArray cmbaContextData, CmByteArray cmbaUpdateData, CmActParamSet cmapars, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_9(swigCPtr, CmByteArray.getCPtr(cmbaContextData), CmByteArray.getCPtr(cmbaUpdateData), CmActParamSet.getCPtr(cmapars), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmString cmstrContextFile, CmString cmstrUpdateFile, CmString cmstrModifiedContextFile, CmActParamSet cmapars, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_10(swigCPtr, CmString.getCPtr(cmstrContextFile), CmString.getCPtr(cmstrUpdateFile), CmString.getCPtr(cmstrModifiedContextFile), CmActParamSet.getCPtr(cmapars), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int Initialize(CmByteArray cmbaContextData, CmByteArray cmbaUpdateData, CmByteArray cmbaModifiedContextData, CmActParamSet cmapars, NetworkAccessModeId networkAccessModeSecurity, LicenseAccessModeId licenseAccessModeSecurity) {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Initialize__SWIG_11(swigCPtr, CmByteArray.getCPtr(cmbaContextData), CmByteArray.getCPtr(cmbaUpdateData), CmByteArray.getCPtr(cmbaModifiedContextData), CmActParamSet.getCPtr(cmapars), (int)networkAccessModeSecurity, (int)licenseAccessModeSecurity);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Acts on the existing native engine and returns its status; no new native object is created.
  /// </summary>
  public int Reset() {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Reset(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call wraps the pointer in a new non-owning object, so two results for the same native
  /// programmer are never reference-equal.
  /// </summary>
  public CmBoxProgrammer BoxProgrammer() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_BoxProgrammer(swigCPtr);
    CmBoxProgrammer ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmBoxProgrammer(cPtr, false);
    return ret;
  }

  public CmEnablingProgrammer EnablingProgrammer() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_EnablingProgrammer(swigCPtr);
    CmEnablingProgrammer ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmEnablingProgrammer(cPtr, false);
    return ret;
  }

  public CmFirmItemProgrammer FirmItemProgrammer() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_FirmItemProgrammer(swigCPtr);
    CmFirmItemProgrammer ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmFirmItemProgrammer(cPtr, false);
    return ret;
  }

  public CmProductItemProgrammer ProductItemProgrammer() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_ProductItemProgrammer(swigCPtr);
    CmProductItemProgrammer ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmProductItemProgrammer(cPtr, false);
    return ret;
  }

  public CmTokenProgrammer TokenProgrammer() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_TokenProgrammer(swigCPtr);
    CmTokenProgrammer ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmTokenProgrammer(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Like the other accessors, this returns null when the native pointer is zero.
  /// </summary>
  public CmActControl CmAct() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_CmAct(swigCPtr);
    CmActControl ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmActControl(cPtr, false);
    return ret;
  }

  public CmSecurity Security() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_Security(swigCPtr);
    CmSecurity ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmSecurity(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The table wrapper does not own the native table, so disposing it leaves the engine's boxes
  /// intact.
  /// </summary>
  public CmBoxTable TargetBoxes() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProgrammingEngine_TargetBoxes(swigCPtr);
    CmBoxTable ret = (cPtr == global::System.IntPtr.Zero) ? null : new CmBoxTable(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Reads the engine's stored error code; LastErrorText gives the matching text.
  /// </summary>
  public int LastErrorCode() {
    int ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_LastErrorCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// No zero check is made, so this always returns a non-null CmString that does not own its native
  /// string.
  /// </summary>
  public CmString LastErrorText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.ProgrammingEngine_LastErrorText(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Both flags are read from native state on every call, not cached in the wrapper.
  /// </summary>
  public bool IsDirectProgramming() {
    bool ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_IsDirectProgramming(swigCPtr);
    return ret;
  }

  public bool IsRemoteActivation() {
    bool ret = TeldevelCmHipApiPINVOKE.ProgrammingEngine_IsRemoteActivation(swigCPtr);
    return ret;
  }

}

}
