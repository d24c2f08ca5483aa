/*
 * Wraps a native activation parameter set in a managed class: every getter and setter passes the
 * stored native pointer to a matching entry in the PINVOKE layer and returns its result. Setters
 * report status as int codes, and those taking a CmString or CmByteArray also rethrow any
 * exception the native call left pending. Object results (strings, byte arrays, the allowed id
 * list, the product description table) come back as non-owning wrappers. The public constructors
 * and Clone create owned native objects, which Dispose or the finalizer frees at most once.
 * PropertyId selects single parameters for IsParameterSet and ResetParameter, and ValueRange lists
 * length, count and index limits as enum constants.
 */
namespace com.teldevel.cm.HipApi {

using System;
using System.Runtime.InteropServices;

public class CmActParamSet : System.IDisposable {
  /// <summary>
  /// Native object address held in a HandleRef with this wrapper as its owner, so the wrapper
  /// cannot be collected while a native call using the handle is still running; Dispose replaces it
  /// with a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object on Dispose; the public constructors and
  /// Clone set it, while getters in this file that wrap borrowed pointers pass false.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Takes an existing native pointer without copying it; cMemoryOwn decides whether Dispose later
  /// deletes it, and a zero pointer gives a wrapper whose Dispose deletes nothing.
  /// </summary>
  internal CmActParamSet(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives the handle to pass into native calls; a null wrapper becomes a zero handle, so a null
  /// argument reaches the native side as a null pointer instead of throwing here.
  /// </summary>
  internal static HandleRef getCPtr(CmActParamSet obj) {
    if (obj != null) return obj.swigCPtr; else return new HandleRef(null, IntPtr.Zero);}

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization; it then frees
  /// an owned native object.
  /// </summary>
  ~CmActParamSet()  {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock serializes concurrent Dispose calls on the same wrapper, so the ownership check and
    // the delete happen together.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete call, so a repeated Dispose never deletes the
          // same native object twice.
          swigCMemOwn = false;
          TeldevelCmHipApiPINVOKE.delete_CmActParamSet(swigCPtr);
        }
        // The handle is zeroed for non-owning wrappers too, so every later call on this object
        // passes a null pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called even when nothing was freed, so a disposed wrapper never reaches the finalizer.
      GC.SuppressFinalize(this);
    }
  }

  public CmActParamSet Clone() {
    // Unlike the copying constructor, this does not check for a pending native exception after the
    // call.
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActParamSet_Clone(swigCPtr);
    // The clone is wrapped as owned, so disposing it frees the native copy; a zero
    // pointer from the native side becomes null.
    CmActParamSet ret = (cPtr == IntPtr.Zero) ? null : new CmActParamSet(cPtr, true);
    return ret;
  }

  /// <summary>
  /// Creates a new owned native parameter set; all three public constructors pass ownership true,
  /// so the object must be disposed or finalized to free it.
  /// </summary>
  public CmActParamSet(): this(TeldevelCmHipApiPINVOKE.new_CmActParamSet__SWIG_0(), true) {
  }

  /// <summary>
  /// The mode is sent as its int value, so the native side receives whatever number the enum holds,
  /// even one outside the declared members.
  /// </summary>
  public CmActParamSet(CmActCtrlModeId idMode): this(TeldevelCmHipApiPINVOKE.new_CmActParamSet__SWIG_1((int)idMode), true) {
  }

