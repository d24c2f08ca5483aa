/*
 * Defines the integer result codes of the HIP API wrapper and one static call that fills a
 * caller-supplied version record through the native interop layer. Zero means success, and the
 * failure codes are consecutive integers from 9001 to 9095. CMHIP_ERROR_FIRST and CMHIP_ERROR_LAST
 * mark the ends of that range, and CMHIP_ERROR_BASE sits one below the first. CmHipGetVersion
 * passes the native status back as a plain int, so callers compare it against these constants
 * instead of catching exceptions.
 */
namespace com.teldevel.cm.HipApi {
/// <summary>
/// Holds only constants and a static method, so nothing here keeps state between calls.
/// </summary>
public class TeldevelCmHipApi {
  /// <summary>
  /// The one success value: every other code here is 9000 or higher, so a single equality test
  /// separates success from failure.
  /// </summary>
  public const int CMHIP_ERROR_NO_ERROR = 0;
  /// <summary>
  /// Not itself a failure code, since CMHIP_ERROR_FIRST is BASE + 1. Subtracting it turns a code
  /// into a 1-based position, for example 9026 - 9000 = 26 for CMHIP_ERROR_FILE_NOT_FOUND.
  /// </summary>
  public const int CMHIP_ERROR_BASE = 9000;
  public const int CMHIP_ERROR_FAILURE = 9001;
  public const int CMHIP_ERROR_STD = 9002;
  public const int CMHIP_ERROR_UNKNOWN = 9003;
  public const int CMHIP_ERROR_UNKNOWN_CODEMETER = 9004;
  public const int CMHIP_ERROR_INTERNAL = 9005;
  public const int CMHIP_ERROR_INVALID_ARG = 9006;
  public const int CMHIP_ERROR_UNSUPPORTED = 9007;
  public const int CMHIP_ERROR_CODEMETER = 9008;
  public const int CMHIP_ERROR_NO_FSB_ENTRY = 9009;
  public const int CMHIP_ERROR_NO_LICENSE_PROFILE = 9010;
  public const int CMHIP_ERROR_BOX_DATA_CORRUPT = 9011;
  public const int CMHIP_ERROR_RAC_NO_BOX_DATA = 9012;
  public const int CMHIP_ERROR_RAC_NO_FI_DATA = 9013;
  public const int CMHIP_ERROR_RAC_NO_RESERVED_FI = 9014;
  public const int CMHIP_ERROR_RA_NOT_SUPPORTED = 9015;
  public const int CMHIP_ERROR_RA_IFI_NOT_SUPPORTED = 9016;
  public const int CMHIP_ERROR_RA_EB_ACCESS_CODE = 9017;
  public const int CMHIP_ERROR_RAU_CORRUPT = 9018;
  public const int CMHIP_ERROR_RAU_TOPIC_EXISTS = 9019;
  public const int CMHIP_ERROR_RAM_NOT_SUPPORTED = 9020;
  public const int CMHIP_ERROR_PIO_NO_DATA = 9021;
  public const int CMHIP_ERROR_PIO_DEP_NOT_SUPPORTED = 9022;
  public const int CMHIP_ERROR_PIO_NOT_REMOVABLE = 9023;
  public const int CMHIP_ERROR_HIDDEN_DATA_UPDATE = 9024;
  public const int CMHIP_ERROR_NOT_INITIALIZED = 9025;
  public const int CMHIP_ERROR_FILE_NOT_FOUND = 9026;
  public const int CMHIP_ERROR_NO_WRITE_PERMISSION = 9027;
  public const int CMHIP_ERROR_BOX_NOT_FOUND = 9028;
  public const int CMHIP_ERROR_FI_NOT_FOUND = 9029;
  public const int CMHIP_ERROR_PI_NOT_FOUND = 9030;
  public const int CMHIP_ERROR_FI_ONLY_RESERVED = 9031;
  public const int CMHIP_ERROR_FI_EXISTS = 9032;
  public const int CMHIP_ERROR_PIO_NOT_FOUND = 9033;
  public const int CMHIP_ERROR_PIO_NO_ENCRYPTED_DATA = 9034;
  public const int CMHIP_ERROR_RAC_NO_DECRYPTION_KEY = 9035;
  public const int CMHIP_ERROR_RAC_MIN_PI_INFO = 9036;
  public const int CMHIP_ERROR_UNSUPPORTED_PARAM = 9037;
  public const int CMHIP_ERROR_COLLECTION_FULL = 9038;
  public const int CMHIP_ERROR_MISSING_PARAM = 9039;
  public const int CMHIP_ERROR_TEMP_ENABLING_MODE = 9040;
  public const int CMHIP_ERROR_EB_NOT_FOUND = 9041;
  public const int CMHIP_ERROR_WRONG_EB_TYPE = 9042;
  public const int CMHIP_ERROR_FIRMWARE_TOO_OLD = 9043;
  public const int CMHIP_ERROR_CMFAS_DATA_CORRUPT = 9044;
  public const int CMHIP_ERROR_CMFAS_FILE_CORRUPT = 9045;
  public const int CMHIP_ERROR_WRONG_FILE_TYPE = 9046;
  public const int CMHIP_ERROR_DATA_TOO_LONG = 9047;
  public const int CMHIP_ERROR_DATA_TOO_SHORT = 9048;
  public const int CMHIP_ERROR_PI_EXISTS = 9049;
  public const int CMHIP_ERROR_CMACT_FILE_INFO = 9050;
  public const int CMHIP_ERROR_FSB_NO_CMACT_SIG = 9051;
  public const int CMHIP_ERROR_FSB_NO_CMACT_SERNO = 9052;
  public const int CMHIP_ERROR_FSB_NO_SERNO_BLOCK = 9053;
  public const int CMHIP_ERROR_INVALID_TARGET_FC = 9054;
  public const int CMHIP_ERROR_TOO_MANY_PRODUCT_CODES = 9055;
  public const int CMHIP_ERROR_CMACT_DATA_CORRUPT = 9056;
  public const int CMHIP_ERROR_CMACT_FILE_CORRUPT = 9057;
  public const int CMHIP_ERROR_NO_CMACT_VM_ACTIV_LIC = 9058;
  public const int CMHIP_ERROR_CMACT_VM_NOT_PERMITTED = 9059;
  public const int CMHIP_ERROR_PIO_INCREMENT_RANGE = 9060;
  public const int CMHIP_ERROR_FSB_NO_CMACT_BINDING_NONE = 9061;
  public const int CMHIP_ERROR_NO_UPDATE_NECESSARY = 9062;
  public const int CMHIP_ERROR_CHIP_CAPABILITIES = 9063;
  public const int CMHIP_ERROR_PIO_DECREMENT_RANGE = 9064;
  public const int CMHIP_ERROR_UNIT_COUNTER_UNDERRUN = 9065;
  public const int CMHIP_ERROR_NO_LICENSE_ENTRY = 9066;
  public const int CMHIP_ERROR_SERVER_VERSION_TOO_OLD = 9067;
  public const int CMHIP_ERROR_PUB_SIGN_KEY_FILE_CORRUPT = 9068;
  public const int CMHIP_ERROR_NO_PUB_SIGN_KEY = 9069;
  public const int CMHIP_ERROR_NO_SIGNED_LOG_FILES = 9070;
  public const int CMHIP_ERROR_SIGNED_LOG_FILE_CORRUPT = 9071;
  public const int CMHIP_ERROR_SIGNED_LOG_FILE_SEQ_ORDER = 9072;
  public const int CMHIP_ERROR_GAP_IN_SIGNED_LOG_FILE_SEQ = 9073;
  public const int CMHIP_ERROR_SIGNED_LOG_FILE_FC_MISMATCH = 9074;
  public const int CMHIP_ERROR_LOCAL_CMACT_LICENSE = 9075;
  public const int CMHIP_ERROR_DUPLICATE_ENTRY = 9076;
  public const int CMHIP_ERROR_UNIVERSAL_LICENSES_NOT_SUPPORTED = 9077;
  public const int CMHIP_ERROR_MODULE_ITEM_NOT_FOUND = 9078;
  public const int CMHIP_ERROR_PIO_TYPE_NOT_SUPPORTED = 9079;
  public const int CMHIP_ERROR_INSUFFICIENT_LT_PERMISSIONS = 9080;
  public const int CMHIP_ERROR_INSUFFICIENT_LICENCE_QUANTITY = 9081;
  public const int CMHIP_ERROR_FILE_CORRUPT = 9082;
  public const int CMHIP_ERROR_UNSUPPORTED_FILETYPE = 9083;
  public const int CMHIP_ERROR_FIRM_UPDATE_COUNTER_CHANGE = 9084;
  public const int CMHIP_ERROR_INVALID_TARGET_CMCONTAINER_TYPE = 9085;
  public const int CMHIP_ERROR_PROPERTY_NOT_MODIFIABLE = 9086;
  public const int CMHIP_ERROR_RAC_NOT_SUITABLE = 9087;
  public const int CMHIP_ERROR_UNIVERSAL_LICENSE_COMPLIANCE = 9088;
  public const int CMHIP_ERROR_MISSING_CERTIFICATE = 9089;
  public const int CMHIP_ERROR_CONFLICTING_INPUT_FILE_TYPES = 9090;
  public const int CMHIP_ERROR_PIO_NOT_MODIFIABLE = 9091;
  public const int CMHIP_ERROR_CONFLICTING_PIO_PARAMETERS = 9092;
  public const int CMHIP_ERROR_FSB_INVALID_CERTIFICATE = 9093;
  public const int CMHIP_ERROR_CERTVAULT_PI_CONFLICT = 9094;
  public const int CMHIP_ERROR_UPDATE_ALREADY_IMPORTED = 9095;
  /// <summary>
  /// These are the inclusive bounds of the failure codes. A result r is one of them when FIRST
  /// &lt;= r &amp;&amp; r &lt;= LAST, so 9095 passes while 9000 and 0 do not. The range holds 95
  /// values, one for each constant from FAILURE to UPDATE_ALREADY_IMPORTED with no gaps.
  /// </summary>
  public const int CMHIP_ERROR_FIRST = 9001;
  /// <summary>
  /// Equals CMHIP_ERROR_UPDATE_ALREADY_IMPORTED, so a code appended after it also needs this bound
  /// raised or range checks will reject it.
  /// </summary>
  public const int CMHIP_ERROR_LAST = 9095;

  /// <summary>
  /// Hands the native handle of the caller's record to the native side, which writes the version
  /// data into it. The caller keeps the record. The status comes back unchanged and no
  /// pending-exception check follows, so a failure shows only in the returned int.
  /// </summary>
  public static int CmHipGetVersion(CMHIPVERSIONINFO pcmHipVersionInfo) {
    int ret = TeldevelCmHipApiPINVOKE.CmHipGetVersion(CMHIPVERSIONINFO.getCPtr(pcmHipVersionInfo));
    return ret;
  }

}

}
