/*
 * Serves as the root wrapper for native objects in this hierarchy, holding a HandleRef and an
 * ownership flag that subclasses share through the protected field. Parent, SetParent, AddRef,
 * Release and GetClassType each forward to a native call. Disposal deletes the native object only
 * when this wrapper owns it, and each subclass layers its own delete in front through
 * base.Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class InterfaceObject : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal InterfaceObject(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper reachable during native calls that take the handle.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(InterfaceObject obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer reuses Dispose, so the same ownership checks apply during garbage collection.
  /// </summary>
  ~InterfaceObject() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_InterfaceObject(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public InterfaceObject() : this(TeldevelCmHipApiPINVOKE.new_InterfaceObject(), true) {
  }

  /// <summary>
  /// The parent is wrapped as non-owning, so disposing the result never deletes the native parent.
  /// </summary>
  public InterfaceObject Parent() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.InterfaceObject_Parent(swigCPtr);
    InterfaceObject ret = (cPtr == IntPtr.Zero) ? null : new InterfaceObject(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Passing null sends a zero handle to native code.
  /// </summary>
  public void SetParent(InterfaceObject iobjParent) {
    TeldevelCmHipApiPINVOKE.InterfaceObject_SetParent(swigCPtr, InterfaceObject.getCPtr(iobjParent));
  }

  /// <summary>
  /// AddRef and Release forward to the native object and return its uint result, and Dispose calls
  /// neither of them.
  /// </summary>
  public uint AddRef() {
    uint ret = TeldevelCmHipApiPINVOKE.InterfaceObject_AddRef(swigCPtr);
    return ret;
  }

  public uint Release() {
    uint ret = TeldevelCmHipApiPINVOKE.InterfaceObject_Release(swigCPtr);
    return ret;
  }

  public virtual int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.InterfaceObject_GetClassType(swigCPtr);
    return ret;
  }

}

}