  /// <summary>
  /// Copies through the native side; a null source reaches it as a zero handle from getCPtr.
  /// </summary>
  public CmActParamSet(CmActParamSet cmapars) : this(TeldevelCmHipApiPINVOKE.new_CmActParamSet__SWIG_2(CmActParamSet.getCPtr(cmapars)), true) {
    // The rethrow happens after the chained constructor has already stored the returned pointer as
    // owned, so if a non-zero pointer came back the finalizer still frees it.
    if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
  }

//\brief    Returns list of CmActIds, only valid if \ref SetMode(eActAdaptive) called before 
//
//          in the same process.             
//\return   instance pointer
//\sa       \ref InterfaceObject::GetClassType, \ref TypeCmActIdList
//\since    CodeMeter 7.50
//\version  CodeMeter 7.50
  public CmActIdList AllowedCmActIds() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActParamSet_AllowedCmActIds(swigCPtr);
    // A zero pointer maps to null, so callers must check for null; a non-null list is non-owning
    // and disposing it leaves the native list in place.
    CmActIdList ret = (cPtr == IntPtr.Zero) ? null : new CmActIdList(cPtr, false);
    return ret;
  }

  public CmString ApplicationName() {
    // Wrapped with ownership false, so disposing the CmString leaves the native string alone;
    // every CmString and CmByteArray getter in this class works the same way, and unlike the
    // pointer getters none of them maps a zero pointer to null.
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_ApplicationName(swigCPtr), false);
    return ret;
  }

  public int ApplicationMajorVersion() {
    // The four application version parts are read by four separate native calls, while
    // SetApplicationVersion writes them all in one.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_ApplicationMajorVersion(swigCPtr);
    return ret;
  }

  public int ApplicationMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_ApplicationMinorVersion(swigCPtr);
    return ret;
  }

  public int ApplicationBuildVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_ApplicationBuildVersion(swigCPtr);
    return ret;
  }

  public int ApplicationRevision() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_ApplicationRevision(swigCPtr);
    return ret;
  }

  public uint BindingFlags() {
    // Flag words such as binding flags, license options, permitted platforms and programming
    // options come back as raw uint bit sets; this class defines no names for their bits.
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_BindingFlags(swigCPtr);
    return ret;
  }

  public CmByteArray BindingValue() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmActParamSet_BindingValue(swigCPtr), false);
    return ret;
  }

  public CmByteArray DeviceId() {
    CmByteArray ret = new CmByteArray(TeldevelCmHipApiPINVOKE.CmActParamSet_DeviceId(swigCPtr), false);
    return ret;
  }

  public uint FirmCode() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_FirmCode(swigCPtr);
    return ret;
  }

  public int LastErrorCode() {
    // Reads the error code from the native object; this wrapper keeps no error state of its own,
    // and the setters return their int codes directly.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_LastErrorCode(swigCPtr);
    return ret;
  }

  public CmString LastErrorText() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_LastErrorText(swigCPtr), false);
    return ret;
  }

  public uint LicenseOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_LicenseOptions(swigCPtr);
    return ret;
  }

  public int MinCmRuntimeMajorVersion() {
    // The minimum runtime version is read as four separate parts; the three SetMinCmRuntimeVersion
    // overloads write two, three or four of them.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_MinCmRuntimeMajorVersion(swigCPtr);
    return ret;
  }

  public int MinCmRuntimeMinorVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_MinCmRuntimeMinorVersion(swigCPtr);
    return ret;
  }

  public int MinCmRuntimeBuildVersion() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_MinCmRuntimeBuildVersion(swigCPtr);
    return ret;
  }

  public int MinCmRuntimeRevision() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_MinCmRuntimeRevision(swigCPtr);
    return ret;
  }

  public CmActCtrlModeId Mode() {
    // The native int is cast to the enum without a range check, so an unknown value yields an enum
    // holding an undeclared number; the other enum getters behave the same.
    CmActCtrlModeId ret = (CmActCtrlModeId)TeldevelCmHipApiPINVOKE.CmActParamSet_Mode(swigCPtr);
    return ret;
  }

  public uint NewGeneration() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_NewGeneration(swigCPtr);
    return ret;
  }

  public int NumberOfRequiredFeatures() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_NumberOfRequiredFeatures(swigCPtr);
    return ret;
  }

  public uint OldGeneration() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_OldGeneration(swigCPtr);
    return ret;
  }

  public uint PermittedPlatforms() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_PermittedPlatforms(swigCPtr);
    return ret;
  }

  public CmString PluginName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_PluginName(swigCPtr), false);
    return ret;
  }

  public CmActActivationMethodId PreferredActivationMethod() {
    CmActActivationMethodId ret = (CmActActivationMethodId)TeldevelCmHipApiPINVOKE.CmActParamSet_PreferredActivationMethod(swigCPtr);
    return ret;
  }

  public CmActProductDescriptionTable ProductDescriptions() {
    IntPtr cPtr = TeldevelCmHipApiPINVOKE.CmActParamSet_ProductDescriptions(swigCPtr);
    // Returns a non-owning view of the table, or null for a zero pointer; entries change through
    // AddProductDescription and RemoveProductDescription here, since the table class has no
    // methods to change them.
    CmActProductDescriptionTable ret = (cPtr == IntPtr.Zero) ? null : new CmActProductDescriptionTable(cPtr, false);
    return ret;
  }

  public CmString ProductIdMajor() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_ProductIdMajor(swigCPtr), false);
    return ret;
  }

  public uint ProductIdMinor() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_ProductIdMinor(swigCPtr);
    return ret;
  }

  public CmString ProductName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_ProductName(swigCPtr), false);
    return ret;
  }

