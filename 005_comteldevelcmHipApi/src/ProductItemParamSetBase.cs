/*
 * Holds one native parameter object behind a HandleRef and sends every query, setter and accessor
 * call to it through TeldevelCmHipApiPINVOKE, passing that handle first. The public constructors
 * and Clone create native objects that this wrapper owns and deletes in Dispose. The accessor
 * methods near the end wrap pointers read through this object's handle but do not take ownership
 * of them. Methods that pass another wrapper's handle to the native side check
 * SWIGPendingException after the call and rethrow what it holds, so a failure recorded during the
 * call becomes a managed exception. After Dispose the stored handle is zero, and any later call
 * passes that zero pointer on.
 */
namespace com.teldevel.cm.HipApi {
/// <summary>
/// Managed wrapper over one native parameter set. Each instance holds a native pointer and a flag
/// saying whether this wrapper must free it. Almost every member forwards to the native library
/// through TeldevelCmHipApiPINVOKE and returns its result unchanged, so the int results are native
/// status codes, not counts.
/// </summary>
public class ProductItemParamSetBase : System.IDisposable {
  /// <summary>
  /// The native pointer paired with this wrapper. HandleRef keeps the wrapper reachable until a
  /// P/Invoke call that receives it returns, so the finalizer cannot run and delete the native
  /// object in the middle of a call. Dispose replaces it with a zero handle.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose clears it before deleting,
  /// and accessor wrappers are built with false so that disposing them deletes nothing.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Used by the public constructors, by Clone (owning) and by other wrappers in the assembly.
  /// Ownership is fixed here and changes only when Dispose clears it.
  /// </summary>
  internal ProductItemParamSetBase(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets other wrappers pass this object's pointer to native calls. A null argument yields a zero
  /// handle instead of a NullReferenceException, so for example SetUserData(null) sends a zero
  /// pointer to the native function, and the pending-exception check after that call surfaces
  /// whatever error it records.
  /// </summary>
  internal static System.Runtime.InteropServices.HandleRef getCPtr(ProductItemParamSetBase obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Reaches the same cleanup as an explicit Dispose. Because Dispose is virtual, a subclass
  /// override also runs on the finalizer thread.
  /// </summary>
  ~ProductItemParamSetBase() {
    Dispose();
  }

  /// <summary>
  /// Repeat calls are harmless. On the first call with a nonzero handle the object is deleted if
  /// owned and the handle is zeroed, so a second call finds a zero handle and skips deletion. The
  /// lock keeps two threads from both entering the delete branch.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      // A zero handle means the object was already disposed, or was never backed by a native
      // object, so there is nothing to release.
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the native delete, so even if that call throws, a later
          // Dispose or the finalizer will not try to delete the same pointer again.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductItemParamSetBase(swigCPtr);
        }
        // Zeroed for owning and non-owning wrappers alike, so a disposed accessor wrapper also
        // stops forwarding its old pointer.
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Called on every path, including the one where the handle was already zero. An explicitly
      // disposed wrapper therefore never reaches the finalizer queue.
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Returns a separate wrapper that owns the native copy, so disposing either one leaves the other
  /// valid. If the native call returns a zero pointer, the result is null instead of a wrapper
  /// around nothing.
  /// </summary>
  public ProductItemParamSetBase Clone() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_Clone(swigCPtr);
    ProductItemParamSetBase ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductItemParamSetBase(cPtr, true);
    return ret;
  }

  /// <summary>
  /// Each public constructor obtains a fresh native object and passes true, so Dispose or the
  /// finalizer deletes it later.
  /// </summary>
  public ProductItemParamSetBase() : this(TeldevelCmHipApiPINVOKE.new_ProductItemParamSetBase__SWIG_0(), true) {
  }

  /// <summary>
  /// The product code goes to the native constructor unchanged, with no check on the C# side.
  /// </summary>
  public ProductItemParamSetBase(uint ulProductCode) : this(TeldevelCmHipApiPINVOKE.new_ProductItemParamSetBase__SWIG_1(ulProductCode), true) {
  }

