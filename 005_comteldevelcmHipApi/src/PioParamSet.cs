/*
 * Wraps a native parameter-set base as an InterfaceObject subclass and is the parent of the
 * concrete parameter sets. It exposes the dependency mask, the extended and main type, and flags
 * for data, dependency mask, deletion registration and relative values. Each is a virtual native
 * call that subclasses may override. Dispose deletes this class's native object when owned and
 * then calls InterfaceObject.Dispose, which sees the cleared flag.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class PioParamSet : InterfaceObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base stores the upcast pointer, while this class keeps the unconverted pointer for its own
  /// native calls.
  /// </summary>
  internal PioParamSet(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.PioParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The new modifier hides InterfaceObject.getCPtr, so callers get this class's pointer rather
  /// than the upcast one.
  /// </summary>
  internal static new HandleRef getCPtr(PioParamSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PioParamSet() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_PioParamSet(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.PioParamSet_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The mask is returned as a plain int and is not cast to ProductItemOption.DependencyId.
  /// </summary>
  public virtual int DependencyControlMask() {
    int ret = TeldevelCmHipApiPINVOKE.PioParamSet_DependencyControlMask(swigCPtr);
    return ret;
  }

  public virtual byte ExtendedType() {
    byte ret = TeldevelCmHipApiPINVOKE.PioParamSet_ExtendedType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The type comes from the native value cast to TypeId without checking that it is a defined
  /// member.
  /// </summary>
  public virtual ProductItemOption.TypeId Type() {
    ProductItemOption.TypeId ret = (ProductItemOption.TypeId)TeldevelCmHipApiPINVOKE.PioParamSet_Type(swigCPtr);
    return ret;
  }

  public virtual bool IsDataSet() {
    bool ret = TeldevelCmHipApiPINVOKE.PioParamSet_IsDataSet(swigCPtr);
    return ret;
  }

  public virtual bool IsDependencyMaskSet() {
    bool ret = TeldevelCmHipApiPINVOKE.PioParamSet_IsDependencyMaskSet(swigCPtr);
    return ret;
  }

  public virtual bool IsRegisteredForDeletion() {
    bool ret = TeldevelCmHipApiPINVOKE.PioParamSet_IsRegisteredForDeletion(swigCPtr);
    return ret;
  }

  public virtual bool IsRelativeValue() {
    bool ret = TeldevelCmHipApiPINVOKE.PioParamSet_IsRelativeValue(swigCPtr);
    return ret;
  }

}

}
