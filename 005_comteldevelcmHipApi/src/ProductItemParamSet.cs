/*
 * Wraps a native product-item parameter set so managed code can stage changes to one product item.
 * It covers choosing the item, changing its product code, and adding module items or registering
 * them for deletion. It also sets transfer options, encryption rate and borrow client or server
 * configuration. Each method forwards swigCPtr to the matching TeldevelCmHipApiPINVOKE entry point
 * and returns its int status unchanged. Calls that take wrapper arguments check
 * SWIGPendingException afterwards and rethrow what the native side recorded. Accessors hand back
 * non-owning wrappers, so disposing them frees nothing; only an object built through a public
 * constructor deletes its native counterpart.
 */
namespace com.teldevel.cm.HipApi {

public class ProductItemParamSet : ProductItemParamSetBase {
  /// <summary>
  /// Pointer to the native object of this derived type. HandleRef keeps this wrapper reachable for
  /// the length of each native call, so the finalizer cannot delete the object mid-call. Dispose
  /// sets it to zero.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer upcast to its own type, which may differ from cPtr, while
  /// this class keeps the original. cMemoryOwn decides whether Dispose deletes the native object.
  /// </summary>
  internal ProductItemParamSet(global::System.IntPtr cPtr, bool cMemoryOwn) : base(TeldevelCmHipApiPINVOKE.ProductItemParamSet_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so native code receives a null pointer instead of this
  /// line throwing NullReferenceException.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ProductItemParamSet obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~ProductItemParamSet() {
    Dispose();
  }

