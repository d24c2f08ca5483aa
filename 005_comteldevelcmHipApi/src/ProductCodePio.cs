using System;
using System.Runtime.InteropServices;
namespace com.teldevel.cm.HipApi {
/// <summary>
        /// <para>Class which is used as lookup criteria within the JavaCard CmDongleJC. Cannot be directly accessed.</para>
      /// </summary>
  public class ProductCodePio : ProductItemOption {
    private HandleRef swigCPtr;

    /// <summary>
    /// The pointer is upcast for the ProductItemOption base; both levels share a single ownership
    /// flag.
    /// </summary>
    internal ProductCodePio(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductCodePio_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ProductCodePio obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ProductCodePio() {
    Dispose();
  }

  /// <summary>
  /// The derived delete runs first and clears swigCMemOwn, so base.Dispose only drops its handle
  /// and frees nothing again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductCodePio(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

    /// <summary>
              /// <para>Method returns the type of the class used for CGM internal verification  used. Cannot be invoked.</para>
        /// </summary>
      public override int GetClassType() {
      int ret = TeldevelCmHipApiPINVOKE.ProductCodePio_GetClassType(swigCPtr);
      return ret;
    }

          /// <summary>
          /// The result comes straight from native code; after Dispose the call receives a zero
          /// handle.
          /// </summary>
          public virtual uint Value() {
      uint ret = TeldevelCmHipApiPINVOKE.ProductCodePio_Value(swigCPtr);
      return ret;
    }

    }
}
