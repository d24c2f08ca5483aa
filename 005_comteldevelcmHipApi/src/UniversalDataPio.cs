/*
 * Wraps a native product item option that holds a data block together with its index, size,
 * content type, status and security options. It derives from ProductItemOption, which receives the
 * upcast pointer. Every getter forwards the handle to native code. Byte data and security options
 * are wrapped with ownership false.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class UniversalDataPio : ProductItemOption {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the native upcast of cPtr, and this class keeps the unconverted pointer for its
  /// own calls.
  /// </summary>
  internal UniversalDataPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.UniversalDataPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UniversalDataPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UniversalDataPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_UniversalDataPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual UniversalDataContentTypeId ContentType() {
    // Enum values are cast from native ints with no range check; Status below works the same way.
    UniversalDataContentTypeId ret = (UniversalDataContentTypeId)TeldevelCmHipApiPINVOKE.UniversalDataPio_ContentType(swigCPtr);
    return ret;
  }

  public virtual CmByteArray Data() {
    // Data and Size come from separate native calls, so they are read independently rather than
    // from one snapshot.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.UniversalDataPio_Data(swigCPtr), false);
    return ret;
  }

  public virtual int Index() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPio_Index(swigCPtr);
    return ret;
  }

  public virtual UniversalDataSecurityOptions SecurityOptions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.UniversalDataPio_SecurityOptions(swigCPtr);
    // Returns null for a zero pointer. Otherwise it returns a borrowed wrapper that Dispose will
    // not delete.
    UniversalDataSecurityOptions ret = (cPtr == IntPtr.Zero) ? null : new UniversalDataSecurityOptions(cPtr, false);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.UniversalDataPio_Size(swigCPtr);
    return ret;
  }

  public virtual UniversalDataStatusId Status() {
    UniversalDataStatusId ret = (UniversalDataStatusId)TeldevelCmHipApiPINVOKE.UniversalDataPio_Status(swigCPtr);
    return ret;
  }

}

}