  /// <summary>
  /// If pipars is null, getCPtr yields a zero handle and the native copy constructor receives a
  /// zero pointer. The chained constructor has already stored the returned pointer before the
  /// exception check below runs.
  /// </summary>
  public ProductItemParamSetBase(ProductItemParamSetBase pipars) : this(TeldevelCmHipApiPINVOKE.new_ProductItemParamSetBase__SWIG_2(ProductItemParamSetBase.getCPtr(pipars)), true) {
    // Runs after the chained constructor. If it throws, the caller gets no reference, but the
    // object already holds whatever pointer came back with ownership set, so its finalizer will
    // still call Dispose.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The enum is sent as its integer value, together with bExtType, to select a single data entry.
  /// The result comes straight from the native call.
  /// </summary>
  public bool IsDataSet(ProductItemOption.TypeId idPioType, byte bExtType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsDataSet__SWIG_0(swigCPtr, (int)idPioType, bExtType);
    return ret;
  }

  /// <summary>
  /// Calls a separate native function that takes no bExtType argument, so which extended type it
  /// checks is decided natively.
  /// </summary>
  public bool IsDataSet(ProductItemOption.TypeId idPioType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsDataSet__SWIG_1(swigCPtr, (int)idPioType);
    return ret;
  }

  public bool IsDependencyMaskSet(ProductItemOption.TypeId idPioType, byte bExtType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsDependencyMaskSet__SWIG_0(swigCPtr, (int)idPioType, bExtType);
    return ret;
  }

  public bool IsDependencyMaskSet(ProductItemOption.TypeId idPioType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsDependencyMaskSet__SWIG_1(swigCPtr, (int)idPioType);
    return ret;
  }

  /// <summary>
  /// A read-only query of native state. Nothing is cached on the managed side, so each call asks
  /// the native object again.
  /// </summary>
  public bool IsProductCodeChange() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsProductCodeChange(swigCPtr);
    return ret;
  }

  public bool IsRegisteredForDeletion(ProductItemOption.TypeId idPioType, byte bExtType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsRegisteredForDeletion__SWIG_0(swigCPtr, (int)idPioType, bExtType);
    return ret;
  }

  public bool IsRegisteredForDeletion(ProductItemOption.TypeId idPioType) {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsRegisteredForDeletion__SWIG_1(swigCPtr, (int)idPioType);
    return ret;
  }

  /// <summary>
  /// This and the next three queries each make their own native call. Whether more than one can be
  /// true at once is decided natively, not here.
  /// </summary>
  public bool IsSelectionByFullFeatureMap() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsSelectionByFullFeatureMap(swigCPtr);
    return ret;
  }

