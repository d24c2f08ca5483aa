/*
 * Wraps a native table of option parameter sets, offering positional access, lookup by option
 * type, and size queries. Type arguments are passed to the native side as plain ints. Every
 * element returned is a new non-owning wrapper of the base PioParamSet type, or null for a zero
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class PioParamSetTable : InterfaceObject {
  private HandleRef swigCPtr;

  internal PioParamSetTable(IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.PioParamSetTable_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PioParamSetTable obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PioParamSetTable() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_PioParamSetTable(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }



  /// <summary>
  /// The type code is obtained natively for the table itself, not for any entry in it.
  /// </summary>
  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.PioParamSetTable_GetClassType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The wrapper is always the base PioParamSet type, whatever concrete kind the native entry is,
  /// so derived accessors are not reachable from it directly.
  /// </summary>
  public virtual PioParamSet At(int idx) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.PioParamSetTable_At(swigCPtr, idx);
    PioParamSet ret = (cPtr == IntPtr.Zero) ? null : new PioParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The size comes from the native side and is separate from Size, which gives the entry count.
  /// </summary>
  public virtual int ByteSize() {
    int ret = TeldevelCmHipApiPINVOKE.PioParamSetTable_ByteSize(swigCPtr);
    return ret;
  }

  public virtual bool ContainsOnlyLicenseFreePios() {
    bool ret = TeldevelCmHipApiPINVOKE.PioParamSetTable_ContainsOnlyLicenseFreePios(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The enum is cast to its int value for the native call. Counting by type happens entirely
  /// natively.
  /// </summary>
  public virtual int Count(ProductItemOption.TypeId idType) {
    int ret = TeldevelCmHipApiPINVOKE.PioParamSetTable_Count(swigCPtr, (int)idType);
    return ret;
  }

  /// <summary>
  /// The extra byte narrows the match within a type, in the same way as the bExtType selectors on
  /// ModuleItemPio. A miss gives null.
  /// </summary>
  public virtual PioParamSet Find(ProductItemOption.TypeId idType, byte bExtType) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.PioParamSetTable_Find__SWIG_0(swigCPtr, (int)idType, bExtType);
    PioParamSet ret = (cPtr == IntPtr.Zero) ? null : new PioParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// This overload sends only the type, so the native lookup decides which entry to return when
  /// several share it.
  /// </summary>
  public virtual PioParamSet Find(ProductItemOption.TypeId idType) {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.PioParamSetTable_Find__SWIG_1(swigCPtr, (int)idType);
    PioParamSet ret = (cPtr == IntPtr.Zero) ? null : new PioParamSet(cPtr, false);
    return ret;
  }

  public virtual bool IsEmpty() {
    bool ret = TeldevelCmHipApiPINVOKE.PioParamSetTable_IsEmpty(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.PioParamSetTable_Size(swigCPtr);
    return ret;
  }

}

}
