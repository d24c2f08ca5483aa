/*
 * Sends change and remote-update requests to native calls and returns each native int result
 * unchanged. Most calls name the target box by mask code and serial code. Calls that take wrapper
 * arguments convert them to handles with getCPtr, where null becomes a zero handle, and afterwards
 * rethrow any error the native side recorded as pending. The CreateRemoteContext overloads differ
 * only in how firm codes are given and in whether fAppend is passed.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Disposal works as in CmBox: the native programmer is deleted only when this wrapper owns it.
/// </summary>
public class CmBoxProgrammer : InterfaceObject {
  private HandleRef swigCPtr;

  internal CmBoxProgrammer(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmBoxProgrammer_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmBoxProgrammer obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmBoxProgrammer() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmBoxProgrammer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The name is passed as a CmString handle; a null name reaches native code as a zero pointer.
  /// </summary>
  public virtual int ChangeBoxName(ushort usMaskCode, uint ulSerialCode, CmString cmstrName) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_ChangeBoxName(swigCPtr, usMaskCode, ulSerialCode, CmString.getCPtr(cmstrName));
    // An error the native side recorded during the call is thrown here, so ret is not returned in
    // that case.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int ChangeBoxPassword(ushort usMaskCode, uint ulSerialCode, CmString cmstrOldPassword, CmString cmstrNewPassword) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_ChangeBoxPassword(swigCPtr, usMaskCode, ulSerialCode, CmString.getCPtr(cmstrOldPassword), CmString.getCPtr(cmstrNewPassword));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// fsIndicatorFlags is a bare ushort, such as CmBox.IndicatorControlId values cast to it; no
  /// wrapper argument is converted and no pending check follows.
  /// </summary>
  public virtual int ChangeLedStatus(ushort usMaskCode, uint ulSerialCode, ushort fsIndicatorFlags) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_ChangeLedStatus(swigCPtr, usMaskCode, ulSerialCode, fsIndicatorFlags);
    return ret;
  }

  /// <summary>
  /// fAppend is passed as given; the overload below leaves it out and calls a different native
  /// entry, so the value used there is set on the native side.
  /// </summary>
  public virtual int CreateRemoteContext(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, CmString cmstrRacFile, bool fAppend) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_CreateRemoteContext__SWIG_0(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, CmString.getCPtr(cmstrRacFile), fAppend);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int CreateRemoteContext(ushort usMaskCode, uint ulSerialCode, uint ulFirmCode, CmString cmstrRacFile) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_CreateRemoteContext__SWIG_1(swigCPtr, usMaskCode, ulSerialCode, ulFirmCode, CmString.getCPtr(cmstrRacFile));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Firm codes come as a raw pointer, with the count passed separately from it.
  /// </summary>
  public virtual int CreateRemoteContext(ushort usMaskCode, uint ulSerialCode, SWIGTYPE_p_unsigned_long pulFirmCodes, int nFirmCodeCount, CmString cmstrRacFile, bool fAppend) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_CreateRemoteContext__SWIG_2(swigCPtr, usMaskCode, ulSerialCode, SWIGTYPE_p_unsigned_long.getCPtr(pulFirmCodes), nFirmCodeCount, CmString.getCPtr(cmstrRacFile), fAppend);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int CreateRemoteContext(ushort usMaskCode, uint ulSerialCode, SWIGTYPE_p_unsigned_long pulFirmCodes, int nFirmCodeCount, CmString cmstrRacFile) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_CreateRemoteContext__SWIG_3(swigCPtr, usMaskCode, ulSerialCode, SWIGTYPE_p_unsigned_long.getCPtr(pulFirmCodes), nFirmCodeCount, CmString.getCPtr(cmstrRacFile));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The vector overloads are not virtual, unlike the others, so a subclass cannot override them;
  /// no count is passed, because the vector supplies its own length.
  /// </summary>
  public int CreateRemoteContext(ushort usMaskCode, uint ulSerialCode, CMULONGVector vulFirmCodes, CmString cmstrRacFile, bool fAppend) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_CreateRemoteContext__SWIG_4(swigCPtr, usMaskCode, ulSerialCode, CMULONGVector.getCPtr(vulFirmCodes), CmString.getCPtr(cmstrRacFile), fAppend);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int CreateRemoteContext(ushort usMaskCode, uint ulSerialCode, CMULONGVector vulFirmCodes, CmString cmstrRacFile) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_CreateRemoteContext__SWIG_5(swigCPtr, usMaskCode, ulSerialCode, CMULONGVector.getCPtr(vulFirmCodes), CmString.getCPtr(cmstrRacFile));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int ExecuteRemoteUpdate(ushort usMaskCode, uint ulSerialCode, CmString cmstrRauFile) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_ExecuteRemoteUpdate(swigCPtr, usMaskCode, ulSerialCode, CmString.getCPtr(cmstrRauFile));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both arguments are passed by handle, so any change the native side makes to cmbaRauDataNew is
  /// visible through the caller's wrapper; no mask or serial code is taken.
  /// </summary>
  public virtual int MergeUpdates(CmByteArrayList updateList, CmByteArray cmbaRauDataNew) {
    int ret = TeldevelCmHipApiPINVOKE.CmBoxProgrammer_MergeUpdates(swigCPtr, CmByteArrayList.getCPtr(updateList), CmByteArray.getCPtr(cmbaRauDataNew));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
}
