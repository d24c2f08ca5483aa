/*
 * Wraps one native product description entry, which exposes a product code and a feature map
 * through the PINVOKE layer; the table class hands these out as non-owning wrappers.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmActProductDescription : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer upcast to its own type, while this class keeps the
  /// original pointer for its own native calls.
  /// </summary>
  internal CmActProductDescription(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.CmActProductDescription_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CmActProductDescription obj) {
    if (obj != null) return obj.swigCPtr; else return new HandleRef(null, IntPtr.Zero);}

  ~CmActProductDescription()  {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The ownership flag is inherited from the base class and is cleared before the delete
          // call.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActProductDescription(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.CmActProductDescription_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint FeatureMap() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActProductDescription_FeatureMap(swigCPtr);
    return ret;
  }

  public virtual uint ProductCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActProductDescription_ProductCode(swigCPtr);
    return ret;
  }
}
}
