/*
 * Wraps a native product item that sits under InterfaceObject. The constructor hands the base a
 * pointer converted by ProductItem_SWIGUpcast and keeps the unconverted one for its own calls.
 * Most methods pass that pointer to one TeldevelCmHipApiPINVOKE function and wrap the returned
 * pointer in a new option or table object with the ownership flag false, returning null when the
 * pointer is zero. Dispose first handles this class's pointer and then calls base.Dispose, and the
 * finalizer goes through the same path. Options that come in several kinds, such as extended,
 * hidden and secret data, are picked by a byte passed straight through.
 */
using System;
using System.Runtime.InteropServices;
namespace com.teldevel.cm.HipApi {
/// <summary>
        /// <para>Definition of a product item. The product item can host multiple product item options. The method AccessPassword enables one to check if knowing the write access password.</para>
      /// </summary>
  public class ProductItem : InterfaceObject {
    /// <summary>
    /// This is separate from the handle the base stores after the upcast; Dispose zeroes this one
    /// and leaves the base's handle to base.Dispose.
    /// </summary>
    private HandleRef swigCPtr;

    /// <summary>
    /// The conversion runs before the base constructor, so the base stores the converted pointer,
    /// and this class's field is set only after base construction finishes.
    /// </summary>
    internal ProductItem(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductItem_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ProductItem obj) {
      // A null item becomes a zero pointer rather than causing a NullReferenceException.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ProductItem() {
    // Finalization reaches the same Dispose as an explicit call; once Dispose has run,
    // SuppressFinalize stops the finalizer from running again.
    Dispose();
  }

  public override void Dispose() {
    // Locking on the wrapper keeps two threads calling Dispose from both seeing a non-zero handle
    // and both reaching the native delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The ownership flag, inherited from the base, is cleared before the delete, so when
          // base.Dispose runs below it already sees the flag as false.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductItem(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      // This runs inside the same lock and after this class's handle is zeroed, so the base is
      // released last.
      base.Dispose();
    }
  }

    /// <summary>
              /// <para>Method returns the type of the class used for CGM internal verification  used. Cannot be invoked.</para>
        /// </summary>
      public override int GetClassType() {
      int ret = TeldevelCmHipApiPINVOKE.ProductItem_GetClassType(swigCPtr);
      // GetClassType overrides the base version, so a ProductItem held as an InterfaceObject still
      // reports the type that the ProductItem native function returns.
      return ret;
    }

      public virtual ushort ItemReference() {
      ushort ret = TeldevelCmHipApiPINVOKE.ProductItem_ItemReference(swigCPtr);
      return ret;
    }

