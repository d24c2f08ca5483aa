/*
 * Gives managed access to a native property set. The wrapper holds a handle to the native object
 * and passes it to a native entry point for each query. The constructor hands an upcast pointer to
 * the InterfaceObject base and keeps the pointer as given in this class, so each level tracks its
 * own view of the same native object. Dispose deletes the native object only when this wrapper
 * owns it, then clears the handle and calls the base Dispose. Strings, byte arrays and nested
 * objects come back wrapped with ownership false, so disposing them never deletes native data.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalCmFilePropertySet : InterfaceObject {
  /// <summary>
  /// Handle to the native object as this class's type. HandleRef keeps this wrapper reachable for
  /// the length of each native call, so the finalizer cannot run during one.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer after the native upcast, while swigCPtr keeps it unchanged.
  /// cMemoryOwn goes to the base and sets the inherited swigCMemOwn flag that Dispose reads.
  /// </summary>
  internal UniversalCmFilePropertySet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalCmFilePropertySet obj) {
    // A null wrapper maps to a zero handle rather than throwing, so callers can pass null through
    // to native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalCmFilePropertySet() {
    Dispose();
  }

  public override void Dispose() {
    // The lock keeps an explicit Dispose and the finalizer from racing. Clearing swigCMemOwn
    // before the delete means a second call skips the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalCmFilePropertySet(swigCPtr);
        }
        // The handle is zeroed even when the object was only borrowed, so any later call on this
        // wrapper passes a null pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // Runs after this class's handle is cleared and still inside the lock.
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual bool IsFullFeaturedInputFile() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_IsFullFeaturedInputFile(swigCPtr);
    return ret;
  }

  public virtual bool IsVirtualMachineDetected() {
    bool ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_IsVirtualMachineDetected(swigCPtr);
    return ret;
  }

  public virtual uint BindingFlags() {
    uint ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_BindingFlags(swigCPtr);
    return ret;
  }

  public virtual CmString CreatorName() {
    // The string is wrapped with ownership false, so disposing it leaves the native string alone.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_CreatorName(swigCPtr), false);
    return ret;
  }

  public virtual int CreatorMajorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_CreatorMajorVersion(swigCPtr);
    return ret;
  }

  public virtual int CreatorMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_CreatorMinorVersion(swigCPtr);
    return ret;
  }

  public virtual int CreatorBuildVersion() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_CreatorBuildVersion(swigCPtr);
    return ret;
  }

  public virtual int CreatorRevision() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_CreatorRevision(swigCPtr);
    return ret;
  }

  public virtual CmString CmActId() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_CmActId(swigCPtr), false);
    return ret;
  }

  public virtual CmByteArray DeviceId() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_DeviceId(swigCPtr), false);
    return ret;
  }

  public virtual HardwareId HardwareIdentifier() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_HardwareIdentifier(swigCPtr);
    // A zero pointer from the native side becomes null instead of a wrapper around a null handle.
    HardwareId ret = (cPtr == IntPtr.Zero) ? null : new HardwareId(cPtr, false);
    return ret;
  }

  public virtual CmActHostInfo HostInfo() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_HostInfo(swigCPtr);
    CmActHostInfo ret = (cPtr == IntPtr.Zero) ? null : new CmActHostInfo(cPtr, false);
    return ret;
  }

  public virtual uint LicenseOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_LicenseOptions(swigCPtr);
    return ret;
  }

  public virtual PlatformId Platform() {
    // The native int is cast to PlatformId without a range check, so an unlisted value yields an
    // enum value with no named member.
    PlatformId ret = (PlatformId)TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_Platform(swigCPtr);
    return ret;
  }

  public virtual CmString PluginName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_PluginName(swigCPtr), false);
    return ret;
  }

  public virtual CmString ProductName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_ProductName(swigCPtr), false);
    return ret;
  }

  public virtual int SmartBindHeuristic() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_SmartBindHeuristic(swigCPtr);
    return ret;
  }

  public virtual SmartBindToleranceLevelId SmartBindToleranceLevel() {
    SmartBindToleranceLevelId ret = (SmartBindToleranceLevelId)TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_SmartBindToleranceLevel(swigCPtr);
    return ret;
  }

  public virtual uint TelephoneId() {
    uint ret = TeldevelCmHipApiPINVOKE.UniversalCmFilePropertySet_TelephoneId(swigCPtr);
    return ret;
  }

}

}
