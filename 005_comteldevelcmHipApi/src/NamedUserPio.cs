/*
 * Reads the named-user option of a native item: user, domain and free text as native strings, a
 * hash as a native byte array, and flags and a mode enum. Each string or byte-array accessor wraps
 * the returned pointer with ownership false and does no zero check. A result therefore always
 * comes back as an object, never null, whatever the native side returned.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class NamedUserPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal NamedUserPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.NamedUserPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(NamedUserPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~NamedUserPio() {
    Dispose();
  }

  /// <summary>
  /// The flag is cleared before the native delete, and the handle is zeroed afterwards, so a second
  /// call does not free the object again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_NamedUserPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }


 
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.NamedUserPio_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The pointer is wrapped even if it is zero, so callers cannot tell a missing domain from the
  /// wrapper alone.
  /// </summary>
  public virtual CmString DomainName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.NamedUserPio_DomainName(swigCPtr), false);
    return ret;
  }

  public virtual CmByteArray Hash() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.NamedUserPio_Hash(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Worth checking before PlainText, which returns a wrapper regardless of whether plain text
  /// exists.
  /// </summary>
  public virtual bool IsPlainTextAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.NamedUserPio_IsPlainTextAvailable(swigCPtr);
    return ret;
  }

  public virtual bool IsSingleAllocation() {
    bool ret = TeldevelCmHipApiPINVOKE.NamedUserPio_IsSingleAllocation(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native int is cast straight to the enum. A number with no named member passes through as
  /// an unnamed enum value rather than failing.
  /// </summary>
  public virtual NamedUserCheckModeId Mode() {
    NamedUserCheckModeId ret = (NamedUserCheckModeId)TeldevelCmHipApiPINVOKE.NamedUserPio_Mode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Read as a raw number. Its meaning depends on UseNameList, which reports whether a name list
  /// applies.
  /// </summary>
  public virtual uint NameListId() {
    uint ret = TeldevelCmHipApiPINVOKE.NamedUserPio_NameListId(swigCPtr);
    return ret;
  }

  public virtual CmString PlainText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.NamedUserPio_PlainText(swigCPtr), false);
    return ret;
  }

  public virtual bool UseNameList() {
    bool ret = TeldevelCmHipApiPINVOKE.NamedUserPio_UseNameList(swigCPtr);
    return ret;
  }

  public virtual CmString UserDefinedText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.NamedUserPio_UserDefinedText(swigCPtr), false);
    return ret;
  }

  public virtual CmString UserName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.NamedUserPio_UserName(swigCPtr), false);
    return ret;
  }

}

}
