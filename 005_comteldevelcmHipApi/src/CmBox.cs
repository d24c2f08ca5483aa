/*
 * Wraps a native box object so managed code can read its identity, firmware, chip, memory, clock
 * and capability data. Each getter passes the held native pointer to a matching native call and
 * returns the result either as it is or inside a wrapper. Objects handed back from the box (names,
 * byte arrays, times, hardware id, firm items) are all wrapped with the ownership flag set to
 * false. Only this wrapper's own Dispose deletes the box, and only when it owns its pointer. The
 * nested enums cross to native code as plain integers, so the numeric position of each member
 * carries meaning.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Owning and disposing follow the InterfaceObject base, which holds the swigCMemOwn flag this
/// class reads and clears.
/// </summary>
public class CmBox : InterfaceObject {
  /// <summary>
  /// This class uses this pointer for its own native calls, while the base is given the upcast
  /// pointer, so the two can differ and one must not replace the other.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native box; every CmBox that CmBoxTable builds
  /// is passed false.
  /// </summary>
  internal CmBox(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmBox_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass a CmBox into native calls; a null box becomes a zero handle instead
  /// of throwing.
  /// </summary>
  internal static HandleRef getCPtr(CmBox obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose only if it was never called explicitly, since Dispose suppresses finalization on
  /// its first run.
  /// </summary>
  ~CmBox() {
    Dispose();
  }

  public override void Dispose() {
    // The lock stops two threads that call Dispose at once from both reaching the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete and the handle zeroed after it, so a second
          // Dispose fails the handle check and deletes nothing.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmBox(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // The base is disposed on every call, including repeats, after this class has already
      // dropped its own pointer.
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmString Name() {
    // There is no zero check here: if the native call returns a zero pointer, the caller gets a
    // CmString wrapping it rather than null, unlike HardwareIdentifier.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmBox_Name(swigCPtr), false);
    return ret;
  }

  public virtual int BoxKeyId() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_BoxKeyId(swigCPtr);
    return ret;
  }

  public virtual int UserKeyId() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_UserKeyId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Together with SerialCode this gives the pair that CmBoxTable.Find and the box-level
  /// CmBoxProgrammer calls take.
  /// </summary>
  public virtual ushort MaskCode() {
    ushort ret = TeldevelCmHipApiPINVOKE.CmBox_MaskCode(swigCPtr);
    return ret;
  }

  public virtual uint SerialCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_SerialCode(swigCPtr);
    return ret;
  }

  public virtual int FirmwareMajorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_FirmwareMajorVersion(swigCPtr);
    return ret;
  }

  public virtual int FirmwareMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_FirmwareMinorVersion(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned array is borrowed, so disposing it frees nothing; call CmByteArray.Clone to get a
  /// copy that is owned.
  /// </summary>
  public virtual CmByteArray BoxPublicKey() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmBox_BoxPublicKey(swigCPtr), false);
    return ret;
  }

  public virtual CmByteArray SerialPublicKey() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmBox_SerialPublicKey(swigCPtr), false);
    return ret;
  }

  public virtual HardwareId HardwareIdentifier() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmBox_HardwareIdentifier(swigCPtr);
    // A zero pointer becomes null, so callers must check the result before using it.
    HardwareId ret = (cPtr == IntPtr.Zero) ? null : new HardwareId(cPtr, false);
    return ret;
  }

  public virtual uint CtsbFirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_CtsbFirmCode(swigCPtr);
    return ret;
  }

  public virtual uint FsbFirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_FsbFirmCode(swigCPtr);
    return ret;
  }

  public virtual uint OemId() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_OemId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// All three time getters wrap the native result without ownership and without a zero check.
  /// </summary>
  public virtual CmDateTime BoxClockTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.CmBox_BoxClockTime(swigCPtr), false);
    return ret;
  }

  public virtual CmDateTime CertifiedTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.CmBox_CertifiedTime(swigCPtr), false);
    return ret;
  }

  public virtual CmDateTime SystemTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.CmBox_SystemTime(swigCPtr), false);
    return ret;
  }

  public virtual int ChipIdOnWafer() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_ChipIdOnWafer(swigCPtr);
    return ret;
  }

  public virtual int ChipType() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_ChipType(swigCPtr);
    return ret;
  }

  public virtual int DowngradeCount() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_DowngradeCount(swigCPtr);
    return ret;
  }

  public virtual int FactoryId() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_FactoryId(swigCPtr);
    return ret;
  }

  public virtual uint FirmwareBuild() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_FirmwareBuild(swigCPtr);
    return ret;
  }

  public virtual uint FirmwareBuildTop() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_FirmwareBuildTop(swigCPtr);
    return ret;
  }

  public virtual int LotNumber() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_LotNumber(swigCPtr);
    return ret;
  }

  public virtual int ProductionYear() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_ProductionYear(swigCPtr);
    return ret;
  }

  public virtual int SiliconRevision() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_SiliconRevision(swigCPtr);
    return ret;
  }

  public virtual int WaferId() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_WaferId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The three memory sizes come back as separate native reads, so Free plus Used is not guaranteed
  /// to be taken at the same moment as Total.
  /// </summary>
  public virtual int FreeMemorySize() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_FreeMemorySize(swigCPtr);
    return ret;
  }

  public virtual int UsedMemorySize() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_UsedMemorySize(swigCPtr);
    return ret;
  }

  public virtual int TotalMemorySize() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_TotalMemorySize(swigCPtr);
    return ret;
  }

  public virtual int FlashMajorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_FlashMajorVersion(swigCPtr);
    return ret;
  }

  public virtual int FlashMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmBox_FlashMinorVersion(swigCPtr);
    return ret;
  }

  public virtual uint FlashSize() {
    uint ret = TeldevelCmHipApiPINVOKE.CmBox_FlashSize(swigCPtr);
    return ret;
  }

  public virtual CmBox.DeviceTypeId DeviceType() {
    // The native int is cast straight to DeviceTypeId; a number with no named member comes through
    // as that raw value rather than as an error.
    CmBox.DeviceTypeId ret = (CmBox.DeviceTypeId)TeldevelCmHipApiPINVOKE.CmBox_DeviceType(swigCPtr);
    return ret;
  }

  public virtual bool HasFlash() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_HasFlash(swigCPtr);
    return ret;
  }

  public virtual bool IsCtsb() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_IsCtsb(swigCPtr);
    return ret;
  }

  public virtual bool IsFsb() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_IsFsb__SWIG_0(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Passes the caller's firm code through; the overload with no parameters uses a separate native
  /// entry point.
  /// </summary>
  public virtual bool IsFsb(uint ulFirmCode) {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_IsFsb__SWIG_1(swigCPtr, ulFirmCode);
    return ret;
  }

  public virtual bool IsPropertyAvailable(CmBox.PropertyId propertyId) {
    // The enum is sent as its position number, for example eLedStatus as 36.
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_IsPropertyAvailable(swigCPtr, (int)propertyId);
    return ret;
  }

  /// <summary>
  /// No capability answer is cached; each call goes back to the native side.
  /// </summary>
  public virtual bool Supports32BitUnitCounter() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_Supports32BitUnitCounter(swigCPtr);
    return ret;
  }

  public virtual bool SupportsBlurryBox() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsBlurryBox(swigCPtr);
    return ret;
  }

  public virtual bool SupportsEnablingByFirmKey() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsEnablingByFirmKey(swigCPtr);
    return ret;
  }

  public virtual bool SupportsLedAccess() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsLedAccess(swigCPtr);
    return ret;
  }

  public virtual bool SupportsLicenseBorrowing() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsLicenseBorrowing(swigCPtr);
    return ret;
  }

  public virtual bool SupportsMaintenancePeriod() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsMaintenancePeriod(swigCPtr);
    return ret;
  }

  public virtual bool SupportsProductItemIndex() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsProductItemIndex(swigCPtr);
    return ret;
  }

  public virtual bool SupportsTempEnablingForFirmItems() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsTempEnablingForFirmItems(swigCPtr);
    return ret;
  }

  public virtual bool SupportsUniversalData() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsUniversalData(swigCPtr);
    return ret;
  }

  public virtual bool SupportsUniversalDataContentType(UniversalDataContentTypeId idContType) {
    // The content type id is sent as an int, as PropertyId is in IsPropertyAvailable.
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsUniversalDataContentType(swigCPtr, (int)idContType);
    return ret;
  }

  public virtual bool SupportsUniversalDataUpdate() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsUniversalDataUpdate(swigCPtr);
    return ret;
  }

  public virtual bool SupportsUniversalLicenses() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsUniversalLicenses(swigCPtr);
    return ret;
  }

  public virtual bool SupportsUsagePeriod() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_SupportsUsagePeriod(swigCPtr);
    return ret;
  }

  public virtual bool IsGreenLedOn() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_IsGreenLedOn(swigCPtr);
    return ret;
  }

  public virtual bool IsRedLedOn() {
    bool ret = TeldevelCmHipApiPINVOKE.CmBox_IsRedLedOn(swigCPtr);
    return ret;
  }

  public virtual FirmItemTable FirmItems() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmBox_FirmItems(swigCPtr);
    // Both firm item getters return null for a zero pointer and otherwise hand back a wrapper that
    // does not own the native object.
    FirmItemTable ret = (cPtr == IntPtr.Zero) ? null : new FirmItemTable(cPtr, false);
    return ret;
  }

  public virtual FirmItem ImplicitFirmItem() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmBox_ImplicitFirmItem(swigCPtr);
    FirmItem ret = (cPtr == IntPtr.Zero) ? null : new FirmItem(cPtr, false);
    return ret;
  }

  public enum CmMemorySize {
    eCmMemorySizeUnknown = -1
  }

  /// <summary>
  /// After eCmUnknownDevice at -1 the members count on from 0, so eCmStick is 0, eCmCardSd is 6 and
  /// eCmStickMi is 25. Inserting or reordering members would change which name a native number maps
  /// to in DeviceType.
  /// </summary>
  public enum DeviceTypeId {
    eCmUnknownDevice = -1,
    eCmStick,
    eCmStickFlash,
    eCmStickFlashCdRom,
    eCmCard,
    eCmCardFlash,
    eCmActBoxMemory,
    eCmCardSd,
    eCmCardCf,
    eCmCardMicroSd,
    eCmStickI,
    eCmCardM,
    eCmAsic,
    eCmCardE,
    eCmStickC,
    eCmStickT,
    eCmCardCFast,
    eUniversalCmActLicense,
    eCmStickBmc,
    eCmStickBmi,
    eCmStickB,
    eCmStickDmc,
    eCmStickDmi,
    eCmStickD,
    eCmCloud,
    eCmStickMc,
    eCmStickMi
  }

  /// <summary>
  /// The values work as bits: green is 1, red is 2 and eIndicatorAll is 1 | 2 = 3, so indicators
  /// can be combined with |.
  /// </summary>
  public enum IndicatorControlId {
    eIndicatorNone,
    eIndicatorGreenLed,
    eIndicatorRedLed,
    eIndicatorAll = eIndicatorGreenLed | eIndicatorRedLed
  }

  /// <summary>
  /// Numbered from 0 in declaration order up to eLedStatus at 36, and sent unchanged by
  /// IsPropertyAvailable, so the order must stay as declared.
  /// </summary>
  public enum PropertyId {
    eMaskCode,
    eSerialCode,
    eFirmwareMajorVersion,
    eFirmwareMinorVersion,
    eBoxKeyId,
    eUserKeyId,
    eBoxPublicKey,
    eSerialPublicKey,
    eOemId,
    eFsbFirmCode,
    eCtsbFirmCode,
    eBoxStatus,
    eCertifiedTime,
    eBoxClockTime,
    eSystemTime,
    eFirmwareBuild,
    eFirmwareBuildTop,
    eFileIoStartAddress,
    eChipType,
    eSiliconRevision,
    eFactoryId,
    eProductYear,
    eLotNumber,
    eWaferId,
    eChipIdOnWafer,
    eDowngradeCount,
    eCmMemoryTotal,
    eCmMemoryFree,
    eCmMemoryUsed,
    eCmDeviceType,
    eFlashMajorVersion,
    eFlashMinorVersion,
    eFlashSize,
    eNodeDescription,
    eImplicitFirmItem,
    eFirmItems,
    eLedStatus,
  }
}
}