//\brief    Get the name of currently selected product in extended format
//
//          The returned extended product name string is owned by the activation
//          API. It remains valid until further changes are applied.
//
//\return  product name string
//\version  CodeMeter 7.10
  public CmString ProductNameExt() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_ProductNameExt(swigCPtr), false);
    return ret;
  }

  public uint ProgrammingOptions() {
    uint ret = TeldevelCmHipApiPINVOKE.CmActParamSet_ProgrammingOptions(swigCPtr);
    return ret;
  }

  public int SmartBindHeuristic() {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SmartBindHeuristic(swigCPtr);
    return ret;
  }

  public SmartBindToleranceLevelId SmartBindToleranceLevel() {
    SmartBindToleranceLevelId ret = (SmartBindToleranceLevelId)TeldevelCmHipApiPINVOKE.CmActParamSet_SmartBindToleranceLevel(swigCPtr);
    return ret;
  }

  public CmString VendorEMail() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_VendorEMail(swigCPtr), false);
    return ret;
  }

  public CmString VendorName() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_VendorName(swigCPtr), false);
    return ret;
  }

  public CmString VendorPhone() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_VendorPhone(swigCPtr), false);
    return ret;
  }

  public CmString VendorWebPortal() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_VendorWebPortal(swigCPtr), false);
    return ret;
  }

  public CmString VendorWebService() {
    CmString ret = new CmString(TeldevelCmHipApiPINVOKE.CmActParamSet_VendorWebService(swigCPtr), false);
    return ret;
  }

  public int AddAllowedCmActId(CmString cmstrCmActId) {
      // The id string is passed as a native pointer; a null CmString reaches the native side as a
      // zero handle.
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_AddAllowedCmActId(swigCPtr, CmString.getCPtr(cmstrCmActId));
      // A native call can leave an exception recorded in the interop layer instead of throwing
      // across the boundary; this check rethrows it in managed code before the status is returned.
      // Every setter taking a CmString or CmByteArray does the same, while the numeric setters
      // rely on the returned code alone.
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int AddProductDescription(uint ulProductCode, uint ulFeatureMap) {
    // A description is keyed by its product code plus feature map; RemoveProductDescription takes
    // the same pair, as does CmActProductDescriptionTable.Find.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_AddProductDescription(swigCPtr, ulProductCode, ulFeatureMap);
    return ret;
  }

  public int RemoveProductDescription(uint ulProductCode, uint ulFeatureMap) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_RemoveProductDescription(swigCPtr, ulProductCode, ulFeatureMap);
    return ret;
  }

  public int SetApplicationName(CmString cmstrAppName) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetApplicationName(swigCPtr, CmString.getCPtr(cmstrAppName));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetApplicationVersion(int nMajorVersion, int nMinorVersion, int nBuildVersion, int nRevision) {
    // All four parts go out in one call, so no single part can be set alone; e.g. after a
    // successful SetApplicationVersion(2, 3, 0, 0), ApplicationMajorVersion gives 2 and
    // ApplicationMinorVersion gives 3.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetApplicationVersion(swigCPtr, nMajorVersion, nMinorVersion, nBuildVersion, nRevision);
    return ret;
  }

  public int SetSmartBindHeuristic(int idx) {
    // ValueRange declares 0 to 255 as the index bounds, but idx is passed unchecked, so values
    // such as -1 or 256 are left to the native side.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetSmartBindHeuristic(swigCPtr, idx);
    return ret;
  }

  public int SetSmartBindToleranceLevel(SmartBindToleranceLevelId idLevel) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetSmartBindToleranceLevel(swigCPtr, (int)idLevel);
    return ret;
  }

  public int SetBindingFlags(uint flCtrl) {
    // The flags go out as one whole uint word; to change a single bit a caller can read
    // BindingFlags, OR in the bit and write the result back.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetBindingFlags(swigCPtr, flCtrl);
    return ret;
  }

  public int SetBindingValue(CmByteArray cmbaBindingValue) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetBindingValue(swigCPtr, CmByteArray.getCPtr(cmbaBindingValue));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