  public override void Dispose() {
    // The lock serializes an explicit Dispose with the finalizer or with another thread.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // Ownership is cleared before the delete, so a second Dispose cannot delete the same
        // native object twice. Non-owning wrappers skip the delete entirely.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_ProductItemParamSet(swigCPtr);
        }
        // With the handle zeroed, a repeated Dispose skips this block, and any method called
        // afterwards passes a zero pointer.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      // Base cleanup runs last, after this class has released its native object.
      base.Dispose();
    }
  }

  /// <summary>
  /// All three public constructors create a new native object and pass true, so this wrapper owns
  /// it and deletes it on Dispose.
  /// </summary>
  public ProductItemParamSet() : this(TeldevelCmHipApiPINVOKE.new_ProductItemParamSet__SWIG_0(), true) {
  }

  public ProductItemParamSet(uint ulProductCode) : this(TeldevelCmHipApiPINVOKE.new_ProductItemParamSet__SWIG_1(ulProductCode), true) {
  }

  /// <summary>
  /// Copies pipars natively; a null pipars arrives there as a zero pointer. Any exception the
  /// native side recorded is thrown from this constructor.
  /// </summary>
  public ProductItemParamSet(ProductItemParamSet pipars) : this(TeldevelCmHipApiPINVOKE.new_ProductItemParamSet__SWIG_2(ProductItemParamSet.getCPtr(pipars)), true) {
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsProductCodeChange() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_IsProductCodeChange(swigCPtr);
    return ret;
  }

  public bool IsSelectionByProductItemIdentifier() {
    bool ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_IsSelectionByProductItemIdentifier(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Only calls that pass a wrapper argument check for a pending exception; when one is thrown, the
  /// int status is discarded.
  /// </summary>
  public int SelectByProductItemIdentifier(CmByteArray cmbaProductItemId) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_SelectByProductItemIdentifier(swigCPtr, CmByteArray.getCPtr(cmbaProductItemId));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int SetNewProductCode(uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_SetNewProductCode(swigCPtr, ulProductCode);
    return ret;
  }

  /// <summary>
  /// Unlike the pointer accessors below, this makes no zero check, so it always returns a non-null
  /// CmByteArray that does not own its native data.
  /// </summary>
  public CmByteArray TargetProductItemIdentifier() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.ProductItemParamSet_TargetProductItemIdentifier(swigCPtr), false);
    return ret;
  }

  public int SetMaximumEncryptionRate(ushort usValue) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_SetMaximumEncryptionRate(swigCPtr, usValue);
    return ret;
  }

  public int SetTransferOptions(TransferOptionParamSet transferOptPars) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_SetTransferOptions(swigCPtr, TransferOptionParamSet.getCPtr(transferOptPars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int AddModuleItem(ModuleItemParamSet mipars) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_AddModuleItem(swigCPtr, ModuleItemParamSet.getCPtr(mipars));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The two overloads reach separate native entry points; nPos is passed through unchanged, with
  /// no range check here.
  /// </summary>
  public int RegisterModuleItemForDeletion(uint ulProductCode, int nPos) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterModuleItemForDeletion__SWIG_0(swigCPtr, ulProductCode, nPos);
    return ret;
  }

  public int RegisterModuleItemForDeletion(uint ulProductCode) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterModuleItemForDeletion__SWIG_1(swigCPtr, ulProductCode);
    return ret;
  }

  /// <summary>
  /// fFullMatch is forwarded as-is; how the feature map is compared is decided natively.
  /// </summary>
  public int RegisterModuleItemByFeatureMapForDeletion(uint ulProductCode, uint ulFeatureMap, bool fFullMatch) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterModuleItemByFeatureMapForDeletion(swigCPtr, ulProductCode, ulFeatureMap, fFullMatch);
    return ret;
  }

  public int RegisterModuleItemByItemReferenceForDeletion(uint ulProductCode, ushort usItemRef) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterModuleItemByItemReferenceForDeletion(swigCPtr, ulProductCode, usItemRef);
    return ret;
  }

  public int RegisterModuleItemByModuleItemIdentifierForDeletion(uint ulProductCode, ushort usModuleItemId) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterModuleItemByModuleItemIdentifierForDeletion(swigCPtr, ulProductCode, usModuleItemId);
    return ret;
  }

  /// <summary>
  /// A zero native pointer yields null. Otherwise the wrapper is created with ownership false, so
  /// disposing it leaves the native object in place.
  /// </summary>
  public MaximumEncryptionRateParamSet MaximumEncryptionRateParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSet_MaximumEncryptionRateParams(swigCPtr);
    MaximumEncryptionRateParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new MaximumEncryptionRateParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Same rule: null on a zero pointer, otherwise a non-owning wrapper.
  /// </summary>
  public ModuleItemPioParamSetList ModuleItemParameterSets() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSet_ModuleItemParameterSets(swigCPtr);
    ModuleItemPioParamSetList ret = (cPtr == global::System.IntPtr.Zero) ? null : new ModuleItemPioParamSetList(cPtr, false);
    return ret;
  }

  public TransferOptionPioParamSet TransferOptions() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSet_TransferOptions(swigCPtr);
    TransferOptionPioParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new TransferOptionPioParamSet(cPtr, false);
    return ret;
  }

  /// <summary>
  /// The enum goes over as its int value, and a null cmbaIdServer becomes a zero pointer.
  /// </summary>
  public int SetBorrowClientConfig(CopyProtectionSystemId idCopyProtSys, uint ulFirmCodeServer, uint ulProductCodeServer, CmByteArray cmbaIdServer) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_SetBorrowClientConfig(swigCPtr, (int)idCopyProtSys, ulFirmCodeServer, ulProductCodeServer, CmByteArray.getCPtr(cmbaIdServer));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int RegisterBorrowClientConfigForDeletion() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterBorrowClientConfigForDeletion(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Forwards with no return value and no pending-exception check, so nothing about the outcome
  /// reaches the caller.
  /// </summary>
  public void ResetBorrowClientConfig() {
    TeldevelCmHipApiPINVOKE.ProductItemParamSet_ResetBorrowClientConfig(swigCPtr);
  }

  /// <summary>
  /// Seven values go to native code unchanged, apart from the enum cast to int. No limits are
  /// checked on the managed side.
  /// </summary>
  public int AddBorrowServerConfig(CopyProtectionSystemId idCopyProtSys, uint ulFirmCodeClient, uint ulProductCodeClient, uint ulFeatureMapClient, uint ulBorrowCountMax, uint ulBorrowPeriodMax, CmByteArray cmbaIdServer) {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_AddBorrowServerConfig(swigCPtr, (int)idCopyProtSys, ulFirmCodeClient, ulProductCodeClient, ulFeatureMapClient, ulBorrowCountMax, ulBorrowPeriodMax, CmByteArray.getCPtr(cmbaIdServer));
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int RegisterBorrowServerConfigForDeletion() {
    int ret = TeldevelCmHipApiPINVOKE.ProductItemParamSet_RegisterBorrowServerConfigForDeletion(swigCPtr);
    return ret;
  }

  public void ResetBorrowServerConfig() {
    TeldevelCmHipApiPINVOKE.ProductItemParamSet_ResetBorrowServerConfig(swigCPtr);
  }

  /// <summary>
  /// Both borrow accessors return null on a zero pointer and otherwise a fresh non-owning wrapper
  /// on each call.
  /// </summary>
  public BorrowClientConfigParamSet BorrowClientConfigParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSet_BorrowClientConfigParams(swigCPtr);
    BorrowClientConfigParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new BorrowClientConfigParamSet(cPtr, false);
    return ret;
  }

  public BorrowServerConfigParamSet BorrowServerConfigParams() {
    global::System.IntPtr cPtr = TeldevelCmHipApiPINVOKE.ProductItemParamSet_BorrowServerConfigParams(swigCPtr);
    BorrowServerConfigParamSet ret = (cPtr == global::System.IntPtr.Zero) ? null : new BorrowServerConfigParamSet(cPtr, false);
    return ret;
  }

}

}
