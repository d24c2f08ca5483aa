/*
 * Wraps a native option object as an InterfaceObject subclass and is the parent of the concrete
 * option wrappers. It reports type information, the dependency mask and its per-dependency flags,
 * and whether a license is required, each through a virtual native call. It also defines the
 * DependencyId flags and the TypeId values that both this class and PioParamSet use. The static
 * SupportsExtendedType needs no instance, and disposal follows the same owning-delete-then-base
 * order as the other wrappers.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class ProductItemOption : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer, while this wrapper keeps the original pointer for its own
  /// calls.
  /// </summary>
  internal ProductItemOption(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductItemOption_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(ProductItemOption obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ProductItemOption() {
    Dispose();
  }

  /// <summary>
  /// The shared ownership flag is cleared here before base.Dispose, so only this class's delete
  /// runs for an owned object.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductItemOption(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemOption_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// This method is separate from PioParamSet.DependencyControlMask, because neither class derives
  /// from the other.
  /// </summary>
  public virtual int DependencyControlMask() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemOption_DependencyControlMask(swigCPtr);
    return ret;
  }

  /// <summary>
  /// These three checks each ask native code about one dependency and do not decode
  /// DependencyControlMask in managed code.
  /// </summary>
  public virtual bool DependsOnData() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemOption_DependsOnData(swigCPtr);
    return ret;
  }

  public virtual bool DependsOnFirmUpdateCounter() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemOption_DependsOnFirmUpdateCounter(swigCPtr);
    return ret;
  }

  public virtual bool DependsOnSerialNumber() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemOption_DependsOnSerialNumber(swigCPtr);
    return ret;
  }

  public virtual byte ExtendedType() {
    byte ret = TeldevelCmHipApiPINVOKE.ProductItemOption_ExtendedType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// HasExtendedType is an instance query, whereas SupportsExtendedType asks the same kind of
  /// question about a type id without an object.
  /// </summary>
  public virtual bool HasExtendedType() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemOption_HasExtendedType(swigCPtr);
    return ret;
  }

  public virtual bool RequiresLicense() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemOption_RequiresLicense(swigCPtr);
    return ret;
  }

  public virtual ProductItemOption.TypeId Type() {
    ProductItemOption.TypeId ret = (ProductItemOption.TypeId)TeldevelCmHipApiPINVOKE.ProductItemOption_Type(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The method is static, so it makes no use of a handle and only sends the enum's int value.
  /// </summary>
  public static bool SupportsExtendedType(ProductItemOption.TypeId idType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemOption_SupportsExtendedType((int)idType);
    return ret;
  }

  /// <summary>
  /// The members are bit flags meant to be combined. For example, Data | SerialNumber is 0x1 | 0x4
  /// = 0x5.
  /// </summary>
  public enum DependencyId {
    eDependencyNone = 0x0,
    eDependencyData = 0x1,
    eDependencyCounter = 0x2,
    eDependencySerialNumber = 0x4,
    /// <summary>
    /// This combines all three bits, 0x1 | 0x2 | 0x4, which gives 0x7.
    /// </summary>
    eDependencyAll = eDependencyData | eDependencyCounter | eDependencySerialNumber,
    /// <summary>
    /// The default is the same as eDependencyAll, 0x7, so both names give the same value.
    /// </summary>
    eDependencyDefault = eDependencyAll
  }

  /// <summary>
  /// The values run from 0x1 to 0x20 with no gaps, 32 members in all, and there is no member for 0,
  /// so a cast of 0 gives an unnamed value.
  /// </summary>
  public enum TypeId {
    eProductCode = 0x1,
    eFeatureMap = 0x2,
    eUnitCounter = 0x3,
    eActivationTime = 0x4,
    eExpirationTime = 0x5,
    eLicenseQuantity = 0x6,
    eUsagePeriod = 0x7,
    eText = 0x8,
    eUserData = 0x9,
    eProtectedData = 0xa,
    eExtendedProtectedData = 0xb,
    eHiddenData = 0xc,
    eSecretData = 0xd,
    eBorrowClientConfig = 0xe,
    eBorrowClientManagement = 0xf,
    eBorrowServerConfig = 0x10,
    eBorrowServerManagement = 0x11,
    eBorrowServerInternal = 0x12,
    eCustomerOwnedLicenseInfo = 0x13,
    eMaintenancePeriod = 0x14,
    eLingerTime = 0x15,
    eMinVersion = 0x16,
    eBorrowExpirationTime = 0x17,
    eHistory = 0x18,
    eTransferInfo = 0x19,
    eModuleItem = 0x1a,
    eTransferOptions = 0x1b,
    eStatus = 0x1c,
    eNamedUser = 0x1d,
    eMaximumEncryptionRate = 0x1e,
    eAccessPassword = 0x1f,
    eUniversalData = 0x20
  }

}

}
