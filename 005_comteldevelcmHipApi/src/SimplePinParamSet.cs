/*
 * Holds the native parameter set for a simple PIN operation and reads and writes each parameter
 * through P/Invoke. Setters return the native int result unchanged. The PropertyId values, passed
 * as ints, let callers test or clear a single parameter, while Reset, IsEmpty and Verify act on
 * the whole set natively. Instances built by a public constructor or by Clone own their native
 * object, and Dispose frees it at most once.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class SimplePinParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must delete the native object; it is protected so derived
  /// wrappers can clear it.
  /// </summary>
  protected bool swigCMemOwn;
  
  internal SimplePinParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  internal static HandleRef getCPtr(SimplePinParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SimplePinParamSet() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero handle means the wrapper is already disposed; the block is skipped and only
      // finalization is suppressed.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_SimplePinParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone wrapper owns its pointer, so disposing it frees the native copy.
  /// </summary>
  public SimplePinParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.SimplePinParamSet_Clone(swigCPtr);
    SimplePinParamSet ret = (cPtr == IntPtr.Zero) ? null : new SimplePinParamSet(cPtr, true);
    return ret;
  }

  public SimplePinParamSet() : this(TeldevelCmHipApiPINVOKE.new_SimplePinParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// A null sppars reaches native code as a zero pointer through getCPtr, and any exception native
  /// code recorded is thrown on the next line.
  /// </summary>
  public SimplePinParamSet(SimplePinParamSet sppars) : this(TeldevelCmHipApiPINVOKE.new_SimplePinParamSet__SWIG_1(SimplePinParamSet.getCPtr(sppars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public int BlockIndex() {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_BlockIndex(swigCPtr);
    return ret;
  }

  public bool IsEnabled() {
    bool ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_IsEnabled(swigCPtr);
    return ret;
  }

  public bool IsTemporaryMode() {
    bool ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_IsTemporaryMode(swigCPtr);
    return ret;
  }

  public EnablingAccessCodeParamSet NewAccessCode() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.SimplePinParamSet_NewAccessCode(swigCPtr);
    // Wrapped with ownership false, unlike Clone's true, and a zero pointer gives null instead of
    // a wrapper.
    EnablingAccessCodeParamSet ret = (cPtr == IntPtr.Zero) ? null : new EnablingAccessCodeParamSet(cPtr, false);
    return ret;
  }

  public EnablingAccessCodeParamSet TargetAccessCode() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.SimplePinParamSet_TargetAccessCode(swigCPtr);
    // Handled the same way as NewAccessCode: no ownership, and null when native code returns a
    // zero pointer.
    EnablingAccessCodeParamSet ret = (cPtr == IntPtr.Zero) ? null : new EnablingAccessCodeParamSet(cPtr, false);
    return ret;
  }

  public uint TargetFirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_TargetFirmCode(swigCPtr);
    return ret;
  }

  public int SetBlockIndex(int idx) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetBlockIndex(swigCPtr, idx);
    return ret;
  }

  public int SetEnabled(bool fEnabled) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetEnabled(swigCPtr, fEnabled);
    return ret;
  }

  /// <summary>
  /// The byte array and string overloads call separate native entry points, and both rethrow a
  /// pending native exception before returning.
  /// </summary>
  public int SetNewAccessCode(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetNewAccessCode__SWIG_0(swigCPtr, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetNewAccessCode(CmString cmstrInput) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetNewAccessCode__SWIG_1(swigCPtr, CmString.getCPtr(cmstrInput));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetTargetAccessCode(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetTargetAccessCode__SWIG_0(swigCPtr, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetTargetAccessCode(CmString cmstrInput) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetTargetAccessCode__SWIG_1(swigCPtr, CmString.getCPtr(cmstrInput));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetTargetFirmCode(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetTargetFirmCode(swigCPtr, ulFirmCode);
    return ret;
  }

  public int SetTemporaryMode(bool fTemporary) {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_SetTemporaryMode(swigCPtr, fTemporary);
    return ret;
  }

  public bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_IsEmpty(swigCPtr);
    return ret;
  }

  public bool IsParameterSet(SimplePinParamSet.PropertyId idProperty) {
    // The enum is cast to int before the call, and ResetParameter uses the same mapping.
    bool ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_IsParameterSet(swigCPtr, (int)idProperty);
    return ret;
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.SimplePinParamSet_Reset(swigCPtr);
  }

  public void ResetParameter(SimplePinParamSet.PropertyId idProperty) {
    TeldevelCmHipApiPINVOKE.SimplePinParamSet_ResetParameter(swigCPtr, (int)idProperty);
  }

  public int Verify() {
    int ret = TeldevelCmHipApiPINVOKE.SimplePinParamSet_Verify(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Members take implicit values 0 to 5 in declaration order, so eBlockIndex is 0 and
  /// eTemporaryMode is 5. Reordering the members changes what native code receives.
  /// </summary>
  public enum PropertyId {
    eBlockIndex, 
    eEnablingMode, 
    eNewAccessCode, 
    eTargetAccessCode, 
    eTargetFirmCode, 
    eTemporaryMode
  }

}
}
