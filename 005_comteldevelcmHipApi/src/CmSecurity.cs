/*
 * Wraps a native security object that reports license profiles, transfer permissions and access
 * modes, answers per-firm-code permission checks and validates a signed log file. The table and
 * permission getters wrap the returned native pointer without taking ownership. The Can methods
 * pass a firm code, plus a product code in some product-item overloads, and return the native int
 * as is. Lifetime handling matches the other InterfaceObject wrappers: the base holds the upcast
 * handle, and Dispose releases this handle before calling base.Dispose. SecurityFeatureId gives
 * each feature its own bit.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmSecurity : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base is built from the upcast pointer, and this class keeps the original pointer;
  /// cMemoryOwn decides whether Dispose deletes it.
  /// </summary>
  internal CmSecurity(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmSecurity_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmSecurity obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmSecurity() {
    Dispose();
  }

  public override void Dispose() {
    // Repeatable under the lock: the handle is zeroed on the first call, and the ownership flag is
    // cleared before the delete so the native object is freed once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmSecurity(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_GetClassType(swigCPtr);
    return ret;
  }

  public virtual LicenseProfileTable LicenseProfiles() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmSecurity_LicenseProfiles(swigCPtr);
    // The result is wrapped with ownership false, so disposing it never deletes the native table;
    // a zero pointer gives null, which callers must check.
    LicenseProfileTable ret = (cPtr == IntPtr.Zero) ? null : new LicenseProfileTable(cPtr, false);
    return ret;
  }

  public virtual LicenseTransferVendorPermissions LicenseTransferPermissions(uint ulFirmCode) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmSecurity_LicenseTransferPermissions(swigCPtr, ulFirmCode);
    // Also wrapped without ownership; a firm code with no native result yields null.
    LicenseTransferVendorPermissions ret = (cPtr == IntPtr.Zero) ? null : new LicenseTransferVendorPermissions(cPtr, false);
    return ret;
  }

  public virtual LicenseAccessModeId LicenseAccessMode() {
    // The native int is cast straight to the enum; C# keeps values with no named member, so
    // callers may get an undefined LicenseAccessModeId.
    LicenseAccessModeId ret = (LicenseAccessModeId)TeldevelCmHipApiPINVOKE.CmSecurity_LicenseAccessMode(swigCPtr);
    return ret;
  }

  public virtual NetworkAccessModeId NetworkAccessMode() {
    NetworkAccessModeId ret = (NetworkAccessModeId)TeldevelCmHipApiPINVOKE.CmSecurity_NetworkAccessMode(swigCPtr);
    return ret;
  }

  public virtual int CanAddFirmItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanAddFirmItem(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanUpdateFirmItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanUpdateFirmItem(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanDeleteFirmItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanDeleteFirmItem(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanAddEnableBlock(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanAddEnableBlock(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanUpdateEnableBlock(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanUpdateEnableBlock(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanDeleteEnableBlock(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanDeleteEnableBlock(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanAttachEnableBlock(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanAttachEnableBlock(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanDetachEnableBlock(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanDetachEnableBlock(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanAddProductItem(uint ulFirmCode, uint ulProductCode) {
    // The overload with ulProductCode and the one without it call separate native entries; the
    // same split holds for the update and delete checks below.
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanAddProductItem__SWIG_0(swigCPtr, ulFirmCode, ulProductCode);
    return ret;
  }

  public virtual int CanAddProductItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanAddProductItem__SWIG_1(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanUpdateProductItem(uint ulFirmCode, uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanUpdateProductItem__SWIG_0(swigCPtr, ulFirmCode, ulProductCode);
    return ret;
  }

  public virtual int CanUpdateProductItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanUpdateProductItem__SWIG_1(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanDeleteProductItem(uint ulFirmCode, uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanDeleteProductItem__SWIG_0(swigCPtr, ulFirmCode, ulProductCode);
    return ret;
  }

  public virtual int CanDeleteProductItem(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanDeleteProductItem__SWIG_1(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanValidateSignedList(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanValidateSignedList(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanValidateFirmItemDeletion(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanValidateFirmItemDeletion(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanUseCmActBindingToNothing(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanUseCmActBindingToNothing(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanCreateCmActTrialLicenses(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanCreateCmActTrialLicenses(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int CanCreateCmCloudContainer(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_CanCreateCmCloudContainer(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual int ValidateSignedLogFile(CmString cmstrPubKeyFile, CmString cmstrLogPath) {
    // Both paths go over as native string handles; a null CmString becomes a zero handle, and any
    // queued native exception is rethrown.
    int ret = TeldevelCmHipApiPINVOKE.CmSecurity_ValidateSignedLogFile(swigCPtr, CmString.getCPtr(cmstrPubKeyFile), CmString.getCPtr(cmstrLogPath));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each member is a distinct bit, so values can be combined with | and tested with &amp;; for
  /// example eAddFirmItem | eUpdateFirmItem is 1 + 4 = 5. Without a Flags attribute, ToString of
  /// such a combination prints the number.
  /// </summary>
  public enum SecurityFeatureId {
    eAddFirmItem = 1,
    eDeleteFirmItem = 2,
    eUpdateFirmItem = 4,
    eAddProductItem = 8,
    eDeleteProductItem = 16,
    eUpdateProductItem = 32,
    eAddEnablingBlock = 64,
    eDeleteEnablingBlock = 128,
    eUpdateEnablingBlock = 256,
    eAttachEnablingBlock = 512,
    /// <summary>
    /// No member uses 1024, 2048 or 4096.
    /// </summary>
    eGetBoxTimeSign = 8192,
    eDeleteFirmItemSign = 16384,
    eListSign = 32768,
    eEncrypt = 65536,
    ePriceDeduct = 131072,
    /// <summary>
    /// 0x80000000 is outside int range, so unchecked is needed for the cast to compile. The value
    /// is the sign bit, int.MinValue (-2147483648), which makes this the only negative member.
    /// </summary>
    eCmActBindingToNothing = unchecked((int)0x80000000),
    /// <summary>
    /// 0x100000 is 1048576 and 0x200000 is 2097152; the bits 0x40000 and 0x80000 between
    /// ePriceDeduct and this member are unused.
    /// </summary>
    eCmActTrialLicenses = 0x100000,
    eCreateCmCloudContainer = 0x200000
  }

}

}
