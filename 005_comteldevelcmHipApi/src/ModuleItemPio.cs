/*
 * Exposes one native module item as a product item option. Every accessor reads from the native
 * object through its handle. Each nested option (tables, time limits, counters, data blocks,
 * texts) comes back as a new non-owning wrapper, or as null when the native side returns a zero
 * pointer. The wrappers share the native lifetime of this item rather than copying its data, so
 * disposing a returned wrapper never deletes the native option.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ModuleItemPio : ProductItemOption {
  private HandleRef swigCPtr;

  /// <summary>
  /// The derived pointer is kept for calls made by this class, while the base stores the upcast
  /// form for its own calls.
  /// </summary>
  internal ModuleItemPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ModuleItemPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ModuleItemPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ModuleItemPio() {
    Dispose();
  }

  /// <summary>
  /// Ownership is dropped before the native delete, and the handle is then zeroed so that repeated
  /// calls, or the finalizer running afterwards, do nothing further.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ModuleItemPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }



  /// <summary>
  /// Overrides the base so that the type code is read from the native object as this derived kind.
  /// </summary>
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ModuleItemPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual ushort ItemReference() {
    ushort ret = TeldevelCmHipApiPINVOKE.ModuleItemPio_ItemReference(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The mask and the exclusive flag are passed unchanged to the native check. The matching rule
  /// for several bits, with or without exclusivity, is decided natively.
  /// </summary>
  public virtual bool IsFeatureSet(uint ulFeatureMap, bool fExclusive) {
    bool ret = TeldevelCmHipApiPINVOKE.ModuleItemPio_IsFeatureSet__SWIG_0(swigCPtr, ulFeatureMap, fExclusive);
    return ret;
  }

  /// <summary>
  /// This overload passes no exclusive flag, so the native side applies its own default.
  /// </summary>
  public virtual bool IsFeatureSet(uint ulFeatureMap) {
    bool ret = TeldevelCmHipApiPINVOKE.ModuleItemPio_IsFeatureSet__SWIG_1(swigCPtr, ulFeatureMap);
    return ret;
  }

  public virtual ushort ModuleItemIdentifier() {
    ushort ret = TeldevelCmHipApiPINVOKE.ModuleItemPio_ModuleItemIdentifier(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The table is wrapped with ownership false, so Dispose on it leaves the native table alone. A
  /// zero pointer yields null, which callers must check before use.
  /// </summary>
  public virtual ProductItemOptionTable ProductItemOptions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_ProductItemOptions(swigCPtr);
    ProductItemOptionTable ret = (cPtr == IntPtr.Zero) ? null : new ProductItemOptionTable(cPtr, false);
    return ret;
  }

  /// <summary>
  /// This follows the same non-owning pattern as ProductItemOptions, but targets the universal-data
  /// options, which are kept in their own table type.
  /// </summary>
  public virtual UniversalDataPioTable UniversalDataProductItemOptions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_UniversalDataProductItemOptions(swigCPtr);
    UniversalDataPioTable ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPioTable(cPtr, false);
    return ret;
  }

  public virtual AccessPasswordPio AccessPassword() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_AccessPassword(swigCPtr);
    AccessPasswordPio ret = (cPtr == IntPtr.Zero) ? null : new AccessPasswordPio(cPtr, false);
    return ret;
  }

  public virtual ActivationTimePio ActivationTime() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_ActivationTime(swigCPtr);
    ActivationTimePio ret = (cPtr == IntPtr.Zero) ? null : new ActivationTimePio(cPtr, false);
    return ret;
  }

  public virtual CustomerOwnedLicenseInfoPio CustomerOwnedLicenseInfo() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_CustomerOwnedLicenseInfo(swigCPtr);
    CustomerOwnedLicenseInfoPio ret = (cPtr == IntPtr.Zero) ? null : new CustomerOwnedLicenseInfoPio(cPtr, false);
    return ret;
  }

  public virtual ExpirationTimePio ExpirationTime() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_ExpirationTime(swigCPtr);
    ExpirationTimePio ret = (cPtr == IntPtr.Zero) ? null : new ExpirationTimePio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The byte selects which extended entry to fetch. Any value is forwarded unchecked, and a value
  /// with no entry gives a zero pointer and therefore null.
  /// </summary>
  public virtual ExtProtectedDataPio ExtendedProtectedData(byte bExtType) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_ExtendedProtectedData(swigCPtr, bExtType);
    ExtProtectedDataPio ret = (cPtr == IntPtr.Zero) ? null : new ExtProtectedDataPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Returns the option object itself, whereas IsFeatureSet tests bits against it natively without
  /// handing it back.
  /// </summary>
  public virtual FeatureMapPio FeatureMap() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_FeatureMap(swigCPtr);
    FeatureMapPio ret = (cPtr == IntPtr.Zero) ? null : new FeatureMapPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Keyed by a byte in the same way as ExtendedProtectedData and SecretData. An absent entry comes
  /// back as null, not as an exception.
  /// </summary>
  public virtual HiddenDataPio HiddenData(byte bExtType) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_HiddenData(swigCPtr, bExtType);
    HiddenDataPio ret = (cPtr == IntPtr.Zero) ? null : new HiddenDataPio(cPtr, false);
    return ret;
  }

  public virtual LicenseQuantityPio LicenseQuantity() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_LicenseQuantity(swigCPtr);
    LicenseQuantityPio ret = (cPtr == IntPtr.Zero) ? null : new LicenseQuantityPio(cPtr, false);
    return ret;
  }

  public virtual LingerTimePio LingerTime() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_LingerTime(swigCPtr);
    LingerTimePio ret = (cPtr == IntPtr.Zero) ? null : new LingerTimePio(cPtr, false);
    return ret;
  }

  public virtual MaximumEncryptionRatePio MaximumEncryptionRate() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_MaximumEncryptionRate(swigCPtr);
    MaximumEncryptionRatePio ret = (cPtr == IntPtr.Zero) ? null : new MaximumEncryptionRatePio(cPtr, false);
    return ret;
  }

  public virtual MaintenancePeriodPio MaintenancePeriod() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_MaintenancePeriod(swigCPtr);
    MaintenancePeriodPio ret = (cPtr == IntPtr.Zero) ? null : new MaintenancePeriodPio(cPtr, false);
    return ret;
  }

  public virtual MinVersionPio MinVersion() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_MinVersion(swigCPtr);
    MinVersionPio ret = (cPtr == IntPtr.Zero) ? null : new MinVersionPio(cPtr, false);
    return ret;
  }

  public virtual NamedUserPio NamedUser() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_NamedUser(swigCPtr);
    NamedUserPio ret = (cPtr == IntPtr.Zero) ? null : new NamedUserPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The returned wrapper does not own the native object, so it must not be used after this item's
  /// native object is gone.
  /// </summary>
  public virtual ProductCodePio ProductCode() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_ProductCode(swigCPtr);
    ProductCodePio ret = (cPtr == IntPtr.Zero) ? null : new ProductCodePio(cPtr, false);
    return ret;
  }

  public virtual TextPio Text() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_Text(swigCPtr);
    TextPio ret = (cPtr == IntPtr.Zero) ? null : new TextPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Unlike ExtendedProtectedData, this accessor takes no selector and returns the single plain
  /// protected data option.
  /// </summary>
  public virtual ProtectedDataPio ProtectedData() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_ProtectedData(swigCPtr);
    ProtectedDataPio ret = (cPtr == IntPtr.Zero) ? null : new ProtectedDataPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The selector byte goes to the native lookup unchanged. A null result means no secret data
  /// entry of that type exists on this item.
  /// </summary>
  public virtual SecretDataPio SecretData(byte bExtType) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_SecretData(swigCPtr, bExtType);
    SecretDataPio ret = (cPtr == IntPtr.Zero) ? null : new SecretDataPio(cPtr, false);
    return ret;
  }

  public virtual UnitCounterPio UnitCounter() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_UnitCounter(swigCPtr);
    UnitCounterPio ret = (cPtr == IntPtr.Zero) ? null : new UnitCounterPio(cPtr, false);
    return ret;
  }

  public virtual UsagePeriodPio UsagePeriod() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_UsagePeriod(swigCPtr);
    UsagePeriodPio ret = (cPtr == IntPtr.Zero) ? null : new UsagePeriodPio(cPtr, false);
    return ret;
  }

  /// <summary>
  /// This accessor follows the same zero-pointer-to-null rule as the others, so a missing user data
  /// option is reported as null.
  /// </summary>
  public virtual UserDataPio UserData() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.ModuleItemPio_UserData(swigCPtr);
    UserDataPio ret = (cPtr == IntPtr.Zero) ? null : new UserDataPio(cPtr, false);
    return ret;
  }

}

}