//\brief    Configure target CmDongle by setting the Device Id
//
//\param[in]   cmbaDeviceId
//\return   \ref CmActErrorDescription::eErrOk, otherwise see \ref CmActErrorDescription.
  public int SetDeviceId(CmByteArray cmbaDeviceId) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetDeviceId(swigCPtr, CmByteArray.getCPtr(cmbaDeviceId));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetFirmCode(uint ulFirmCode) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetFirmCode(swigCPtr, ulFirmCode);
    return ret;
  }

  public int SetLicenseOptions(uint flCtrl) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetLicenseOptions(swigCPtr, flCtrl);
    return ret;
  }

  public int SetMinCmRuntimeVersion(int nMajorVersion, int nMinorVersion, int nBuildVersion, int nRevision) {
    // Each overload calls its own native entry point, so how the parts the shorter forms omit are
    // set is decided on the native side.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetMinCmRuntimeVersion__SWIG_0(swigCPtr, nMajorVersion, nMinorVersion, nBuildVersion, nRevision);
    return ret;
  }

  public int SetMinCmRuntimeVersion(int nMajorVersion, int nMinorVersion, int nBuildVersion) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetMinCmRuntimeVersion__SWIG_1(swigCPtr, nMajorVersion, nMinorVersion, nBuildVersion);
    return ret;
  }

  public int SetMinCmRuntimeVersion(int nMajorVersion, int nMinorVersion) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetMinCmRuntimeVersion__SWIG_2(swigCPtr, nMajorVersion, nMinorVersion);
    return ret;
  }

  public int SetMode(CmActCtrlModeId idMode) {
    // The mode is sent as its int value without a range check; Mode reads it back through the same
    // cast in reverse.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetMode(swigCPtr, (int)idMode);
    return ret;
  }

  public int SetNewGeneration(uint ulGeneration) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetNewGeneration(swigCPtr, ulGeneration);
    return ret;
  }

  public int SetNumberOfRequiredFeatures(int nRequiredFeatures) {
    // The count is a plain int passed unchecked, so zero or negative values reach the native side
    // as given.
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetNumberOfRequiredFeatures(swigCPtr, nRequiredFeatures);
    return ret;
  }

  public int SetOldGeneration(uint ulGeneration) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetOldGeneration(swigCPtr, ulGeneration);
    return ret;
  }

  public int SetPermittedPlatforms(uint flCtrl) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetPermittedPlatforms(swigCPtr, flCtrl);
    return ret;
  }

  public int SetPluginName(CmString cmstrPluginName) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetPluginName(swigCPtr, CmString.getCPtr(cmstrPluginName));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetPreferredActivationMethod(CmActActivationMethodId idMethod) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetPreferredActivationMethod(swigCPtr, (int)idMethod);
    return ret;
  }

  public int SetProductIdMajor(CmString cmstrProductIdMajor) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetProductIdMajor(swigCPtr, CmString.getCPtr(cmstrProductIdMajor));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetProductIdMinor(uint ulProductIdMinor) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetProductIdMinor(swigCPtr, ulProductIdMinor);
    return ret;
  }

  public int SetProductName(CmString cmstrName) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetProductName(swigCPtr, CmString.getCPtr(cmstrName));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

