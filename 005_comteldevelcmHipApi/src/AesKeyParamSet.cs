/*
 * Wraps a native AES key parameter set that holds a key, a key length and flags for random or
 * user-defined keys. It is a root wrapper implementing IDisposable directly rather than through
 * InterfaceObject. The constructors and Clone create owning wrappers, while Key returns a
 * non-owning one. The setters and Reset change the native state, and the setters return the native
 * int result unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class AesKeyParamSet : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// This flag tells Dispose whether the native object must be deleted here.
  /// </summary>
  protected bool swigCMemOwn;

  internal AesKeyParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Passing null yields a zero handle, so callers such as the copy constructor never dereference a
  /// null wrapper.
  /// </summary>
  internal static HandleRef getCPtr(AesKeyParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~AesKeyParamSet() {
    Dispose();
  }

  /// <summary>
  /// Because no base wrapper exists, Dispose ends after suppressing finalization and makes no base
  /// call.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_AesKeyParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The clone is wrapped as owning, so disposing it frees the native copy.
  /// </summary>
  public AesKeyParamSet Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.AesKeyParamSet_Clone(swigCPtr);
    AesKeyParamSet ret = (cPtr == IntPtr.Zero) ? null : new AesKeyParamSet(cPtr, true);
    return ret;
  }

  /// <summary>
  /// The new native object is owned by this wrapper.
  /// </summary>
  public AesKeyParamSet() : this(TeldevelCmHipApiPINVOKE.new_AesKeyParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// A native failure during the copy is raised as a pending exception and thrown here after the
  /// wrapper is built.
  /// </summary>
  public AesKeyParamSet(AesKeyParamSet aesKeyPars) : this(TeldevelCmHipApiPINVOKE.new_AesKeyParamSet__SWIG_1(AesKeyParamSet.getCPtr(aesKeyPars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The key wrapper is built with false as its ownership flag.
  /// </summary>
  public CmByteArray Key() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.AesKeyParamSet_Key(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// The native int is cast to AesKeyLength without a range check.
  /// </summary>
  public AesKeyLength KeyLength() {
    AesKeyLength ret = (AesKeyLength)TeldevelCmHipApiPINVOKE.AesKeyParamSet_KeyLength(swigCPtr);
    return ret;
  }

  public bool IsRandomKeyGeneration() {
    bool ret = TeldevelCmHipApiPINVOKE.AesKeyParamSet_IsRandomKeyGeneration(swigCPtr);
    return ret;
  }

  public bool IsUserDefinedKeySet() {
    bool ret = TeldevelCmHipApiPINVOKE.AesKeyParamSet_IsUserDefinedKeySet(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The enum is passed to native code as its int value.
  /// </summary>
  public int SetKeyLength(AesKeyLength keyLength) {
    int ret = TeldevelCmHipApiPINVOKE.AesKeyParamSet_SetKeyLength(swigCPtr, (int)keyLength);
    return ret;
  }

  /// <summary>
  /// The key argument is converted with CmByteArray.getCPtr, and any pending native exception is
  /// thrown before the status is returned.
  /// </summary>
  public int SetKey(CmByteArray cmbaKeyLE) {
    int ret = TeldevelCmHipApiPINVOKE.AesKeyParamSet_SetKey(swigCPtr, CmByteArray.getCPtr(cmbaKeyLE));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetRandomKeyGeneration() {
    int ret = TeldevelCmHipApiPINVOKE.AesKeyParamSet_SetRandomKeyGeneration(swigCPtr);
    return ret;
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.AesKeyParamSet_Reset(swigCPtr);
  }

}

}
