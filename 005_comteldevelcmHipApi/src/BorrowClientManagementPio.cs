/*
 * Wraps a native product item option and reads management values through native calls: a borrowed
 * flag, a mask and serial code, and the server's address and name as strings. The constructor
 * passes an upcast pointer to the ProductItemOption base, and Dispose frees the native object only
 * when this wrapper owns it before chaining to the base.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class BorrowClientManagementPio : ProductItemOption {
  private HandleRef swigCPtr;

  internal BorrowClientManagementPio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Maps a null wrapper to a zero pointer rather than throwing.
  /// </summary>
  internal static HandleRef getCPtr(BorrowClientManagementPio obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~BorrowClientManagementPio() {
    Dispose();
  }

  public override void Dispose() {
    // The lock keeps two threads from both deleting the native object.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_BorrowClientManagementPio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_GetClassType(swigCPtr);
    return ret;
  }

  public virtual bool IsBorrowed() {
    // The value comes straight from the native accessor with no caching, so each call reads it
    // again.
    bool ret = TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_IsBorrowed(swigCPtr);
    return ret;
  }

  public virtual ushort MaskCodeServer() {
    // The value is returned as an unsigned 16-bit number, unlike the 32-bit serial code below.
    ushort ret = TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_MaskCodeServer(swigCPtr);
    return ret;
  }

  public virtual uint SerialCodeServer() {
    uint ret = TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_SerialCodeServer(swigCPtr);
    return ret;
  }

  public virtual CmString ServerIpAddress() {
    // The string wrapper is created without ownership, so disposing it does not release the native
    // string.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_ServerIpAddress(swigCPtr), false);
    return ret;
  }

  public virtual CmString ServerName() {
    // The name is wrapped the same way as the address: disposing the result frees nothing on the
    // native side.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.BorrowClientManagementPio_ServerName(swigCPtr), false);
    return ret;
  }

}

}