//\brief    Set the name of the product in extended format, e.g. "24/1003: Sales Tool V2.3"
//
//          If this extended product name is configured together with a valid product id
//          (major/minor), the name of the activation client functions will be initialized with
//          the configured values. 
//          
//\param[in]  cmstrText  String  
//\return   \ref CmActErrorDescription::eErrOk, otherwise see \ref CmActErrorDescription. 
//\version  CodeMeter 7.10
  public int SetProductNameExt(CmString cmstrText) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetProductNameExt(swigCPtr, CmString.getCPtr(cmstrText));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetProgrammingOptions(uint flCtrl) {
    int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetProgrammingOptions(swigCPtr, flCtrl);
    return ret;
  }

  public int SetVendorEMail(CmString cmstrEmail) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetVendorEMail(swigCPtr, CmString.getCPtr(cmstrEmail));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetVendorName(CmString cmstrName) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetVendorName(swigCPtr, CmString.getCPtr(cmstrName));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetVendorPhone(CmString cmstrPhone) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetVendorPhone(swigCPtr, CmString.getCPtr(cmstrPhone));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetVendorWebPortal(CmString cmstrUrl) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetVendorWebPortal(swigCPtr, CmString.getCPtr(cmstrUrl));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public int SetVendorWebService(CmString cmstrUrl) {
      int ret = TeldevelCmHipApiPINVOKE.CmActParamSet_SetVendorWebService(swigCPtr, CmString.getCPtr(cmstrUrl));
      if (TeldevelCmHipApiPINVOKE.SWIGPendingException.Pending) throw TeldevelCmHipApiPINVOKE.SWIGPendingException.Retrieve();
      return ret;
  }

  public bool IsParameterSet(PropertyId idProperty) {
    // The PropertyId is sent as its int value, so this only works while the enum numbers match the
    // ids the native side expects.
    bool ret = TeldevelCmHipApiPINVOKE.CmActParamSet_IsParameterSet(swigCPtr, (int)idProperty);
    return ret;
  }

  public void ResetParameter(PropertyId idProperty) {
    // Clears one parameter chosen by PropertyId, while Reset clears the whole set in one native
    // call; neither returns a status.
    TeldevelCmHipApiPINVOKE.CmActParamSet_ResetParameter(swigCPtr, (int)idProperty);
  }

  public void Reset() {
    TeldevelCmHipApiPINVOKE.CmActParamSet_Reset(swigCPtr);
  }

  /// <summary>
  /// Numbers count up from 0 except where assigned: eActivationMethod 0, eBindingFlags 1, eFirmCode
  /// 2, eMode jumps to 4 leaving 3 unused, eNewGeneration 5, eOldGeneration 6, ePermittedPlatforms
  /// jumps to 8, and the rest count on to eDeviceId at 30. These ints go to native code as they
  /// are, so inserting a member mid-list would shift every later number.
  /// </summary>
  public enum PropertyId {
    eActivationMethod,
    eBindingFlags,
    eFirmCode,
    eMode = 4,
    eNewGeneration,
    eOldGeneration,
    ePermittedPlatforms = 8,
    ePluginName,
    eProductDescriptions,
    eProductIdMajor,
    eProductIdMinor,
    eProductName,
    eProductNameExt,
    eRequiredNumberOfFeatures,
    eVendorEMail,
    eVendorName,
    eVendorPhone,
    eVendorWebPortal,
    eVendorWebService,
    eLicenseOptions,
    eSmartBindHeuristic,
    eSmartBindToleranceLevel,
    eBindingValue,
    eMinCmRuntimeVersion,
    eProgrammingOptions,
    eApplicationName,
    eApplicationVersion,
    eAllowedCmActIds,
    eDeviceId
  }

  /// <summary>
  /// Limits held as enum constants that no method in this class checks. eMaxLenProductName and
  /// eMaxLenActivationCode share the value 63, so converting 63 back to this enum names only one of
  /// them.
  /// </summary>
  public enum ValueRange {
    eMaxLenApplicationName = 50,
    eMaxLenProductName = 63,
    eMaxLenLicenseDescription = 255,
    eMaxLenVendorText = 127,
    eMaxLenActivationCode = 63,
    eMaxLenPluginName = 31,
    /// <summary>
    /// A length limit for the string major id, whereas the minor id is numeric and is bounded by
    /// value below.
    /// </summary>
    eMaxLenProductIdMajor = 4,
    /// <summary>
    /// 1073741823 is 2^30 - 1, the declared largest minor id, though SetProductIdMinor takes any
    /// uint without checking.
    /// </summary>
    eMaxProductIdMinor = 1073741823,
    eMaxNumPermittedPlatforms = 10,
    eMaxNumProductDescs = 2000,
    eMinIndexSmartBindHeuristic = 0,
    eMaxIndexSmartBindHeuristic = 255
  }

}
}
