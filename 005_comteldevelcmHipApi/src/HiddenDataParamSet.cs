/*
 * Wraps a native parameter set for hidden data, derived from PioParamSet, and forwards each query
 * to the native layer. ExtendedType and GetClassType override base members, so calls made through
 * a base reference still reach the hidden-data native functions. Flags such as IsAccessCodeSet and
 * UseDefaultAccessCode only report state, and the class shown here has no setters.
 */
namespace com.teldevel.cm.HipApi
{
	public class HiddenDataParamSet : PioParamSet {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// The base class is built on the upcast pointer, while swigCPtr keeps the pointer of this type
  /// for the calls below.
  /// </summary>
  internal HiddenDataParamSet(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.HiddenDataParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(HiddenDataParamSet obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~HiddenDataParamSet() {
    Dispose();
  }

  /// <summary>
  /// Releases this layer's native object when it is owned, clears the handle, and then lets
  /// PioParamSet.Dispose run under the same lock.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_HiddenDataParamSet(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override int GetClassType() {
    int ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_GetClassType(swigCPtr);
    return ret;
  }

  public virtual uint AccessCode() {
    uint ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_AccessCode(swigCPtr);
    return ret;
  }

  public virtual CmByteArray Data() {
    // Passed false as the ownership flag. Size is reported by a separate native call rather than
    // taken from this array.
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.HiddenDataParamSet_Data(swigCPtr), false);
    return ret;
  }

  public override byte ExtendedType() {
    byte ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_ExtendedType(swigCPtr);
    return ret;
  }

  public virtual bool IsAccessCodeSet() {
    bool ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_IsAccessCodeSet(swigCPtr);
    return ret;
  }

  public virtual bool IsHiddenDataSet() {
    bool ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_IsHiddenDataSet(swigCPtr);
    return ret;
  }

  public virtual bool IsRandomData() {
    bool ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_IsRandomData(swigCPtr);
    return ret;
  }

  public virtual int Size() {
    int ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_Size(swigCPtr);
    return ret;
  }

  public virtual bool UseDefaultAccessCode() {
    bool ret = TeldevelCmHipApiPINVOKE.HiddenDataParamSet_UseDefaultAccessCode(swigCPtr);
    return ret;
  }

}
}
