/*
 * Wraps a native firm item, exposing its counters, codes, text, precise time, transfer permissions
 * and type flags, plus three child tables: enable blocks, enable lookup entries and product items.
 * Every accessor passes the stored handle to an interop call. Child tables come back as non-owning
 * wrappers, or null when the native side returns a zero pointer, so disposing a table wrapper
 * never deletes the native table. The item's own native object is deleted only when this wrapper
 * was created as its owner.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class FirmItem : InterfaceObject {
  /// <summary>
  /// Members are listed out of numeric order (eFirmPreciseTime is 4, eReference is 3); the assigned
  /// values, not the listing order, are what each member carries, so reordering lines is harmless
  /// but changing a value alters its meaning.
  /// </summary>
  public enum PropertyId {
    eAccessCounter = 1,
    eFirmCode = 2,
    eFirmPreciseTime = 4,
    eReference = 3,
    eFirmItemText = 5,
    eType = 6,
    eUpdateCounter = 7,
    eTransferPermissions = 8,
    eProductItems = 9,
    eEnableBlockTable = 10,
    eEnableLookupTable = 11
  }

  private HandleRef swigCPtr;

  internal FirmItem(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.FirmItem_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef getCPtr(FirmItem obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FirmItem() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_FirmItem(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.FirmItem_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returned as a 16-bit unsigned value, whereas UpdateCounter is 32-bit.
  /// </summary>
  public virtual ushort AccessCounter() {
    ushort ret = TeldevelCmHipApiPINVOKE.FirmItem_AccessCounter(swigCPtr);
    return ret;
  }

  public virtual uint FirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItem_FirmCode(swigCPtr);
    return ret;
  }

  public virtual ushort ItemReference() {
    ushort ret = TeldevelCmHipApiPINVOKE.FirmItem_ItemReference(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The text wrapper does not own its native string.
  /// </summary>
  public virtual CmString FirmItemText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.FirmItem_FirmItemText(swigCPtr), false);
    return ret;
  }

  public virtual CmDateTime FirmPreciseTime() {
    CmDateTime ret = new CmDateTime(TeldevelCmHipApiPINVOKE.FirmItem_FirmPreciseTime(swigCPtr), false);
    return ret;
  }

  public virtual uint TransferPermissions() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItem_TransferPermissions(swigCPtr);
    return ret;
  }

  public virtual uint UpdateCounter() {
    uint ret = TeldevelCmHipApiPINVOKE.FirmItem_UpdateCounter(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each flag is fetched by its own interop call, so reading several flags in sequence makes
  /// separate native queries.
  /// </summary>
  public virtual bool IsAccessLimited() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItem_IsAccessLimited(swigCPtr);
    return ret;
  }

  public virtual bool IsBoxBased() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItem_IsBoxBased(swigCPtr);
    return ret;
  }

  public virtual bool IsFileBased() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItem_IsFileBased(swigCPtr);
    return ret;
  }

  public virtual bool IsReserved() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItem_IsReserved(swigCPtr);
    return ret;
  }

  public virtual bool IsTransferBased() {
    bool ret = TeldevelCmHipApiPINVOKE.FirmItem_IsTransferBased(swigCPtr);
    return ret;
  }

  public virtual EnableBlockTable EnableBlocks() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.FirmItem_EnableBlocks(swigCPtr);
    // A zero pointer yields null, so callers must check the result before using the table.
    EnableBlockTable ret = (cPtr == IntPtr.Zero) ? null : new EnableBlockTable(cPtr, false);
    return ret;
  }

  public virtual EnableLookupTable EnableLookupEntries() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.FirmItem_EnableLookupEntries(swigCPtr);
    EnableLookupTable ret = (cPtr == IntPtr.Zero) ? null : new EnableLookupTable(cPtr, false);
    return ret;
  }

  public virtual ProductItemTable ProductItems() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.FirmItem_ProductItems(swigCPtr);
    ProductItemTable ret = (cPtr == IntPtr.Zero) ? null : new ProductItemTable(cPtr, false);
    return ret;
  }

}

}