          public virtual CmByteArray ProductItemIdentifier() {
      // Unlike the option accessors below, the result is wrapped without a zero check, so a zero
      // native pointer still gives a non-null CmByteArray, whose ownership flag is false.
      CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.ProductItem_ProductItemIdentifier(swigCPtr), false);
      return ret;
    }

      public virtual bool IsFeatureSet(uint ulFeatureMap, bool fExclusive) {
      // fExclusive is passed through unchanged; how it narrows the match against ulFeatureMap is
      // decided natively.
      bool ret = TeldevelCmHipApiPINVOKE.ProductItem_IsFeatureSet__SWIG_0(swigCPtr, ulFeatureMap, fExclusive);
      return ret;
    }

    public virtual bool IsFeatureSet(uint ulFeatureMap) {
      // This calls a separate native overload rather than forwarding a default fExclusive, so
      // which exclusivity it uses is set on the native side, not here.
      bool ret = TeldevelCmHipApiPINVOKE.ProductItem_IsFeatureSet__SWIG_1(swigCPtr, ulFeatureMap);
      return ret;
    }

    public virtual EnableLookupTable EnableLookupEntries() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_EnableLookupEntries(swigCPtr);
      // Each call builds a new wrapper, so two calls return distinct objects even when the native
      // pointer is the same; compare them by content, not by reference.
      EnableLookupTable ret = (cPtr == IntPtr.Zero) ? null : new EnableLookupTable(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a ModuleItemTable.</para>
        /// </summary>
      public virtual ModuleItemTable ModuleItems() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ModuleItems(swigCPtr);
      // A zero pointer means native returned no table, and the caller gets null; otherwise the
      // wrapper is marked as not owning the table.
      ModuleItemTable ret = (cPtr == IntPtr.Zero) ? null : new ModuleItemTable(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a ProductItemOptionTable.</para>
        /// </summary>
      public virtual ProductItemOptionTable ProductItemOptions() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ProductItemOptions(swigCPtr);
      // ProductItemOptionTable.At and Find on the returned table hand out further
      // ProductItemOption wrappers, also created with the ownership flag false.
      ProductItemOptionTable ret = (cPtr == IntPtr.Zero) ? null : new ProductItemOptionTable(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a HistoryPioTable.</para>
        /// </summary>
      public virtual HistoryPioTable TransferHistory() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_TransferHistory(swigCPtr);
      // Null here means no transfer history table came back from native, so check for it before
      // calling the table's methods.
      HistoryPioTable ret = (cPtr == IntPtr.Zero) ? null : new HistoryPioTable(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a UniversalDataPioTable.</para>
        /// </summary>
      public virtual UniversalDataPioTable UniversalDataProductItemOptions() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_UniversalDataProductItemOptions(swigCPtr);
      UniversalDataPioTable ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataPioTable(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns an AccessPasswordPio.</para>
        /// </summary>
      public virtual AccessPasswordPio AccessPassword() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_AccessPassword(swigCPtr);
      // The result may be null, and the caller must check it before use; nothing here throws when
      // the option is absent.
      AccessPasswordPio ret = (cPtr == IntPtr.Zero) ? null : new AccessPasswordPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns an ActivationTimePio.</para>
        /// </summary>
      public virtual ActivationTimePio ActivationTime() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ActivationTime(swigCPtr);
      ActivationTimePio ret = (cPtr == IntPtr.Zero) ? null : new ActivationTimePio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a BorrowExpirationTimePio.</para>
        /// </summary>
      public virtual BorrowExpirationTimePio BorrowExpirationTime() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_BorrowExpirationTime(swigCPtr);
      BorrowExpirationTimePio ret = (cPtr == IntPtr.Zero) ? null : new BorrowExpirationTimePio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a CustomerOwnedLicenseInfoPio.</para>
        /// </summary>
      public virtual CustomerOwnedLicenseInfoPio CustomerOwnedLicenseInfo() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_CustomerOwnedLicenseInfo(swigCPtr);
      CustomerOwnedLicenseInfoPio ret = (cPtr == IntPtr.Zero) ? null : new CustomerOwnedLicenseInfoPio(cPtr, false);
      return ret;
    }

      public virtual ExpirationTimePio ExpirationTime() {
      // ExpirationTime carries no summary of its own but follows the same pattern, returning null
      // or an ExpirationTimePio whose ownership flag is false.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ExpirationTime(swigCPtr);
      ExpirationTimePio ret = (cPtr == IntPtr.Zero) ? null : new ExpirationTimePio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns an ExtProtectedDataPio.</para>
        /// </summary>
      public virtual ExtProtectedDataPio ExtendedProtectedData(byte bExtType) {
      // bExtType is forwarded without a check, so any byte value reaches native; if native returns
      // zero for it, the caller receives null.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ExtendedProtectedData(swigCPtr, bExtType);
      ExtProtectedDataPio ret = (cPtr == IntPtr.Zero) ? null : new ExtProtectedDataPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a FeatureMapPio.</para>
        /// </summary>
      public virtual FeatureMapPio FeatureMap() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_FeatureMap(swigCPtr);
      FeatureMapPio ret = (cPtr == IntPtr.Zero) ? null : new FeatureMapPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns a HiddenDataPio.</para>
        /// </summary>
      public virtual HiddenDataPio HiddenData(byte bExtType) {
      // This takes the same kind of byte selector as ExtendedProtectedData and SecretData, and
      // each of the three sends it to its own native function.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_HiddenData(swigCPtr, bExtType);
      HiddenDataPio ret = (cPtr == IntPtr.Zero) ? null : new HiddenDataPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a LicenseQuantityPio.</para>
        /// </summary>
      public virtual LicenseQuantityPio LicenseQuantity() {
      // LicenseQuantity and the remaining single-option accessors take no argument, and each maps
      // to exactly one native function named after it.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_LicenseQuantity(swigCPtr);
      LicenseQuantityPio ret = (cPtr == IntPtr.Zero) ? null : new LicenseQuantityPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a LingerTimePio.</para>
        /// </summary>
      public virtual LingerTimePio LingerTime() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_LingerTime(swigCPtr);
      LingerTimePio ret = (cPtr == IntPtr.Zero) ? null : new LingerTimePio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a MaintenancePeriodPio.</para>
        /// </summary>
      public virtual MaintenancePeriodPio MaintenancePeriod() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_MaintenancePeriod(swigCPtr);
      MaintenancePeriodPio ret = (cPtr == IntPtr.Zero) ? null : new MaintenancePeriodPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a MaximumEncryptionRatePio.</para>
        /// </summary>
      public virtual MaximumEncryptionRatePio MaximumEncryptionRate() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_MaximumEncryptionRate(swigCPtr);
      MaximumEncryptionRatePio ret = (cPtr == IntPtr.Zero) ? null : new MaximumEncryptionRatePio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a MinVersionPio.</para>
        /// </summary>
      public virtual MinVersionPio MinVersion() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_MinVersion(swigCPtr);
      MinVersionPio ret = (cPtr == IntPtr.Zero) ? null : new MinVersionPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a NamedUserPio.</para>
        /// </summary>
      public virtual NamedUserPio NamedUser() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_NamedUser(swigCPtr);
      NamedUserPio ret = (cPtr == IntPtr.Zero) ? null : new NamedUserPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a ProductCodePio.</para>
        /// </summary>
      public virtual ProductCodePio ProductCode() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ProductCode(swigCPtr);
      // ProductCodePio's constructor upcasts the pointer to ProductItemOption, so the returned
      // object can be used as a product code and also through the ProductItemOption base.
      ProductCodePio ret = (cPtr == IntPtr.Zero) ? null : new ProductCodePio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a TextPio.</para>
        /// </summary>
      public virtual TextPio Text() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_Text(swigCPtr);
      TextPio ret = (cPtr == IntPtr.Zero) ? null : new TextPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a ProtectedDataPio.</para>
        /// </summary>
      public virtual ProtectedDataPio ProtectedData() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_ProtectedData(swigCPtr);
      ProtectedDataPio ret = (cPtr == IntPtr.Zero) ? null : new ProtectedDataPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a SecretDataPio.</para>
        /// </summary>
      public virtual SecretDataPio SecretData(byte bExtType) {
      // SecretData is chosen by bExtType in the same way as HiddenData, and a zero result becomes
      // null rather than an empty wrapper.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_SecretData(swigCPtr, bExtType);
      SecretDataPio ret = (cPtr == IntPtr.Zero) ? null : new SecretDataPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a StatusPio.</para>
        /// </summary>
      public virtual StatusPio Status() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_Status(swigCPtr);
      StatusPio ret = (cPtr == IntPtr.Zero) ? null : new StatusPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a TransferInfoPio.</para>
        /// </summary>
      public virtual TransferInfoPio TransferInfo() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_TransferInfo(swigCPtr);
      TransferInfoPio ret = (cPtr == IntPtr.Zero) ? null : new TransferInfoPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a TransferOptionPio.</para>
        /// </summary>
      public virtual TransferOptionPio TransferOptions() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_TransferOptions(swigCPtr);
      TransferOptionPio ret = (cPtr == IntPtr.Zero) ? null : new TransferOptionPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a UnitCounterPio.</para>
        /// </summary>
      public virtual UnitCounterPio UnitCounter() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_UnitCounter(swigCPtr);
      // Nothing passed to the UnitCounterPio constructor refers to this ProductItem, so the
      // returned wrapper holds no managed reference that keeps this item alive.
      UnitCounterPio ret = (cPtr == IntPtr.Zero) ? null : new UnitCounterPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a UsagePeriodPio.</para>
        /// </summary>
      public virtual UsagePeriodPio UsagePeriod() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_UsagePeriod(swigCPtr);
      UsagePeriodPio ret = (cPtr == IntPtr.Zero) ? null : new UsagePeriodPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a UserDataPio.</para>
        /// </summary>
      public virtual UserDataPio UserData() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_UserData(swigCPtr);
      UserDataPio ret = (cPtr == IntPtr.Zero) ? null : new UserDataPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a BorrowClientConfigPio.</para>
        /// </summary>
      public virtual BorrowClientConfigPio BorrowClientConfiguration() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_BorrowClientConfiguration(swigCPtr);
      // The borrow accessors from here on each call a distinct native function and return distinct
      // wrapper types, so none of them share a result object.
      BorrowClientConfigPio ret = (cPtr == IntPtr.Zero) ? null : new BorrowClientConfigPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a BorrowClientManagementPio.</para>
        /// </summary>
      public virtual BorrowClientManagementPio BorrowClientManagement() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_BorrowClientManagement(swigCPtr);
      BorrowClientManagementPio ret = (cPtr == IntPtr.Zero) ? null : new BorrowClientManagementPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a BorrowServerConfigPio.</para>
        /// </summary>
      public virtual BorrowServerConfigPio BorrowServerConfiguration() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_BorrowServerConfiguration(swigCPtr);
      BorrowServerConfigPio ret = (cPtr == IntPtr.Zero) ? null : new BorrowServerConfigPio(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Return a BorrowServerManagementPio.</para>
        /// </summary>
      public virtual BorrowServerManagementPio BorrowServerManagement() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_BorrowServerManagement(swigCPtr);
      BorrowServerManagementPio ret = (cPtr == IntPtr.Zero) ? null : new BorrowServerManagementPio(cPtr, false);
      return ret;
    }

    /// <summary>
    /// BorrowServerInternal has no summary comment but follows the same rule: a zero pointer
    /// becomes null, and otherwise the result is a BorrowServerInternalPio whose ownership flag is
    /// false.
    /// </summary>
    public virtual BorrowServerInternalPio BorrowServerInternal() {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItem_BorrowServerInternal(swigCPtr);
      BorrowServerInternalPio ret = (cPtr == IntPtr.Zero) ? null : new BorrowServerInternalPio(cPtr, false);
      return ret;
    }

    }
}
