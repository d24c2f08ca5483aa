/*
 * Wraps a native activation-file descriptor, set up from a file name or raw bytes through a
 * constructor or later through SetFile and SetData, then read through accessors such as FileType,
 * FirmCode, ProductDescriptions and Status. Unlike the other wrappers here, it is the root of its
 * own hierarchy: it holds the ownership flag itself and implements IDisposable. Objects made by
 * the public constructors and by Clone own their native object. Strings, byte arrays and
 * sub-objects it returns are wrapped with ownership false.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class CmActFileInfo : IDisposable {
  /// <summary>
  /// Each member's number must equal the native value, because FileType casts the native int
  /// straight to this enum; eFileTypeNone is 0.
  /// </summary>
  public enum FileTypeId {
    eFileTypeNone = 0,
    eLicenseInfoFile = 1,
    eLicenseInfoFileBoxMem = 2,
    eLicenseRequestFile = 3,
    eLicenseActivationFile = 4,
    eLicenseFile = 5,
    eLicenseRequestFileBoxMem = 6
  }

  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native object. It is cleared before that delete, so a second
  /// Dispose never deletes again.
  /// </summary>
  protected bool swigCMemOwn;

  internal CmActFileInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActFileInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CmActFileInfo() {
    Dispose();
  }

  /// <summary>
  /// The lock makes concurrent Dispose calls and the finalizer take turns. Once the handle is
  /// zeroed, every later call only repeats SuppressFinalize.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActFileInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The result is wrapped as owning, so disposing it frees the native clone. A null
  /// native pointer yields null rather than a wrapper.
  /// </summary>
  public CmActFileInfo Clone() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActFileInfo_Clone(swigCPtr);
    CmActFileInfo ret = (cPtr == IntPtr.Zero) ? null : new CmActFileInfo(cPtr, true);
    return ret;
  }

  /// <summary>
  /// Each public constructor passes true, so the new native object belongs to this wrapper.
  /// </summary>
  public CmActFileInfo() : this(TeldevelCmHipApiPINVOKE.new_CmActFileInfo__SWIG_0(), true) {
  }

  /// <summary>
  /// The pending-exception check runs after the chained constructor has already stored the pointer
  /// as owned, so the pointer is held by the wrapper when the throw happens.
  /// </summary>
  public CmActFileInfo(CmString cmstrFileName) : this(TeldevelCmHipApiPINVOKE.new_CmActFileInfo__SWIG_1(CmString.getCPtr(cmstrFileName)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public CmActFileInfo(CmByteArray cmbaInputData) : this(TeldevelCmHipApiPINVOKE.new_CmActFileInfo__SWIG_2(CmByteArray.getCPtr(cmbaInputData)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds the new native object from the other wrapper's pointer. A null argument sends a zero
  /// handle to native code.
  /// </summary>
  public CmActFileInfo(CmActFileInfo cmActFileInfo) : this(TeldevelCmHipApiPINVOKE.new_CmActFileInfo__SWIG_3(CmActFileInfo.getCPtr(cmActFileInfo)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsCmActFile() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_IsCmActFile(swigCPtr);
    return ret;
  }

  public bool IsVirtualMachineDetected() {
    bool ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_IsVirtualMachineDetected(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wrapped with ownership false, unlike Clone, which passes true.
  /// </summary>
  public CmString FileName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFileInfo_FileName(swigCPtr), false);
    return ret;
  }

  public FileTypeId FileType() {
    FileTypeId ret = (FileTypeId)TeldevelCmHipApiPINVOKE.CmActFileInfo_FileType(swigCPtr);
    return ret;
  }

  public uint FirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_FirmCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Null when native code returns a zero pointer; otherwise a wrapper created with ownership
  /// false.
  /// </summary>
  public CmActHostInfo HostInfo() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActFileInfo_HostInfo(swigCPtr);
    CmActHostInfo ret = (cPtr == IntPtr.Zero) ? null : new CmActHostInfo(cPtr, false);
    return ret;
  }

  public uint LicenseOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_LicenseOptions(swigCPtr);
    return ret;
  }

  public CmByteArray LicensorInfo() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmActFileInfo_LicensorInfo(swigCPtr), false);
    return ret;
  }

  public ushort MaskCode() {
    ushort ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_MaskCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Cast from the native int without any check, as in FileType.
  /// </summary>
  public PlatformId Platform() {
    PlatformId ret = (PlatformId)TeldevelCmHipApiPINVOKE.CmActFileInfo_Platform(swigCPtr);
    return ret;
  }

  public CmString PluginName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFileInfo_PluginName(swigCPtr), false);
    return ret;
  }

  public CmActProductDescriptionTable ProductDescriptions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActFileInfo_ProductDescriptions(swigCPtr);
    CmActProductDescriptionTable ret = (cPtr == IntPtr.Zero) ? null : new CmActProductDescriptionTable(cPtr, false);
    return ret;
  }

  public CmString ProductIdMajor() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFileInfo_ProductIdMajor(swigCPtr), false);
    return ret;
  }

  public uint ProductIdMinor() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_ProductIdMinor(swigCPtr);
    return ret;
  }

  public CmString ProductName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFileInfo_ProductName(swigCPtr), false);
    return ret;
  }

  public uint SerialCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_SerialCode(swigCPtr);
    return ret;
  }

  public CmByteArray SmartBindNameHash() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmActFileInfo_SmartBindNameHash(swigCPtr), false);
    return ret;
  }

  public uint Status() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_Status(swigCPtr);
    return ret;
  }

  public uint Generation() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_Generation(swigCPtr);
    return ret;
  }

  public CmString ProductSerialNumber() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFileInfo_ProductSerialNumber(swigCPtr), false);
    return ret;
  }

  public virtual int LastErrorCode() {
    int ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_LastErrorCode(swigCPtr);
    return ret;
  }

  public virtual CmString LastErrorText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActFileInfo_LastErrorText(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Passes the file name to the existing native object. The int is the native status, and an
  /// exception queued during the call is thrown in its place.
  /// </summary>
  public int SetFile(CmString cmstrFileName) {
    int ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_SetFile(swigCPtr, CmString.getCPtr(cmstrFileName));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same status and exception handling as SetFile, with raw bytes in place of a file name.
  /// </summary>
  public int SetData(CmByteArray cmbaInputData) {
    int ret = TeldevelCmHipApiPINVOKE.CmActFileInfo_SetData(swigCPtr, CmByteArray.getCPtr(cmbaInputData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
