/*
 * Wraps native license-profile, license-quantity, linger-time, maintenance-period,
 * encryption-rate, minimum-version and transfer-permission objects in managed classes, and every
 * public call goes through P/Invoke to TeldevelCmHipApiPINVOKE. Each wrapper keeps its own typed
 * native pointer in a HandleRef and gives its base class an upcast pointer, so the same native
 * object can be reached at both levels. The inherited swigCMemOwn flag decides native lifetime:
 * Dispose, whether called directly or from the finalizer, deletes the native object only when the
 * wrapper owns it. Objects returned by accessors, such as table entries, strings, dates and ID
 * lists, are wrapped with ownership false, so disposing them never frees native memory.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class LicenseProfile : InterfaceObject {
  /// <summary>
  /// Native pointer typed as LicenseProfile. HandleRef ties it to this wrapper, so the wrapper
  /// cannot be collected while a native call that uses the pointer is still running.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base constructor gets the pointer converted by LicenseProfile_SWIGUpcast, because the base
  /// wrapper works with the native base-class pointer and not with cPtr. When cMemoryOwn is true,
  /// this wrapper must delete the native object.
  /// </summary>
  internal LicenseProfile(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LicenseProfile_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Other wrappers use this to pass a LicenseProfile to native code. A null argument becomes a
  /// zero handle, so the native side gets a null pointer and the call does not throw in managed
  /// code.
  /// </summary>
  internal static HandleRef getCPtr(LicenseProfile obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Finalizer fallback: if no one disposed the wrapper, native memory it owns is released here.
  /// </summary>
  ~LicenseProfile() {
    Dispose();
  }

  public override void Dispose() {
    // The lock serializes Dispose calls on one wrapper, so the ownership check and the delete
    // happen together.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Only an owning wrapper deletes. Wrappers built with cMemoryOwn false, such as those from
        // LicenseProfileTable.At or Find, just drop their pointer.
        if (swigCMemOwn) {
          // The flag is cleared before the delete, so a second Dispose cannot free the same native
          // object again.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LicenseProfile(swigCPtr);
        }
        // With the handle zeroed, later Dispose calls skip this block, and any accessor called
        // afterwards passes a null pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // After disposal has run, the finalizer has nothing left to do, so it is suppressed.
      GC.SuppressFinalize(this);
      // The base wrapper then releases its own upcast handle. This runs even when this class had
      // nothing to free.
      base.Dispose();
    }
  }

  /// <summary>
  /// The type code comes from the native LicenseProfile_GetClassType, not from the base
  /// implementation.
  /// </summary>
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseProfile_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint FirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseProfile_FirmCode(swigCPtr);
    return ret;
  }

  public virtual uint FsbFirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseProfile_FsbFirmCode(swigCPtr);
    return ret;
  }

  public virtual uint FsbProductCode() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseProfile_FsbProductCode(swigCPtr);
    return ret;
  }

  public virtual CmString Description() {
    // The native string is wrapped with ownership false, so disposing the returned CmString leaves
    // the native text alone. There is no zero-pointer check here as in the table lookups, so the
    // result is always a CmString object and never null.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.LicenseProfile_Description(swigCPtr), false);
    return ret;
  }

  public virtual CmString FirmItemText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.LicenseProfile_FirmItemText(swigCPtr), false);
    return ret;
  }

  public virtual uint OemId() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseProfile_OemId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each Is… query below makes a fresh native call every time it runs. Nothing is cached in the
  /// wrapper, so results reflect the native object's current state.
  /// </summary>
  public virtual bool IsBoxBased() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsBoxBased(swigCPtr);
    return ret;
  }

  public virtual bool IsBoxBasedFsbRequired() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsBoxBasedFsbRequired(swigCPtr);
    return ret;
  }

  public virtual bool IsEncrypted() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsEncrypted(swigCPtr);
    return ret;
  }

  public virtual bool IsFileBased() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsFileBased(swigCPtr);
    return ret;
  }

  public virtual bool IsFileBasedCreate() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsFileBasedCreate(swigCPtr);
    return ret;
  }

  public virtual bool IsFirmKeyAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsFirmKeyAvailable(swigCPtr);
    return ret;
  }

  public virtual bool IsFsbUpdateKeyAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsFsbUpdateKeyAvailable(swigCPtr);
    return ret;
  }

  public virtual bool IsPublicFirmKeyAvailable() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsPublicFirmKeyAvailable(swigCPtr);
    return ret;
  }

  public virtual bool IsSecurityBoxRequired() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsSecurityBoxRequired(swigCPtr);
    return ret;
  }

  public virtual bool IsTransferBased() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfile_IsTransferBased(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Exposes only lookups over a native collection of LicenseProfile entries: by position, by firm
/// code, or by firm code together with FSB firm code.
/// </summary>
public class LicenseProfileTable : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// Same construction rule as LicenseProfile: typed pointer kept here, upcast pointer given to
  /// InterfaceObject.
  /// </summary>
  internal LicenseProfileTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LicenseProfileTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LicenseProfileTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LicenseProfileTable() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native table through delete_LicenseProfileTable, and only if this wrapper owns it.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LicenseProfileTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseProfileTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// There is no managed range check on idx, so any bounds handling happens in the native call. A
  /// zero pointer becomes null. Any other entry is wrapped without ownership, so disposing the
  /// returned LicenseProfile does not free the table's entry.
  /// </summary>
  public virtual LicenseProfile At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.LicenseProfileTable_At(swigCPtr, idx);
    LicenseProfile ret = (cPtr == IntPtr.Zero) ? null : new LicenseProfile(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Returns null when native code gives back a zero pointer. Each call builds a new non-owning
  /// wrapper, so two lookups of the same firm code give distinct managed objects.
  /// </summary>
  public virtual LicenseProfile Find(uint ulFirmCode) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.LicenseProfileTable_Find(swigCPtr, ulFirmCode);
    LicenseProfile ret = (cPtr == IntPtr.Zero) ? null : new LicenseProfile(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Both codes are passed to native code unchanged, and the result follows the same null and
  /// ownership rules as Find.
  /// </summary>
  public virtual LicenseProfile FindByFsbFirmCode(uint ulFirmCode, uint ulFsbFirmCode) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.LicenseProfileTable_FindByFsbFirmCode(swigCPtr, ulFirmCode, ulFsbFirmCode);
    LicenseProfile ret = (cPtr == IntPtr.Zero) ? null : new LicenseProfile(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseProfileTable_IsEmpty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The count is an int, matching the int index that At takes.
  /// </summary>
  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseProfileTable_Size(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Read-only native parameter set for a license quantity. Each value getter has a matching …Set
/// query, because the getter returns a plain uint with no way to signal that the value is absent.
/// </summary>
public class LicenseQuantityParamSet : PioParamSet {
  private HandleRef swigCPtr;

  /// <summary>
  /// The upcast pointer goes to PioParamSet, and the typed pointer stays here for the
  /// LicenseQuantityParamSet_ calls.
  /// </summary>
  internal LicenseQuantityParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LicenseQuantityParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LicenseQuantityParamSet() {
    Dispose();
  }

  /// <summary>
  /// Frees the native object through delete_LicenseQuantityParamSet only while swigCMemOwn is set,
  /// then clears the handle and hands off to PioParamSet.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LicenseQuantityParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual bool AreAccessPermissionsSet() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_AreAccessPermissionsSet(swigCPtr);
    return ret;
  }

  /// <summary>
  /// IsDecrement and IsIncrement are two independent native queries. Nothing in the wrapper stops
  /// both, or neither, from being true.
  /// </summary>
  public virtual bool IsDecrement() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_IsDecrement(swigCPtr);
    return ret;
  }

  public virtual bool IsIncrement() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_IsIncrement(swigCPtr);
    return ret;
  }

  public virtual bool IsLicenseTagSet() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_IsLicenseTagSet(swigCPtr);
    return ret;
  }

  public virtual bool IsValueSet() {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_IsValueSet(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returned as a raw uint and not converted to LicenseQuantityPio.AccessModeId. Pair it with
  /// AreAccessPermissionsSet to tell a stored zero from an unset field.
  /// </summary>
  public virtual uint AccessPermissions() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_AccessPermissions(swigCPtr);
    return ret;
  }

  public virtual uint LicenseTag() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_LicenseTag(swigCPtr);
    return ret;
  }

  public virtual uint Value() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseQuantityParamSet_Value(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wrapper for a native product item option holding a license quantity, its tag and access-mode
/// bits. It adds only getters to ProductItemOption.
/// </summary>
public class LicenseQuantityPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal LicenseQuantityPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LicenseQuantityPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LicenseQuantityPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LicenseQuantityPio() {
    Dispose();
  }

  /// <summary>
  /// Same dispose sequence as the other wrappers, using delete_LicenseQuantityPio, and then
  /// ProductItemOption.Dispose runs.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LicenseQuantityPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseQuantityPio_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Raw bit mask. Test a mode with (AccessPermissions() &amp; (uint)AccessModeId.eAccessExclusive)
  /// != 0, because the value can combine several flags.
  /// </summary>
  public virtual uint AccessPermissions() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseQuantityPio_AccessPermissions(swigCPtr);
    return ret;
  }

  public virtual uint LicenseTag() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseQuantityPio_LicenseTag(swigCPtr);
    return ret;
  }

  public virtual uint Value() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseQuantityPio_Value(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Bit flags whose single-bit members are 1, 2, 4, 8, 256, 512 and 1024. eAccessDefault 15 =
  /// 1|2|4|8. eAccessCmWanDefault 271 = 15|256. eAccessTripleModeRedundancyDefault 527 = 15|512.
  /// eAccessAll 1807 = all seven bits. The enum has no [Flags] attribute, so a combination that has
  /// no name, such as 3, prints as a number.
  /// </summary>
  public enum AccessModeId {
    eAccessUserLimit = 1, 
    eAccessNoUserLimit = 2, 
    eAccessExclusive = 4, 
    eAccessStationShare = 8, 
    eAccessCmWan = 256, 
    eAccessTripleModeRedundancy = 512, 
    eAccessLocalAccessOnly = 1024, 
    eAccessNone = 0, 
    eAccessAll = 1807, 
    eAccessDefault = 15, 
    eAccessCmWanDefault = 271, 
    eAccessTripleModeRedundancyDefault = 527 
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wrapper for a native record of the transfer rules a firm code allows: depth, target lists, a
/// permission byte and a per-type check.
/// </summary>
public class LicenseTransferVendorPermissions : InterfaceObject {
  private HandleRef swigCPtr;

  internal LicenseTransferVendorPermissions(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LicenseTransferVendorPermissions obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LicenseTransferVendorPermissions() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object through delete_LicenseTransferVendorPermissions only if owned, then
  /// defers to InterfaceObject.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LicenseTransferVendorPermissions(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint FirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_FirmCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returned as a signed int straight from native code, with no managed validation.
  /// </summary>
  public virtual int AllowedTransferDepth() {
    int ret = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_AllowedTransferDepth(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A zero pointer gives null. Otherwise the list is wrapped without ownership, so disposing the
  /// CmActIdList leaves the native list in place.
  /// </summary>
  public virtual CmActIdList AllowedLtkTransferTargets() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_AllowedLtkTransferTargets(swigCPtr);
    CmActIdList ret = (cPtr == IntPtr.Zero) ? null : new CmActIdList(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Same null and ownership rules as AllowedLtkTransferTargets, but read from the separate native
  /// AllowedTransferTargets list.
  /// </summary>
  public virtual CmActIdList AllowedTransferTargets() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_AllowedTransferTargets(swigCPtr);
    CmActIdList ret = (cPtr == IntPtr.Zero) ? null : new CmActIdList(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The permission bits come back as one raw byte. No enum conversion is applied.
  /// </summary>
  public virtual byte TransferPermissions() {
    byte ret = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_TransferPermissions(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The enum is cast to int because the native entry point takes an int. A value outside
  /// TransferTypeId's named members is passed through unchanged.
  /// </summary>
  public virtual bool IsTransferTypeAllowed(TransferTypeId idType) {
    bool ret = TeldevelCmHipApiPINVOKE.LicenseTransferVendorPermissions_IsTransferTypeAllowed(swigCPtr, (int)idType);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native parameter set with a single uint linger-time value.
/// </summary>
public class LingerTimeParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal LingerTimeParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LingerTimeParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LingerTimeParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LingerTimeParamSet() {
    Dispose();
  }

  /// <summary>
  /// Deletes through delete_LingerTimeParamSet when owned, then calls PioParamSet.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LingerTimeParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LingerTimeParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The raw uint is returned without any unit conversion. Units and range are whatever the native
  /// value holds.
  /// </summary>
  public virtual uint Value() {
    uint ret = TeldevelCmHipApiPINVOKE.LingerTimeParamSet_Value(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Product item option counterpart of LingerTimeParamSet, also exposing one uint value.
/// </summary>
public class LingerTimePio : ProductItemOption {
  private HandleRef swigCPtr;

  internal LingerTimePio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.LingerTimePio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LingerTimePio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LingerTimePio() {
    Dispose();
  }

  /// <summary>
  /// Same ownership-guarded delete, using delete_LingerTimePio, before ProductItemOption.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_LingerTimePio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.LingerTimePio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint Value() {
    uint ret = TeldevelCmHipApiPINVOKE.LingerTimePio_Value(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native parameter set describing a maintenance period, both as CmDateTime bounds and as raw
/// period values with an end increment and a reference-time kind.
/// </summary>
public class MaintenancePeriodParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal MaintenancePeriodParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MaintenancePeriodParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MaintenancePeriodParamSet() {
    Dispose();
  }

  /// <summary>
  /// Frees the native object through delete_MaintenancePeriodParamSet only while owned.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_MaintenancePeriodParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A non-owning CmDateTime wraps the native start time with no zero-pointer check, so the result
  /// is never null.
  /// </summary>
  public virtual CmDateTime StartTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_StartTime(swigCPtr), false);
    return ret;
  }

  public virtual CmDateTime EndTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_EndTime(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// The raw period values are separate from StartTime and EndTime. The wrapper does not convert
  /// between the two forms.
  /// </summary>
  public virtual uint StartPeriodValue() {
    uint ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_StartPeriodValue(swigCPtr);
    return ret;
  }

  public virtual uint EndPeriodValue() {
    uint ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_EndPeriodValue(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Read independently of EndPeriodValue. The wrapper applies no arithmetic between them.
  /// </summary>
  public virtual uint EndPeriodIncrement() {
    uint ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_EndPeriodIncrement(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native int is cast to CmDateTime.ReferenceTimeId without a range check, so an unknown code
  /// becomes an unnamed enum value instead of an exception.
  /// </summary>
  public virtual CmDateTime.ReferenceTimeId ReferenceTime() {
    CmDateTime.ReferenceTimeId ret = (CmDateTime.ReferenceTimeId)TeldevelCmHipApiPINVOKE.MaintenancePeriodParamSet_ReferenceTime(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Product item option counterpart of the maintenance-period parameter set. It has no end increment
/// or reference time.
/// </summary>
public class MaintenancePeriodPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal MaintenancePeriodPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.MaintenancePeriodPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MaintenancePeriodPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MaintenancePeriodPio() {
    Dispose();
  }

  /// <summary>
  /// Ownership-guarded delete via delete_MaintenancePeriodPio, then ProductItemOption.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_MaintenancePeriodPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint StartPeriodValue() {
    uint ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodPio_StartPeriodValue(swigCPtr);
    return ret;
  }

  public virtual uint EndPeriodValue() {
    uint ret = TeldevelCmHipApiPINVOKE.MaintenancePeriodPio_EndPeriodValue(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Non-owning CmDateTime that is never null. Disposing it does not touch the option's native
  /// date.
  /// </summary>
  public virtual CmDateTime StartTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.MaintenancePeriodPio_StartTime(swigCPtr), false);
    return ret;
  }

  public virtual CmDateTime EndTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.MaintenancePeriodPio_EndTime(swigCPtr), false);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native parameter set holding one 16-bit maximum-encryption-rate value.
/// </summary>
public class MaximumEncryptionRateParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal MaximumEncryptionRateParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.MaximumEncryptionRateParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MaximumEncryptionRateParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MaximumEncryptionRateParamSet() {
    Dispose();
  }

  /// <summary>
  /// Deletes through delete_MaximumEncryptionRateParamSet only while swigCMemOwn is set.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_MaximumEncryptionRateParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.MaximumEncryptionRateParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A ushort, so the value is limited to 0 through 65535.
  /// </summary>
  public virtual ushort Value() {
    ushort ret = TeldevelCmHipApiPINVOKE.MaximumEncryptionRateParamSet_Value(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Product item option counterpart of MaximumEncryptionRateParamSet, also returning a ushort.
/// </summary>
public class MaximumEncryptionRatePio : ProductItemOption {
  private HandleRef swigCPtr;

  internal MaximumEncryptionRatePio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.MaximumEncryptionRatePio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MaximumEncryptionRatePio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MaximumEncryptionRatePio() {
    Dispose();
  }

  /// <summary>
  /// Ownership-guarded delete through delete_MaximumEncryptionRatePio before the base dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_MaximumEncryptionRatePio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.MaximumEncryptionRatePio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual ushort Value() {
    ushort ret = TeldevelCmHipApiPINVOKE.MaximumEncryptionRatePio_Value(swigCPtr);
    return ret;
  }

}

}
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native parameter set holding a minimum runtime version as three separate int parts.
/// </summary>
public class MinVersionParamSet : PioParamSet {
  private HandleRef swigCPtr;

  internal MinVersionParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.MinVersionParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MinVersionParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MinVersionParamSet() {
    Dispose();
  }

  /// <summary>
  /// Frees the native object via delete_MinVersionParamSet only when owned, then clears the handle.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_MinVersionParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each part is its own native call. Reading a full version takes three calls, and the wrapper
  /// does not combine them into one value.
  /// </summary>
  public virtual int CmRuntimeMajorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionParamSet_CmRuntimeMajorVersion(swigCPtr);
    return ret;
  }

  public virtual int CmRuntimeMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionParamSet_CmRuntimeMinorVersion(swigCPtr);
    return ret;
  }

  public virtual int CmRuntimeBuildVersion() {
    int ret = TeldevelCmHipApiPINVOKE.MinVersionParamSet_CmRuntimeBuildVersion(swigCPtr);
    return ret;
  }

}

}
