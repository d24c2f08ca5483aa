/*
 * Wraps a native product item option holding extended protected data, exposing the data as a
 * non-owning byte-array wrapper and its size as an int. Disposal deletes the native option only
 * when this wrapper owns it.
 */
namespace com.teldevel.cm.HipApi {
using System;
using System.Runtime.InteropServices;

public class ExtProtectedDataPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal ExtProtectedDataPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ExtProtectedDataPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
  /// <summary>
  /// Null maps to a zero handle, so a native call receives a null pointer instead of the wrapper
  /// throwing.
  /// </summary>
  internal static HandleRef getCPtr(ExtProtectedDataPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ExtProtectedDataPio() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ExtProtectedDataPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.ExtProtectedDataPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual CmByteArray Data() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.ExtProtectedDataPio_Data(swigCPtr), false);
    return ret;
  }

  /// <summary>
  /// Size comes from a separate interop call rather than from the wrapper returned by Data.
  /// </summary>
  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.ExtProtectedDataPio_Size(swigCPtr);
    return ret;
  }

}

}