  public bool IsSelectionByPartialFeatureMap() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsSelectionByPartialFeatureMap(swigCPtr);
    return ret;
  }

  public bool IsSelectionByIndex() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsSelectionByIndex(swigCPtr);
    return ret;
  }

  public bool IsSelectionByItemReference() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_IsSelectionByItemReference(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The Target getters read back values kept in the native object. The C# side stores none of
  /// them, so they reflect the latest Select or SetTarget call made through any wrapper sharing
  /// this pointer.
  /// </summary>
  public uint TargetFeatureMap() {
    uint ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_TargetFeatureMap(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returned as a signed int straight from the native call, with no conversion here.
  /// </summary>
  public int TargetIndex() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_TargetIndex(swigCPtr);
    return ret;
  }

  public ushort TargetItemReference() {
    ushort ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_TargetItemReference(swigCPtr);
    return ret;
  }

  public uint TargetProductCode() {
    uint ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_TargetProductCode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The mask is forwarded as an int, alongside the enum's integer value and the ext type. The int
  /// result is returned unchanged.
  /// </summary>
  public int ChangeDependencyMask(int nDependencyMask, ProductItemOption.TypeId idPioType, byte bExtType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ChangeDependencyMask__SWIG_0(swigCPtr, nDependencyMask, (int)idPioType, bExtType);
    return ret;
  }

  public int ChangeDependencyMask(int nDependencyMask, ProductItemOption.TypeId idPioType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ChangeDependencyMask__SWIG_1(swigCPtr, nDependencyMask, (int)idPioType);
    return ret;
  }

  /// <summary>
  /// Like the other two-form pairs, the one-argument overload calls its own native entry point
  /// instead of supplying a default bExtType here.
  /// </summary>
  public int RegisterForDeletion(ProductItemOption.TypeId idPioType, byte bExtType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_RegisterForDeletion__SWIG_0(swigCPtr, (int)idPioType, bExtType);
    return ret;
  }

  public int RegisterForDeletion(ProductItemOption.TypeId idPioType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_RegisterForDeletion__SWIG_1(swigCPtr, (int)idPioType);
    return ret;
  }

  /// <summary>
  /// The index is forwarded as given. Range checking, if any, happens on the native side.
  /// </summary>
  public int RegisterUniversalDataForDeletion(int idxUniversalData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_RegisterUniversalDataForDeletion(swigCPtr, idxUniversalData);
    return ret;
  }

  /// <summary>
  /// Unlike the other mutators, it returns nothing, so any failure cannot be seen from the C# side.
  /// </summary>
  public void Reset() {
    TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_Reset(swigCPtr);
  }

  /// <summary>
  /// Both ResetData overloads return the native int result directly. ResetDependencyMask below
  /// follows the same pattern.
  /// </summary>
  public int ResetData(ProductItemOption.TypeId idPioType, byte bExtType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ResetData__SWIG_0(swigCPtr, (int)idPioType, bExtType);
    return ret;
  }

  public int ResetData(ProductItemOption.TypeId idPioType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ResetData__SWIG_1(swigCPtr, (int)idPioType);
    return ret;
  }

  public int ResetDependencyMask(ProductItemOption.TypeId idPioType, byte bExtType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ResetDependencyMask__SWIG_0(swigCPtr, (int)idPioType, bExtType);
    return ret;
  }

  public int ResetDependencyMask(ProductItemOption.TypeId idPioType) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ResetDependencyMask__SWIG_1(swigCPtr, (int)idPioType);
    return ret;
  }

  /// <summary>
  /// The full-match flag travels with the map in the same native call, so choosing full or partial
  /// matching requires this one call. Like the other Select methods, it returns no result.
  /// </summary>
  public void SelectByFeatureMap(uint ulFeatureMap, bool fFullMatch) {
    TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SelectByFeatureMap(swigCPtr, ulFeatureMap, fFullMatch);
  }

  public void SelectByIndex(int idx) {
    TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SelectByIndex(swigCPtr, idx);
  }

  public void SelectByItemReference(ushort usItemRef) {
    TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SelectByItemReference(swigCPtr, usItemRef);
  }

  /// <summary>
  /// Returns nothing. The value can be read back with TargetProductCode.
  /// </summary>
  public void SetTargetProductCode(uint ulProductCode) {
    TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetTargetProductCode(swigCPtr, ulProductCode);
  }

  /// <summary>
  /// The password wrapper is passed by handle, so a null CmString becomes a zero pointer. Any
  /// exception recorded by the native side is rethrown before ret is returned.
  /// </summary>
  public int SetAccessPassword(CmString cmstrPassword) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetAccessPassword(swigCPtr, CmString.getCPtr(cmstrPassword));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The six parts are sent as separate ints with no range check here. For example, a month of 13
  /// reaches the native side unchanged, and only the returned int can show what happened to it.
  /// </summary>
  public int SetAbsoluteActivationTime(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetAbsoluteActivationTime(swigCPtr, nYear, nMonth, nDay, nHour, nMinute, nSecond);
    return ret;
  }

  /// <summary>
  /// The reference-time enum is cast to int and sent with the span. No conversion is applied to
  /// ulTimeSpan on the C# side.
  /// </summary>
  public int SetRelativeActivationTime(uint ulTimeSpan, CmDateTime.ReferenceTimeId idRefTime) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeActivationTime(swigCPtr, ulTimeSpan, (int)idRefTime);
    return ret;
  }

  public int SetCustomerOwnedLicenseInfo(CmString cmstrText) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetCustomerOwnedLicenseInfo(swigCPtr, CmString.getCPtr(cmstrText));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetAbsoluteExpirationTime(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetAbsoluteExpirationTime(swigCPtr, nYear, nMonth, nDay, nHour, nMinute, nSecond);
    return ret;
  }

  public int SetRelativeExpirationTime(uint ulTimeSpan, CmDateTime.ReferenceTimeId idRefTime) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeExpirationTime(swigCPtr, ulTimeSpan, (int)idRefTime);
    return ret;
  }

  public int SetFeatureMap(uint ulFeatureMap) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetFeatureMap(swigCPtr, ulFeatureMap);
    return ret;
  }

  public int SetAbsoluteUnitCounter(uint ulCounter) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetAbsoluteUnitCounter(swigCPtr, ulCounter);
    return ret;
  }

  public int SetRelativeUnitCounter(uint ulIncrement) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeUnitCounter(swigCPtr, ulIncrement);
    return ret;
  }

  public int SetUnitCounterDecrement(uint ulDecrement) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetUnitCounterDecrement(swigCPtr, ulDecrement);
    return ret;
  }

  /// <summary>
  /// bExtType chooses the slot and the byte array goes by handle. The pending-exception check
  /// covers a failure the native side records for the array argument.
  /// </summary>
  public int SetExtendedProtectedData(byte bExtType, CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetExtendedProtectedData(swigCPtr, bExtType, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetHiddenData(byte bExtType, CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenData(swigCPtr, bExtType, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The four SetHiddenDataRange overloads differ only in whether an access code and a block size
  /// are passed. Each one calls its own native entry, so leaving either out does not insert a value
  /// here.
  /// </summary>
  public int SetHiddenDataRange(byte bExtType, CmByteArray cmbaData, int cbBlockSize) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRange__SWIG_0(swigCPtr, bExtType, CmByteArray.getCPtr(cmbaData), cbBlockSize);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// No block size is sent from this overload. Which size applies is decided by the native function
  /// it calls.
  /// </summary>
  public int SetHiddenDataRange(byte bExtType, CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRange__SWIG_1(swigCPtr, bExtType, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The access code comes first, then the same ext type, data and block size as the plain form.
  /// </summary>
  public int SetHiddenDataRange(uint ulAccessCode, byte bExtType, CmByteArray cmbaData, int cbBlockSize) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRange__SWIG_2(swigCPtr, ulAccessCode, bExtType, CmByteArray.getCPtr(cmbaData), cbBlockSize);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetHiddenDataRange(uint ulAccessCode, byte bExtType, CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRange__SWIG_3(swigCPtr, ulAccessCode, bExtType, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only the file name crosses as a CmString handle. Reading the file happens on the native side,
  /// and a failure it records is rethrown by the check below.
  /// </summary>
  public int SetHiddenDataRangeFromFile(byte bExtType, CmString cmstrFileName, int cbBlockSize) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_0(swigCPtr, bExtType, CmString.getCPtr(cmstrFileName), cbBlockSize);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetHiddenDataRangeFromFile(byte bExtType, CmString cmstrFileName) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_1(swigCPtr, bExtType, CmString.getCPtr(cmstrFileName));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetHiddenDataRangeFromFile(uint ulAccessCode, byte bExtType, CmString cmstrFileName, int cbBlockSize) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_2(swigCPtr, ulAccessCode, bExtType, CmString.getCPtr(cmstrFileName), cbBlockSize);
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetHiddenDataRangeFromFile(uint ulAccessCode, byte bExtType, CmString cmstrFileName) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_3(swigCPtr, ulAccessCode, bExtType, CmString.getCPtr(cmstrFileName));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only a type and a byte count are sent, and the data itself is produced natively. A zero or
  /// negative cbDataSize is forwarded unchanged.
  /// </summary>
  public int SetRandomHiddenData(byte bExtType, int cbDataSize) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRandomHiddenData(swigCPtr, bExtType, cbDataSize);
    return ret;
  }

  /// <summary>
  /// Takes bExtType first, which is the reverse of the order the access-code overloads of
  /// SetHiddenDataRange use. Keep this in mind when swapping calls.
  /// </summary>
  public int SetHiddenDataAccessCode(byte bExtType, uint ulAccessCode) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetHiddenDataAccessCode(swigCPtr, bExtType, ulAccessCode);
    return ret;
  }

  /// <summary>
  /// This overload takes two raw uint values. The CmDateTime overload below calls a different
  /// native entry and is the only one of the pair that checks for a pending exception.
  /// </summary>
  public int SetMaintenancePeriod(uint ulStartPeriod, uint ulEndPeriod) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetMaintenancePeriod__SWIG_0(swigCPtr, ulStartPeriod, ulEndPeriod);
    return ret;
  }

  /// <summary>
  /// Either argument may be null; it then becomes a zero handle in the native call, and any
  /// recorded error is rethrown below.
  /// </summary>
  public int SetMaintenancePeriod(CmDateTime cmdtStartPeriod, CmDateTime cmdtEndPeriod) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetMaintenancePeriod__SWIG_1(swigCPtr, CmDateTime.getCPtr(cmdtStartPeriod), CmDateTime.getCPtr(cmdtEndPeriod));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Two overloads with different meanings. This one sends just an increment, while the next also
  /// sends a reference-time id and calls another native function.
  /// </summary>
  public int SetRelativeMaintenancePeriod(uint ulIncrement) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeMaintenancePeriod__SWIG_0(swigCPtr, ulIncrement);
    return ret;
  }

  /// <summary>
  /// The enum is cast to int, as in the relative activation and expiration setters.
  /// </summary>
  public int SetRelativeMaintenancePeriod(uint ulTimeSpan, CmDateTime.ReferenceTimeId idRefTime) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeMaintenancePeriod__SWIG_1(swigCPtr, ulTimeSpan, (int)idRefTime);
    return ret;
  }

  /// <summary>
  /// The absolute, relative and decrement forms for license quantity are three separate native
  /// calls. Each value is forwarded as a raw uint.
  /// </summary>
  public int SetAbsoluteLicenseQuantity(uint ulValue) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetAbsoluteLicenseQuantity(swigCPtr, ulValue);
    return ret;
  }

  public int SetRelativeLicenseQuantity(uint ulIncrement) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeLicenseQuantity(swigCPtr, ulIncrement);
    return ret;
  }

  public int SetLicenseQuantityDecrement(uint ulDecrement) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetLicenseQuantityDecrement(swigCPtr, ulDecrement);
    return ret;
  }

  /// <summary>
  /// The flags are forwarded as one uint, with no validation or combination on the C# side.
  /// </summary>
  public int SetLicenseAccessPermissions(uint flCtrl) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetLicenseAccessPermissions(swigCPtr, flCtrl);
    return ret;
  }

  public int SetLicenseTag(uint ulTag) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetLicenseTag(swigCPtr, ulTag);
    return ret;
  }

  public int SetLingerTime(uint ulTimeSpan) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetLingerTime(swigCPtr, ulTimeSpan);
    return ret;
  }

  /// <summary>
  /// The three parts are sent separately. For example, version 6.1.0 is sent as 6, 1 and 0, not as
  /// one packed value.
  /// </summary>
  public int SetMinCmRuntimeVersion(int nMajor, int nMinor, int nBuild) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetMinCmRuntimeVersion(swigCPtr, nMajor, nMinor, nBuild);
    return ret;
  }

  /// <summary>
  /// Passes another wrapper's handle, so this setter has the pending-exception check. A null
  /// argument becomes a zero pointer.
  /// </summary>
  public int SetNamedUser(UserEntryParamSet userEntryPars) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetNamedUser(swigCPtr, UserEntryParamSet.getCPtr(userEntryPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetProductItemText(CmString cmstrText) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetProductItemText(swigCPtr, CmString.getCPtr(cmstrText));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetProtectedData(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetProtectedData(swigCPtr, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetSecretData(byte bExtType, CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetSecretData(swigCPtr, bExtType, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetRandomSecretData(byte bExtType, int cbDataSize) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRandomSecretData(swigCPtr, bExtType, cbDataSize);
    return ret;
  }

  public int SetAbsoluteUsagePeriod(uint ulTimeSpan) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetAbsoluteUsagePeriod(swigCPtr, ulTimeSpan);
    return ret;
  }

  public int SetRelativeUsagePeriod(uint ulIncrement) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetRelativeUsagePeriod(swigCPtr, ulIncrement);
    return ret;
  }

  public int SetUsagePeriod(uint ulTimeSpan) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetUsagePeriod(swigCPtr, ulTimeSpan);
    return ret;
  }

  /// <summary>
  /// Same pattern as SetNamedUser: the universal-data entry goes by handle and any native error is
  /// rethrown.
  /// </summary>
  public int SetUniversalData(UniversalDataParamSet universalDataPars) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetUniversalData(swigCPtr, UniversalDataParamSet.getCPtr(universalDataPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetUserData(CmByteArray cmbaData) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SetUserData(swigCPtr, CmByteArray.getCPtr(cmbaData));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The table wrapper is created with ownership false, so disposing it never deletes the native
  /// table. A zero pointer returns null, and each call builds a new wrapper around the pointer read
  /// through this handle.
  /// </summary>
  public PioParamSetTable PioParameterSets() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_PioParameterSets(swigCPtr);
    PioParamSetTable ret = (cPtr == global::System.IntPtr.Zero) ? null : new PioParamSetTable(cPtr, false);
    return ret;
  }

  public UniversalDataPioParamSetList UniversalDataParameterSets() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_UniversalDataParameterSets(swigCPtr);
    UniversalDataPioParamSetList ret = (cPtr == global::System.IntPtr.Zero) ? null : new UniversalDataPioParamSetList(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Every accessor from here to the end uses the same pattern: read a pointer through this handle,
  /// return null for zero, otherwise wrap it without ownership. Two calls therefore give two
  /// distinct wrappers.
  /// </summary>
  public AccessPasswordParamSet AccessPasswordParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_AccessPasswordParams(swigCPtr);
    AccessPasswordParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new AccessPasswordParamSet(cPtr, false);
    return ret;
  }

  public ActivationTimeParamSet ActivationTimeParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ActivationTimeParams(swigCPtr);
    ActivationTimeParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new ActivationTimeParamSet(cPtr, false);
    return ret;
  }

  public CustomerOwnedLicenseInfoParamSet CustomerOwnedLicenseInfoParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_CustomerOwnedLicenseInfoParams(swigCPtr);
    CustomerOwnedLicenseInfoParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new CustomerOwnedLicenseInfoParamSet(cPtr, false);
    return ret;
  }

  public ExpirationTimeParamSet ExpirationTimeParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ExpirationTimeParams(swigCPtr);
    ExpirationTimeParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new ExpirationTimeParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The ext type picks which entry to return. If the native call yields no entry for that type,
  /// the result is null, so callers should check before use.
  /// </summary>
  public ExtProtectedDataParamSet ExtProtectedDataParams(byte bExtType) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ExtProtectedDataParams(swigCPtr, bExtType);
    ExtProtectedDataParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new ExtProtectedDataParamSet(cPtr, false);
    return ret;
  }

  public FeatureMapParamSet FeatureMapParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_FeatureMapParams(swigCPtr);
    FeatureMapParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new FeatureMapParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Same null-on-zero rule as ExtProtectedDataParams, keyed by bExtType.
  /// </summary>
  public HiddenDataParamSet HiddenDataParams(byte bExtType) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_HiddenDataParams(swigCPtr, bExtType);
    HiddenDataParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new HiddenDataParamSet(cPtr, false);
    return ret;
  }

  public LicenseQuantityParamSet LicenseQuantityParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_LicenseQuantityParams(swigCPtr);
    LicenseQuantityParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new LicenseQuantityParamSet(cPtr, false);
    return ret;
  }

  public LingerTimeParamSet LingerTimeParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_LingerTimeParams(swigCPtr);
    LingerTimeParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new LingerTimeParamSet(cPtr, false);
    return ret;
  }

  public MaintenancePeriodParamSet MaintenancePeriodParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_MaintenancePeriodParams(swigCPtr);
    MaintenancePeriodParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new MaintenancePeriodParamSet(cPtr, false);
    return ret;
  }

  public MinVersionParamSet MinVersionParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_MinVersionParams(swigCPtr);
    MinVersionParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new MinVersionParamSet(cPtr, false);
    return ret;
  }

  public NamedUserPioParamSet NamedUserParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_NamedUserParams(swigCPtr);
    NamedUserPioParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new NamedUserPioParamSet(cPtr, false);
    return ret;
  }

  public ProductCodeParamSet ProductCodeParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ProductCodeParams(swigCPtr);
    ProductCodeParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProductCodeParamSet(cPtr, false);
    return ret;
  }

  public ProtectedDataParamSet ProtectedDataParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_ProtectedDataParams(swigCPtr);
    ProtectedDataParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new ProtectedDataParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Keyed by ext type like the hidden-data accessor, with the same null result when the native
  /// pointer is zero.
  /// </summary>
  public SecretDataParamSet SecretDataParams(byte bExtType) {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_SecretDataParams(swigCPtr, bExtType);
    SecretDataParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new SecretDataParamSet(cPtr, false);
    return ret;
  }

  public TextPioParamSet TextPioParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_TextPioParams(swigCPtr);
    TextPioParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new TextPioParamSet(cPtr, false);
    return ret;
  }

  public UnitCounterParamSet UnitCounterParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_UnitCounterParams(swigCPtr);
    UnitCounterParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new UnitCounterParamSet(cPtr, false);
    return ret;
  }

  public UsagePeriodParamSet UsagePeriodParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_UsagePeriodParams(swigCPtr);
    UsagePeriodParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new UsagePeriodParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Last of the non-owning accessors. Disposing the returned wrapper only zeroes that wrapper's
  /// own handle.
  /// </summary>
  public UserDataParamSet UserDataParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSetBase_UserDataParams(swigCPtr);
    UserDataParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new UserDataParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// A named constant exposed as an enum member. Cast it to int to use it as a number.
  /// </summary>
  public enum Constant {
    /// <summary>
    /// (int)Constant.eDefaultHiddenDataBlockSize is 242. It can be passed as cbBlockSize to the
    /// longer SetHiddenDataRange and SetHiddenDataRangeFromFile overloads when that size is wanted
    /// explicitly.
    /// </summary>
    eDefaultHiddenDataBlockSize = 242
  }
}
}
