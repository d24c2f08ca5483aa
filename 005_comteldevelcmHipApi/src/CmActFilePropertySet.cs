/*
 * Wraps a native property-set object that exposes much of the same read-only data as
 * CmActFileInfo: host info, licensor info, platform, product descriptions, status and generation,
 * plus CmActId and TelephoneId. It derives from InterfaceObject, and every accessor is virtual.
 * Each accessor passes this wrapper's pointer to a native entry point. None of them takes
 * arguments, so none checks for a pending exception.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class CmActFilePropertySet : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// swigCPtr keeps this type's pointer, while the base receives the pointer upcast to its own
  /// native type.
  /// </summary>
  internal CmActFilePropertySet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActFilePropertySet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmActFilePropertySet() {
    Dispose();
  }

  /// <summary>
  /// The flag is cleared before the delete and the handle zeroed after it, so repeated or
  /// finalizer-driven calls skip the delete here.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActFilePropertySet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual bool IsVirtualMachineDetected() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_IsVirtualMachineDetected(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A zero native pointer gives null; otherwise the wrapper is created with ownership false, the
  /// same way ProductDescriptions handles its table.
  /// </summary>
  public virtual CmActHostInfo HostInfo() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_HostInfo(swigCPtr);
    CmActHostInfo ret = (cPtr == IntPtr.Zero) ? null : new CmActHostInfo(cPtr, false);
    return ret;
  }

  public virtual uint LicenseOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_LicenseOptions(swigCPtr);
    return ret;
  }

  public virtual CmByteArray LicensorInfo() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_LicensorInfo(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// The native int is cast to PlatformId unchecked, so unknown values pass through.
  /// </summary>
  public virtual PlatformId Platform() {
    PlatformId ret = (PlatformId)TeldevelCmHipApiPINVOKE.CmActFilePropertySet_Platform(swigCPtr);
    return ret;
  }

  public virtual CmString PluginName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_PluginName(swigCPtr), false);
    return ret;
  }

  public virtual CmActProductDescriptionTable ProductDescriptions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_ProductDescriptions(swigCPtr);
    CmActProductDescriptionTable ret = (cPtr == IntPtr.Zero) ? null : new CmActProductDescriptionTable(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Wrapped with ownership false, like the other CmString and CmByteArray results here.
  /// </summary>
  public virtual CmString CmActId() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_CmActId(swigCPtr), false);
    return ret;
  }

  public virtual uint TelephoneId() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_TelephoneId(swigCPtr);
    return ret;
  }

  public virtual CmString ProductName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_ProductName(swigCPtr), false);
    return ret;
  }

  public virtual CmByteArray SmartBindNameHash() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_SmartBindNameHash(swigCPtr), false);
    return ret;
  }

  public virtual uint Status() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_Status(swigCPtr);
    return ret;
  }

  public virtual uint Generation() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFilePropertySet_Generation(swigCPtr);
    return ret;
  }

  public virtual CmString ProductSerialNumber() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFilePropertySet_ProductSerialNumber(swigCPtr), false);
    return ret;
  }

}

}
