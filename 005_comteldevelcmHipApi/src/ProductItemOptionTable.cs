using System;
using System.Runtime.InteropServices;
namespace com.teldevel.cm.HipApi {
/// <summary>
        /// <para>Definition of a class which enable access to a collection of product item options via index. The index specifies the position of the feature. The indexing starts at 0 and ends at indexOf(featurecount-1). To iterate all entries the method size can be utilized.</para>
      /// </summary>
  public class ProductItemOptionTable : InterfaceObject {
    private HandleRef swigCPtr;

    /// <summary>
    /// The pointer is upcast for the InterfaceObject base; ownership is shared through swigCMemOwn.
    /// </summary>
    internal ProductItemOptionTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductItemOptionTable_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ProductItemOptionTable obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ProductItemOptionTable() {
    Dispose();
  }

  /// <summary>
  /// The derived delete runs first and clears the ownership flag, so base.Dispose drops its handle
  /// without freeing a second time.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductItemOptionTable(swigCPtr);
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
      int ret = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_GetClassType(swigCPtr);
      return ret;
    }

        /// <summary>
              /// <para>Returns a ProductItemOption based on its index position.</para>
        /// </summary>
      public virtual ProductItemOption At(int idx) {
      // idx runs from 0 to Size() - 1. It is passed to native code without a managed bounds check,
      // and a zero result becomes null. Each call builds a new non-owning wrapper over the same
      // entry, valid only while the table exists.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_At__SWIG_0(swigCPtr, idx);
      ProductItemOption ret = (cPtr == IntPtr.Zero) ? null : new ProductItemOption(cPtr, false);
      return ret;
    }

    /// <summary>
    /// idx counts only entries of idType; for example, with Count(idType) equal to 3, the valid
    /// values are 0, 1 and 2.
    /// </summary>
    public virtual ProductItemOption At(ProductItemOption.TypeId idType, int idx) {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_At__SWIG_1(swigCPtr, (int)idType, idx);
      ProductItemOption ret = (cPtr == IntPtr.Zero) ? null : new ProductItemOption(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Returns the number of ProductItemOptions with a certain type.</para>
        /// </summary>
      public virtual int Count(ProductItemOption.TypeId idType) {
      // Sets the bound for the typed At overload.
      int ret = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_Count(swigCPtr, (int)idType);
      return ret;
    }

        /// <summary>
              /// <para>Find a product item option with a certain type and in case of extended types.</para>
        /// </summary>
      public virtual ProductItemOption Find(ProductItemOption.TypeId idType, byte bExtType) {
      // bExtType tells apart extended entries that share a type. A null result means no match was
      // found.
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_Find__SWIG_0(swigCPtr, (int)idType, bExtType);
      ProductItemOption ret = (cPtr == IntPtr.Zero) ? null : new ProductItemOption(cPtr, false);
      return ret;
    }

    /// <summary>
    /// Uses a separate native entry point from the overload with bExtType, so the choice made when
    /// several entries match is set on the native side.
    /// </summary>
    public virtual ProductItemOption Find(ProductItemOption.TypeId idType) {
      IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_Find__SWIG_1(swigCPtr, (int)idType);
      ProductItemOption ret = (cPtr == IntPtr.Zero) ? null : new ProductItemOption(cPtr, false);
      return ret;
    }

        /// <summary>
              /// <para>Method returns if table is empty.</para>
        /// </summary>
      public virtual bool IsEmpty() {
      // Answered on the native side; use it before indexing with At.
      bool ret = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_IsEmpty(swigCPtr);
      return ret;
    }

        /// <summary>
              /// <para>Method returns the number of entries in the table.</para>
        /// </summary>
      public virtual int Size() {
      // The exclusive upper bound for the untyped At overload.
      int ret = TeldevelCmHipApiPINVOKE.ProductItemOptionTable_Size(swigCPtr);
      return ret;
    }

    }
}
