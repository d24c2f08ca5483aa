using System;
using System.Runtime.InteropServices;
namespace com.teldevel.cm.HipApi {
/// <summary>
        /// <para>Definition of the class Product Code Parameter Set (PCPS). Allow to limit the current search to certain ProdcutItem and ProductItemOption pairs. For more information about product code and entitlements please refer to CodeMeter User Guide.</para>
      /// </summary>
  public class ProductCodeParamSet : PioParamSet {
    private HandleRef swigCPtr;

    /// <summary>
    /// The native pointer is upcast before it reaches the base class, so each level keeps a pointer
    /// of its own type. Both levels share the same ownership flag.
    /// </summary>
    internal ProductCodeParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductCodeParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ProductCodeParamSet obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    /// <summary>
    /// The finalizer only runs if Dispose was not called first.
    /// </summary>
    ~ProductCodeParamSet() {
    Dispose();
  }

  /// <summary>
  /// The derived handle is released before base.Dispose. Because swigCMemOwn is already false at
  /// that point, the base class clears its own handle without a second delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductCodeParamSet(swigCPtr);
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
      int ret = TeldevelCmHipApiPINVOKE.ProductCodeParamSet_GetClassType(swigCPtr);
      return ret;
    }

          /// <summary>
          /// Calls the native accessor on this wrapper's handle; after Dispose that handle is zero.
          /// </summary>
          public virtual uint Value() {
      uint ret = TeldevelCmHipApiPINVOKE.ProductCodeParamSet_Value(swigCPtr);
      return ret;
    }

    }
}
