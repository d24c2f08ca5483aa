// TeldevelCmHipApiPINVOKE.cs: the HIP wrapper's own SWIG-generated file, written here (not regenerated): one
// extern per native function that 005's wrappers call, each signature read off its call site, and the
// SWIG run-time helpers (pending exceptions, exception and string callbacks) that the wrappers rely on.
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

/// <summary>
/// Declares the raw P/Invoke bindings that the wrapper classes call, all against the native library
/// TeldevelCmHipApi. Instance members take the native object as jarg1, wrapped in a HandleRef.
/// Native objects come back as bare IntPtr values that the caller wraps. Because the class is
/// internal, only code in this assembly can reach these externs. The nested helpers register the
/// callbacks that let native code raise managed exceptions and build managed strings.
/// </summary>
internal class TeldevelCmHipApiPINVOKE {

  /// <summary>
  /// Gives the native side, at type init, the callbacks through which it raises a managed exception;
  /// each stores the exception as pending, and the wrapper rethrows it after the call returns.
  /// </summary>
  protected class SWIGExceptionHelper {
    /// <summary>
    /// Native code calls this with a message only. The marshaller converts the native text into a
    /// managed string before the lambda runs.
    /// </summary>
    public delegate void ExceptionDelegate(string message);
    /// <summary>
    /// Takes the message first and then the parameter name. The three argument callbacks below
    /// receive both, in that order.
    /// </summary>
    public delegate void ExceptionArgumentDelegate(string message, string paramName);

    // Held in static fields so that the collector never frees a callback that native code keeps.
    static readonly ExceptionDelegate[] callbacks = {
      Pend((m, e) => new ApplicationException(m, e)), Pend((m, e) => new ArithmeticException(m, e)),
      Pend((m, e) => new DivideByZeroException(m, e)), Pend((m, e) => new IndexOutOfRangeException(m, e)),
      Pend((m, e) => new InvalidCastException(m, e)), Pend((m, e) => new InvalidOperationException(m, e)),
      Pend((m, e) => new System.IO.IOException(m, e)), Pend((m, e) => new NullReferenceException(m, e)),
      Pend((m, e) => new OutOfMemoryException(m, e)), Pend((m, e) => new OverflowException(m, e)),
      Pend((m, e) => new SystemException(m, e)),
    };
    /// <summary>
    /// The order must match the parameters of
    /// SWIGRegisterExceptionCallbacksArgument_TeldevelCmHipApi: argument, argument-null,
    /// argument-out-of-range. Only the first entry chains a retrieved exception as its inner
    /// exception. The other two pass p before m, because ArgumentNullException and
    /// ArgumentOutOfRangeException take the parameter name first in these two-string constructors.
    /// </summary>
    static readonly ExceptionArgumentDelegate[] argumentCallbacks = {
      (m, p) => SWIGPendingException.Set(new ArgumentException(m, p, SWIGPendingException.Retrieve())),
      (m, p) => SWIGPendingException.Set(new ArgumentNullException(p, m)),
      (m, p) => SWIGPendingException.Set(new ArgumentOutOfRangeException(p, m)),
    };

    /// <summary>
    /// Turns an exception factory into an ExceptionDelegate. When native code calls it, the
    /// exception already pending on this thread is first taken out with Retrieve and handed to the
    /// factory as the inner exception. The new exception is then stored with Set. For example, if
    /// an InvalidCastException is pending and native code raises an IO error, the pending result is
    /// an IOException whose InnerException is that InvalidCastException.
    /// </summary>
    static ExceptionDelegate Pend(Func<string, Exception, Exception> make) {
      // Retrieve is an argument of make, so it runs and clears the slot before Set stores the new
      // exception. Set therefore finds the slot empty and does not throw its FATAL error.
      return m => SWIGPendingException.Set(make(m, SWIGPendingException.Retrieve()));
    }

    /// <summary>
    /// Receives eleven delegates, matched to the native side by position only. Swapping two
    /// arguments would make native code raise the wrong managed exception type without any compile
    /// error.
    /// </summary>
    [DllImport("TeldevelCmHipApi", EntryPoint="SWIGRegisterExceptionCallbacks_TeldevelCmHipApi")]
    public static extern void SWIGRegisterExceptionCallbacks_TeldevelCmHipApi(ExceptionDelegate applicationDelegate,
        ExceptionDelegate arithmeticDelegate, ExceptionDelegate divideByZeroDelegate, ExceptionDelegate indexOutOfRangeDelegate,
        ExceptionDelegate invalidCastDelegate, ExceptionDelegate invalidOperationDelegate, ExceptionDelegate ioDelegate,
        ExceptionDelegate nullReferenceDelegate, ExceptionDelegate outOfMemoryDelegate, ExceptionDelegate overflowDelegate,
        ExceptionDelegate systemExceptionDelegate);

    /// <summary>
    /// The managed name and the EntryPoint differ in word order. Only the EntryPoint string has to
    /// match the export in the native library.
    /// </summary>
    [DllImport("TeldevelCmHipApi", EntryPoint="SWIGRegisterExceptionArgumentCallbacks_TeldevelCmHipApi")]
    public static extern void SWIGRegisterExceptionCallbacksArgument_TeldevelCmHipApi(ExceptionArgumentDelegate argumentDelegate,
        ExceptionArgumentDelegate argumentNullDelegate, ExceptionArgumentDelegate argumentOutOfRangeDelegate);

    /// <summary>
    /// Runs once, the first time the type is touched, which happens through the swigExceptionHelper
    /// field initializer of the outer class. Static field initializers run before this body, so
    /// both callback arrays are filled when the body reads them.
    /// </summary>
    static SWIGExceptionHelper() {
      var c = callbacks;
      // c[0] through c[10] go out in the array's order: application, arithmetic, divide-by-zero,
      // index-out-of-range, invalid-cast, invalid-operation, IO, null-reference, out-of-memory,
      // overflow, system. Reordering the initializer above changes which exception each native
      // code path raises.
      SWIGRegisterExceptionCallbacks_TeldevelCmHipApi(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10]);
      // Registers the argument-exception callbacks, taking the array entries in the order the
      // registration function expects them.
      SWIGRegisterExceptionCallbacksArgument_TeldevelCmHipApi(argumentCallbacks[0], argumentCallbacks[1], argumentCallbacks[2]);
    }
  }

  /// <summary>
  /// The instance itself is never used. Creating it forces SWIGExceptionHelper's static constructor
  /// to run, so the callbacks are registered as part of this class's type initialization.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  /// <summary>
  /// The exception that native code raised during the current call on this thread, if any.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// Each thread has its own slot, so an exception that native code raised on one thread is
    /// rethrown only on that same thread.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;
    /// <summary>
    /// Shared by all threads. It counts the exceptions stored and not yet retrieved, so that
    /// Pending and Retrieve can skip the thread-static read while nothing is pending anywhere.
    /// </summary>
    private static int numExceptionsPending = 0;
    /// <summary>
    /// Guards only the increments and decrements of numExceptionsPending. The thread-static slot
    /// needs no lock because no other thread can see it.
    /// </summary>
    private static readonly object exceptionsLock = new object();

    /// <summary>
    /// The counter is read without the lock. A positive count may come from another thread, so the
    /// second check on this thread's own slot decides the result. Example: thread A has one pending
    /// and thread B asks, giving 1 &gt; 0 but B's slot is null, so B gets false.
    /// </summary>
    public static bool Pending {
      get {
        // Returns true only when some exception is pending and this thread's slot holds one.
        return numExceptionsPending > 0 && pendingException != null;
      }
    }

    /// <summary>
    /// A second exception before the first was retrieved is a bug of the wrapper, reported at once.
    /// </summary>
    public static void Set(Exception e) {
      // A non-null slot means an earlier exception on this thread was never retrieved.
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException + ")", e);
      // Stored first, so that a reader on this thread never sees a positive count while its own
      // slot is still empty.
      pendingException = e;
      // The increment happens under the lock so that concurrent Set and Retrieve calls on several
      // threads keep an exact count.
      lock(exceptionsLock) {
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Hands back this thread's pending exception, clears the slot and lowers the shared count.
    /// Pend calls it before every Set.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = null;
      // When the count is zero, or this thread has nothing pending, the method returns null and
      // leaves the counter unchanged.
      if (numExceptionsPending > 0 && pendingException != null) {
        e = pendingException;
        // Clearing the slot lets the next Set on this thread succeed instead of throwing the FATAL
        // error.
        pendingException = null;
        lock(exceptionsLock) {
          // Decrements only after a real exception was taken, so the count matches the number of
          // filled thread slots.
          numExceptionsPending--;
        }
      }
      // Null means no exception was pending for this thread.
      return e;
    }
  }

  /// <summary>
  /// Gives the native side the callback through which it makes the strings that it returns.
  /// </summary>
  protected class SWIGStringHelper {
    /// <summary>
    /// Takes and returns a managed string. The marshaller does the conversion between native text
    /// and managed strings in both directions.
    /// </summary>
    public delegate string SWIGStringDelegate(string message);
    /// <summary>
    /// Kept in a static readonly field so that the delegate stays alive as long as the native side
    /// holds it.
    /// </summary>
    static readonly SWIGStringDelegate stringDelegate = CreateString;

    /// <summary>
    /// Native code keeps this callback and uses it when it has to turn native text into a string
    /// for the managed side.
    /// </summary>
    [DllImport("TeldevelCmHipApi", EntryPoint="SWIGRegisterStringCallback_TeldevelCmHipApi")]
    public static extern void SWIGRegisterStringCallback_TeldevelCmHipApi(SWIGStringDelegate stringDelegate);

    /// <summary>
    /// Returns its argument unchanged. The useful work is the marshalling of the parameter and of
    /// the return value across the boundary.
    /// </summary>
    static string CreateString(string cString) {
      return cString;
    }

    /// <summary>
    /// Runs once, when swigStringHelper is initialized, and passes the held delegate rather than a
    /// temporary one.
    /// </summary>
    static SWIGStringHelper() {
      // Passes the field itself, not a new delegate built from CreateString, so the registered
      // callback is the one that stays referenced.
      SWIGRegisterStringCallback_TeldevelCmHipApi(stringDelegate);
    }
  }

  /// <summary>
  /// Like swigExceptionHelper, this exists only to run the string helper's static constructor while
  /// this class is initialized.
  /// </summary>
  protected static SWIGStringHelper swigStringHelper = new SWIGStringHelper();

  /// <summary>
  /// Explicit, so that the helpers above register before the first native call.
  /// </summary>
  static TeldevelCmHipApiPINVOKE() {
  }

  /// <summary>
  /// Takes a bare IntPtr instead of a HandleRef, so a derived-class pointer can be converted before
  /// any wrapper object for it exists. In C++ a base-class pointer can differ from the derived
  /// pointer, which is why the conversion happens natively and the IntPtr is not simply reused.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AccessPasswordParamSet_SWIGUpcast")]
  public static extern IntPtr AccessPasswordParamSet_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// The delete bindings return nothing and take the object's HandleRef, which keeps the managed
  /// wrapper reachable until the native call has returned. Once the native object is gone, its
  /// handle must not be passed to any other extern in this class.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_AccessPasswordParamSet")]
  public static extern void delete_AccessPasswordParamSet(HandleRef jarg1);

  /// <summary>
  /// Returns the native object's class as an int. The wrapper decides how to interpret that number.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AccessPasswordParamSet_GetClassType")]
  public static extern int AccessPasswordParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns a bare pointer to a native object, not a managed value. The caller wraps it, and the
  /// managed side decides whether that wrapper owns the native memory.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AccessPasswordParamSet_Password")]
  public static extern IntPtr AccessPasswordParamSet_Password(HandleRef jarg1);

  /// <summary>
  /// The same upcast pattern as for the parameter set above, here for the PIO type.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AccessPasswordPio_SWIGUpcast")]
  public static extern IntPtr AccessPasswordPio_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Releases the native object for the AccessPasswordPio wrapper.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_AccessPasswordPio")]
  public static extern void delete_AccessPasswordPio(HandleRef jarg1);

  /// <summary>
  /// The class type code of the PIO object, returned as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AccessPasswordPio_GetClassType")]
  public static extern int AccessPasswordPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Upcast for ActivationTimeParamSet; it works on a raw pointer, as the other upcasts do.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimeParamSet_SWIGUpcast")]
  public static extern IntPtr ActivationTimeParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ActivationTimeParamSet")]
  public static extern void delete_ActivationTimeParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimeParamSet_GetClassType")]
  public static extern int ActivationTimeParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns the increment as an unsigned 32-bit value, so values above int.MaxValue arrive intact
  /// rather than negative.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimeParamSet_Increment")]
  public static extern uint ActivationTimeParamSet_Increment(HandleRef jarg1);

  /// <summary>
  /// Returns the reference time as a plain int, which the wrapper maps onto its own type.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimeParamSet_ReferenceTime")]
  public static extern int ActivationTimeParamSet_ReferenceTime(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer to a native time object that belongs to the parameter set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimeParamSet_Time")]
  public static extern IntPtr ActivationTimeParamSet_Time(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimePio_SWIGUpcast")]
  public static extern IntPtr ActivationTimePio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ActivationTimePio")]
  public static extern void delete_ActivationTimePio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimePio_GetClassType")]
  public static extern int ActivationTimePio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The PIO side's time accessor. Like the parameter set's Time, it returns a native object
  /// pointer rather than a managed value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ActivationTimePio_Time")]
  public static extern IntPtr ActivationTimePio_Time(HandleRef jarg1);

  /// <summary>
  /// Releases an AesKeyParamSet. The Clone and constructor bindings that follow produce pointers
  /// that the wrapper later frees through this binding.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_AesKeyParamSet")]
  public static extern void delete_AesKeyParamSet(HandleRef jarg1);

  /// <summary>
  /// Asks the native object for a copy and returns the copy's pointer. The resulting wrapper is
  /// separate from the original.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_Clone")]
  public static extern IntPtr AesKeyParamSet_Clone(HandleRef jarg1);

  /// <summary>
  /// The constructor overload without arguments returns a new native object. SWIG numbers overloads
  /// with __SWIG_n because C exports cannot share one name.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_AesKeyParamSet__SWIG_0")]
  public static extern IntPtr new_AesKeyParamSet__SWIG_0();

  /// <summary>
  /// The constructor overload that takes an existing object by handle. Its second native entry
  /// point keeps it apart from the overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_AesKeyParamSet__SWIG_1")]
  public static extern IntPtr new_AesKeyParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Returns the key as a pointer to a native object, not as managed bytes.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_Key")]
  public static extern IntPtr AesKeyParamSet_Key(HandleRef jarg1);

  /// <summary>
  /// Returns the key length as an int. The RsaKeyLength enum is passed to its own type the same
  /// way.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_KeyLength")]
  public static extern int AesKeyParamSet_KeyLength(HandleRef jarg1);

  /// <summary>
  /// A bool return without MarshalAs is marshalled as a 4-byte Win32 BOOL, so the native export has
  /// to return a 4-byte value, and any nonzero value reads as true.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_IsRandomKeyGeneration")]
  public static extern bool AesKeyParamSet_IsRandomKeyGeneration(HandleRef jarg1);

  /// <summary>
  /// Also a 4-byte BOOL result. Together with IsRandomKeyGeneration it lets the wrapper tell a
  /// random key from a user-defined one.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_IsUserDefinedKeySet")]
  public static extern bool AesKeyParamSet_IsUserDefinedKeySet(HandleRef jarg1);

  /// <summary>
  /// Setters in these bindings return an int from the native side, and the wrapper gets that result
  /// unchanged.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_SetKeyLength")]
  public static extern int AesKeyParamSet_SetKeyLength(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The second HandleRef keeps the managed object that supplies the key alive for the whole call.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_SetKey")]
  public static extern int AesKeyParamSet_SetKey(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes no value besides the handle. It switches the set to random key generation and returns
  /// the native int result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_SetRandomKeyGeneration")]
  public static extern int AesKeyParamSet_SetRandomKeyGeneration(HandleRef jarg1);

  /// <summary>
  /// Reset returns void, so no native result is passed back to the wrapper.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AesKeyParamSet_Reset")]
  public static extern void AesKeyParamSet_Reset(HandleRef jarg1);

  /// <summary>
  /// Releases an AttachEnableBlockParamSet object.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_AttachEnableBlockParamSet")]
  public static extern void delete_AttachEnableBlockParamSet(HandleRef jarg1);

  /// <summary>
  /// Clone of the attach set. The caller wraps the returned pointer as a separate object.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_Clone")]
  public static extern IntPtr AttachEnableBlockParamSet_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments for the attach set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_AttachEnableBlockParamSet__SWIG_0")]
  public static extern IntPtr new_AttachEnableBlockParamSet__SWIG_0();

  /// <summary>
  /// Constructor overload that takes another object's handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_AttachEnableBlockParamSet__SWIG_1")]
  public static extern IntPtr new_AttachEnableBlockParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The access code comes back as a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_AccessCode")]
  public static extern IntPtr AttachEnableBlockParamSet_AccessCode(HandleRef jarg1);

  /// <summary>
  /// The block index is a plain int. SetBlockIndex sends the same type back.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_BlockIndex")]
  public static extern int AttachEnableBlockParamSet_BlockIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_DisableLevel")]
  public static extern int AttachEnableBlockParamSet_DisableLevel(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_EnableLevel")]
  public static extern int AttachEnableBlockParamSet_EnableLevel(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result, like the other Is getters on this set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsRefToImplicitFirmItem")]
  public static extern bool AttachEnableBlockParamSet_IsRefToImplicitFirmItem(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsRequired")]
  public static extern bool AttachEnableBlockParamSet_IsRequired(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsFirmItemSelected")]
  public static extern bool AttachEnableBlockParamSet_IsFirmItemSelected(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsProductItemSelected")]
  public static extern bool AttachEnableBlockParamSet_IsProductItemSelected(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsSelectionByFullFeatureMap")]
  public static extern bool AttachEnableBlockParamSet_IsSelectionByFullFeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsSelectionByPartialFeatureMap")]
  public static extern bool AttachEnableBlockParamSet_IsSelectionByPartialFeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsSelectionByIndex")]
  public static extern bool AttachEnableBlockParamSet_IsSelectionByIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsSelectionByItemReference")]
  public static extern bool AttachEnableBlockParamSet_IsSelectionByItemReference(HandleRef jarg1);

  /// <summary>
  /// Firm, product and feature-map targets are read as uint, matching the uint arguments of the
  /// Select bindings below.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_TargetFirmCode")]
  public static extern uint AttachEnableBlockParamSet_TargetFirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_TargetProductCode")]
  public static extern uint AttachEnableBlockParamSet_TargetProductCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_TargetFeatureMap")]
  public static extern uint AttachEnableBlockParamSet_TargetFeatureMap(HandleRef jarg1);

  /// <summary>
  /// The product-item index is signed, unlike the firm and product codes.
  /// SelectTargetProductItemByIndex takes the same int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_TargetProductItemIndex")]
  public static extern int AttachEnableBlockParamSet_TargetProductItemIndex(HandleRef jarg1);

  /// <summary>
  /// The item reference is 16 bits wide, the same ushort that
  /// SelectTargetProductItemByItemReference accepts.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_TargetProductItemReference")]
  public static extern ushort AttachEnableBlockParamSet_TargetProductItemReference(HandleRef jarg1);

  /// <summary>
  /// Takes a single uint, the same type that TargetFirmCode returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SelectTargetFirmItem")]
  public static extern int AttachEnableBlockParamSet_SelectTargetFirmItem(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Two uints, the same types that TargetFirmCode and TargetProductCode return.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SelectTargetProductItem")]
  public static extern int AttachEnableBlockParamSet_SelectTargetProductItem(HandleRef jarg1, uint jarg2, uint jarg3);

  /// <summary>
  /// After the two leading codes, a uint of the same type as TargetFeatureMap follows, plus a bool.
  /// The bool is marshalled as a 4-byte BOOL by default.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SelectTargetProductItemByFeatureMap")]
  public static extern int AttachEnableBlockParamSet_SelectTargetProductItemByFeatureMap(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4, bool jarg5);

  /// <summary>
  /// Here the selector is an int, the type that TargetProductItemIndex returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SelectTargetProductItemByIndex")]
  public static extern int AttachEnableBlockParamSet_SelectTargetProductItemByIndex(HandleRef jarg1, uint jarg2, uint jarg3, int jarg4);

  /// <summary>
  /// Here the selector is a ushort, the type that TargetProductItemReference returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SelectTargetProductItemByItemReference")]
  public static extern int AttachEnableBlockParamSet_SelectTargetProductItemByItemReference(HandleRef jarg1, uint jarg2, uint jarg3, ushort jarg4);

  /// <summary>
  /// __SWIG_0 and __SWIG_1 have the same managed signature, two HandleRefs. The compiler cannot
  /// tell them apart, so the wrapper's choice of extern alone decides which native overload runs,
  /// and mixing them up still compiles.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetAccessCode__SWIG_0")]
  public static extern int AttachEnableBlockParamSet_SetAccessCode__SWIG_0(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The second access-code overload. It is chosen only by its extern name, since its parameter
  /// types match __SWIG_0.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetAccessCode__SWIG_1")]
  public static extern int AttachEnableBlockParamSet_SetAccessCode__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes the block index as an int, the same type the BlockIndex getter returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetBlockIndex")]
  public static extern int AttachEnableBlockParamSet_SetBlockIndex(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetDisableLevel")]
  public static extern int AttachEnableBlockParamSet_SetDisableLevel(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetEnableLevel")]
  public static extern int AttachEnableBlockParamSet_SetEnableLevel(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetRefToImplicitFirmItem")]
  public static extern int AttachEnableBlockParamSet_SetRefToImplicitFirmItem(HandleRef jarg1, bool jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_SetRequired")]
  public static extern int AttachEnableBlockParamSet_SetRequired(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// A 4-byte BOOL result for the whole parameter set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsEmpty")]
  public static extern bool AttachEnableBlockParamSet_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// The int selects which parameter to test. ResetParameter takes the same kind of selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_IsParameterSet")]
  public static extern bool AttachEnableBlockParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Clears the whole set and returns nothing. ResetParameter below clears a single parameter.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_Reset")]
  public static extern void AttachEnableBlockParamSet_Reset(HandleRef jarg1);

  /// <summary>
  /// Clears the one parameter that the int selects.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_ResetParameter")]
  public static extern void AttachEnableBlockParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Verify returns the native int result of checking the set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_AttachEnableBlockParamSet_Verify")]
  public static extern int AttachEnableBlockParamSet_Verify(HandleRef jarg1);

  /// <summary>
  /// Upcast for BorrowClientConfigParamSet from a raw pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigParamSet_SWIGUpcast")]
  public static extern IntPtr BorrowClientConfigParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowClientConfigParamSet")]
  public static extern void delete_BorrowClientConfigParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigParamSet_GetClassType")]
  public static extern int BorrowClientConfigParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returned as a plain int rather than a code pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigParamSet_CopyProtSystemServer")]
  public static extern int BorrowClientConfigParamSet_CopyProtSystemServer(HandleRef jarg1);

  /// <summary>
  /// Firm and product codes of the server are unsigned 32-bit, like the other firm and product
  /// codes in this class.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigParamSet_FirmCodeServer")]
  public static extern uint BorrowClientConfigParamSet_FirmCodeServer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigParamSet_ProductCodeServer")]
  public static extern uint BorrowClientConfigParamSet_ProductCodeServer(HandleRef jarg1);

  /// <summary>
  /// The server ID comes back as a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigParamSet_ServerId")]
  public static extern IntPtr BorrowClientConfigParamSet_ServerId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_SWIGUpcast")]
  public static extern IntPtr BorrowClientConfigPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowClientConfigPio")]
  public static extern void delete_BorrowClientConfigPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_GetClassType")]
  public static extern int BorrowClientConfigPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_CopyProtSystemServer")]
  public static extern int BorrowClientConfigPio_CopyProtSystemServer(HandleRef jarg1);

  /// <summary>
  /// The PIO exposes an enable block index as int, which the parameter set above does not.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_EnableBlockIndex")]
  public static extern int BorrowClientConfigPio_EnableBlockIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_FirmCodeServer")]
  public static extern uint BorrowClientConfigPio_FirmCodeServer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_ProductCodeServer")]
  public static extern uint BorrowClientConfigPio_ProductCodeServer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientConfigPio_ServerId")]
  public static extern IntPtr BorrowClientConfigPio_ServerId(HandleRef jarg1);

  /// <summary>
  /// Upcast for the borrow client management parameter set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementParamSet_SWIGUpcast")]
  public static extern IntPtr BorrowClientManagementParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowClientManagementParamSet")]
  public static extern void delete_BorrowClientManagementParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementParamSet_GetClassType")]
  public static extern int BorrowClientManagementParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_SWIGUpcast")]
  public static extern IntPtr BorrowClientManagementPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowClientManagementPio")]
  public static extern void delete_BorrowClientManagementPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_GetClassType")]
  public static extern int BorrowClientManagementPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_IsBorrowed")]
  public static extern bool BorrowClientManagementPio_IsBorrowed(HandleRef jarg1);

  /// <summary>
  /// The server's mask code is 16 bits and its serial code is 32 bits, the same ushort and uint
  /// pair that CmBox and HardwareId use.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_MaskCodeServer")]
  public static extern ushort BorrowClientManagementPio_MaskCodeServer(HandleRef jarg1);

  /// <summary>
  /// The serial code half of the server's mask and serial pair.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_SerialCodeServer")]
  public static extern uint BorrowClientManagementPio_SerialCodeServer(HandleRef jarg1);

  /// <summary>
  /// The server address is returned as a native object pointer, not as a managed string.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_ServerIpAddress")]
  public static extern IntPtr BorrowClientManagementPio_ServerIpAddress(HandleRef jarg1);

  /// <summary>
  /// The server name is also a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowClientManagementPio_ServerName")]
  public static extern IntPtr BorrowClientManagementPio_ServerName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowExpirationTimePio_SWIGUpcast")]
  public static extern IntPtr BorrowExpirationTimePio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowExpirationTimePio")]
  public static extern void delete_BorrowExpirationTimePio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowExpirationTimePio_GetClassType")]
  public static extern int BorrowExpirationTimePio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The borrow expiration time is a native object pointer, like the other time getters.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowExpirationTimePio_Time")]
  public static extern IntPtr BorrowExpirationTimePio_Time(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_SWIGUpcast")]
  public static extern IntPtr BorrowItem_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowItem")]
  public static extern void delete_BorrowItem(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_GetClassType")]
  public static extern int BorrowItem_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The client's copy protection system is an int, the same type the server-side getters use.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_CopyProtSystemClient")]
  public static extern int BorrowItem_CopyProtSystemClient(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_FirmCodeClient")]
  public static extern uint BorrowItem_FirmCodeClient(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_ProductCodeClient")]
  public static extern uint BorrowItem_ProductCodeClient(HandleRef jarg1);

  /// <summary>
  /// The feature map is an unsigned 32-bit value, like TargetFeatureMap.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_FeatureMapClient")]
  public static extern uint BorrowItem_FeatureMapClient(HandleRef jarg1);

  /// <summary>
  /// The maximum borrow count is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_MaxBorrowCount")]
  public static extern uint BorrowItem_MaxBorrowCount(HandleRef jarg1);

  /// <summary>
  /// The maximum borrow period is a uint, the same type as TransferOptionParamSet_MaxBorrowPeriod.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_MaxBorrowPeriod")]
  public static extern uint BorrowItem_MaxBorrowPeriod(HandleRef jarg1);

  /// <summary>
  /// The server ID is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItem_ServerId")]
  public static extern IntPtr BorrowItem_ServerId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_SWIGUpcast")]
  public static extern IntPtr BorrowItemParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowItemParamSet")]
  public static extern void delete_BorrowItemParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_GetClassType")]
  public static extern int BorrowItemParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_CopyProtSystemClient")]
  public static extern int BorrowItemParamSet_CopyProtSystemClient(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_FirmCodeClient")]
  public static extern uint BorrowItemParamSet_FirmCodeClient(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_ProductCodeClient")]
  public static extern uint BorrowItemParamSet_ProductCodeClient(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_FeatureMapClient")]
  public static extern uint BorrowItemParamSet_FeatureMapClient(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_MaxBorrowCount")]
  public static extern uint BorrowItemParamSet_MaxBorrowCount(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_MaxBorrowPeriod")]
  public static extern uint BorrowItemParamSet_MaxBorrowPeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSet_ServerId")]
  public static extern IntPtr BorrowItemParamSet_ServerId(HandleRef jarg1);

  /// <summary>
  /// Upcast for the table of borrow item parameter sets.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSetTable_SWIGUpcast")]
  public static extern IntPtr BorrowItemParamSetTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowItemParamSetTable")]
  public static extern void delete_BorrowItemParamSetTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSetTable_GetClassType")]
  public static extern int BorrowItemParamSetTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int position and returns a pointer to the entry at that position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSetTable_At")]
  public static extern IntPtr BorrowItemParamSetTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// IsEmpty, IsFull and Size give the bounds a caller needs before indexing with At.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSetTable_IsEmpty")]
  public static extern bool BorrowItemParamSetTable_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL that reports whether the table is full.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSetTable_IsFull")]
  public static extern bool BorrowItemParamSetTable_IsFull(HandleRef jarg1);

  /// <summary>
  /// The entry count as an int, the same type that At takes as its index.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemParamSetTable_Size")]
  public static extern int BorrowItemParamSetTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemTable_SWIGUpcast")]
  public static extern IntPtr BorrowItemTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowItemTable")]
  public static extern void delete_BorrowItemTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemTable_GetClassType")]
  public static extern int BorrowItemTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns the borrow item at the int position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemTable_At")]
  public static extern IntPtr BorrowItemTable_At(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemTable_IsEmpty")]
  public static extern bool BorrowItemTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemTable_IsFull")]
  public static extern bool BorrowItemTable_IsFull(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowItemTable_Size")]
  public static extern int BorrowItemTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerConfigParamSet_SWIGUpcast")]
  public static extern IntPtr BorrowServerConfigParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowServerConfigParamSet")]
  public static extern void delete_BorrowServerConfigParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerConfigParamSet_GetClassType")]
  public static extern int BorrowServerConfigParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns the table object as a pointer. Its entries are then read through the
  /// BorrowItemParamSetTable bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerConfigParamSet_BorrowItemParameterSets")]
  public static extern IntPtr BorrowServerConfigParamSet_BorrowItemParameterSets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerConfigPio_SWIGUpcast")]
  public static extern IntPtr BorrowServerConfigPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowServerConfigPio")]
  public static extern void delete_BorrowServerConfigPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerConfigPio_GetClassType")]
  public static extern int BorrowServerConfigPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns the borrow item table as a pointer. Its entries are read through the BorrowItemTable
  /// bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerConfigPio_BorrowItems")]
  public static extern IntPtr BorrowServerConfigPio_BorrowItems(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerInternalParamSet_SWIGUpcast")]
  public static extern IntPtr BorrowServerInternalParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowServerInternalParamSet")]
  public static extern void delete_BorrowServerInternalParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerInternalParamSet_GetClassType")]
  public static extern int BorrowServerInternalParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerInternalPio_SWIGUpcast")]
  public static extern IntPtr BorrowServerInternalPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowServerInternalPio")]
  public static extern void delete_BorrowServerInternalPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerInternalPio_GetClassType")]
  public static extern int BorrowServerInternalPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The size is returned as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerInternalPio_Size")]
  public static extern int BorrowServerInternalPio_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerManagementParamSet_SWIGUpcast")]
  public static extern IntPtr BorrowServerManagementParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowServerManagementParamSet")]
  public static extern void delete_BorrowServerManagementParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerManagementParamSet_GetClassType")]
  public static extern int BorrowServerManagementParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerManagementPio_SWIGUpcast")]
  public static extern IntPtr BorrowServerManagementPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_BorrowServerManagementPio")]
  public static extern void delete_BorrowServerManagementPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerManagementPio_GetClassType")]
  public static extern int BorrowServerManagementPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The borrow count is unsigned.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_BorrowServerManagementPio_BorrowCount")]
  public static extern uint BorrowServerManagementPio_BorrowCount(HandleRef jarg1);

  /// <summary>
  /// Upcast for CmActControl.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_SWIGUpcast")]
  public static extern IntPtr CmActControl_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActControl")]
  public static extern void delete_CmActControl(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_GetClassType")]
  public static extern int CmActControl_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes a uint and three object handles. All four HandleRefs keep their wrappers alive until the
  /// call returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_CalculateActivationKey")]
  public static extern int CmActControl_CalculateActivationKey(HandleRef jarg1, uint jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5);

  /// <summary>
  /// The two out parameters are written by the native side and appear as a ushort and a uint, the
  /// same types as a box's MaskCode and SerialCode. Their values are only meaningful as the native
  /// result allows.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_SplitActivationCode")]
  public static extern int CmActControl_SplitActivationCode(HandleRef jarg1, HandleRef jarg2, out ushort jarg3, out uint jarg4);

  /// <summary>
  /// Reads three handles and writes two uint out values. The caller must declare them with out, and
  /// the marshaller copies them back after the call.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_SplitInstallationId")]
  public static extern int CmActControl_SplitInstallationId(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, out uint jarg4, out uint jarg5);

  /// <summary>
  /// The box memory comes back as a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_BoxMemory")]
  public static extern IntPtr CmActControl_BoxMemory(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result. It is the check a caller can make before reading BoxMemory.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_IsBoxMemoryAvailable")]
  public static extern bool CmActControl_IsBoxMemoryAvailable(HandleRef jarg1);

  /// <summary>
  /// The mode is returned as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActControl_Mode")]
  public static extern int CmActControl_Mode(HandleRef jarg1);

  /// <summary>
  /// Releases a CmActFileInfo object.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActFileInfo")]
  public static extern void delete_CmActFileInfo(HandleRef jarg1);

  /// <summary>
  /// Clone of the file info. The caller wraps the returned pointer separately.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_Clone")]
  public static extern IntPtr CmActFileInfo_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActFileInfo__SWIG_0")]
  public static extern IntPtr new_CmActFileInfo__SWIG_0();

  /// <summary>
  /// __SWIG_1, __SWIG_2 and __SWIG_3 all take one HandleRef. Only the extern the wrapper picks
  /// decides which native constructor runs.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActFileInfo__SWIG_1")]
  public static extern IntPtr new_CmActFileInfo__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The second single-handle constructor overload, chosen only by its name.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActFileInfo__SWIG_2")]
  public static extern IntPtr new_CmActFileInfo__SWIG_2(HandleRef jarg1);

  /// <summary>
  /// The third single-handle constructor overload. Calling the wrong one of these three compiles
  /// without any warning.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActFileInfo__SWIG_3")]
  public static extern IntPtr new_CmActFileInfo__SWIG_3(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_IsCmActFile")]
  public static extern bool CmActFileInfo_IsCmActFile(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_IsVirtualMachineDetected")]
  public static extern bool CmActFileInfo_IsVirtualMachineDetected(HandleRef jarg1);

  /// <summary>
  /// The file name is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_FileName")]
  public static extern IntPtr CmActFileInfo_FileName(HandleRef jarg1);

  /// <summary>
  /// The file type is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_FileType")]
  public static extern int CmActFileInfo_FileType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_FirmCode")]
  public static extern uint CmActFileInfo_FirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_HostInfo")]
  public static extern IntPtr CmActFileInfo_HostInfo(HandleRef jarg1);

  /// <summary>
  /// The license options are a uint bit value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_LicenseOptions")]
  public static extern uint CmActFileInfo_LicenseOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_LicensorInfo")]
  public static extern IntPtr CmActFileInfo_LicensorInfo(HandleRef jarg1);

  /// <summary>
  /// The mask code is a ushort, the same width as the other mask codes in this class.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_MaskCode")]
  public static extern ushort CmActFileInfo_MaskCode(HandleRef jarg1);

  /// <summary>
  /// Returned as an int. The PlatformId enum is cast from this native int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_Platform")]
  public static extern int CmActFileInfo_Platform(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_PluginName")]
  public static extern IntPtr CmActFileInfo_PluginName(HandleRef jarg1);

  /// <summary>
  /// Returns the product description table as a pointer. Its entries are read with the
  /// CmActProductDescriptionTable bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_ProductDescriptions")]
  public static extern IntPtr CmActFileInfo_ProductDescriptions(HandleRef jarg1);

  /// <summary>
  /// The major product ID is a native object pointer, while ProductIdMinor is a plain uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_ProductIdMajor")]
  public static extern IntPtr CmActFileInfo_ProductIdMajor(HandleRef jarg1);

  /// <summary>
  /// The minor product ID is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_ProductIdMinor")]
  public static extern uint CmActFileInfo_ProductIdMinor(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_ProductName")]
  public static extern IntPtr CmActFileInfo_ProductName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_SerialCode")]
  public static extern uint CmActFileInfo_SerialCode(HandleRef jarg1);

  /// <summary>
  /// The name hash is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_SmartBindNameHash")]
  public static extern IntPtr CmActFileInfo_SmartBindNameHash(HandleRef jarg1);

  /// <summary>
  /// The status is a uint here, while the StatusPio bindings return an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_Status")]
  public static extern uint CmActFileInfo_Status(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_Generation")]
  public static extern uint CmActFileInfo_Generation(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_ProductSerialNumber")]
  public static extern IntPtr CmActFileInfo_ProductSerialNumber(HandleRef jarg1);

  /// <summary>
  /// Reads the native error code as an int. LastErrorText gives the matching text as an object
  /// pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_LastErrorCode")]
  public static extern int CmActFileInfo_LastErrorCode(HandleRef jarg1);

  /// <summary>
  /// The error text is a native object pointer, not a managed string.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_LastErrorText")]
  public static extern IntPtr CmActFileInfo_LastErrorText(HandleRef jarg1);

  /// <summary>
  /// Takes the file as another object's handle and returns the native int result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_SetFile")]
  public static extern int CmActFileInfo_SetFile(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Loads the data from another object's handle and returns the native int result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFileInfo_SetData")]
  public static extern int CmActFileInfo_SetData(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_SWIGUpcast")]
  public static extern IntPtr CmActFilePropertySet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActFilePropertySet")]
  public static extern void delete_CmActFilePropertySet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_GetClassType")]
  public static extern int CmActFilePropertySet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_IsVirtualMachineDetected")]
  public static extern bool CmActFilePropertySet_IsVirtualMachineDetected(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_HostInfo")]
  public static extern IntPtr CmActFilePropertySet_HostInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_LicenseOptions")]
  public static extern uint CmActFilePropertySet_LicenseOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_LicensorInfo")]
  public static extern IntPtr CmActFilePropertySet_LicensorInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_Platform")]
  public static extern int CmActFilePropertySet_Platform(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_PluginName")]
  public static extern IntPtr CmActFilePropertySet_PluginName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_ProductDescriptions")]
  public static extern IntPtr CmActFilePropertySet_ProductDescriptions(HandleRef jarg1);

  /// <summary>
  /// The CmAct ID is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_CmActId")]
  public static extern IntPtr CmActFilePropertySet_CmActId(HandleRef jarg1);

  /// <summary>
  /// The telephone ID is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_TelephoneId")]
  public static extern uint CmActFilePropertySet_TelephoneId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_ProductName")]
  public static extern IntPtr CmActFilePropertySet_ProductName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_SmartBindNameHash")]
  public static extern IntPtr CmActFilePropertySet_SmartBindNameHash(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_Status")]
  public static extern uint CmActFilePropertySet_Status(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_Generation")]
  public static extern uint CmActFilePropertySet_Generation(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActFilePropertySet_ProductSerialNumber")]
  public static extern IntPtr CmActFilePropertySet_ProductSerialNumber(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActHostInfo_SWIGUpcast")]
  public static extern IntPtr CmActHostInfo_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActHostInfo")]
  public static extern void delete_CmActHostInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActHostInfo_GetClassType")]
  public static extern int CmActHostInfo_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The fingerprint is a pointer that can be read through the HostInfoFingerPrint bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActHostInfo_FingerPrint")]
  public static extern IntPtr CmActHostInfo_FingerPrint(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActHostInfo_Name")]
  public static extern IntPtr CmActHostInfo_Name(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_SWIGUpcast")]
  public static extern IntPtr CmActIdList_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActIdList")]
  public static extern void delete_CmActIdList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_GetClassType")]
  public static extern int CmActIdList_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int index and returns the entry at that position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_At")]
  public static extern IntPtr CmActIdList_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Checks an entry passed by handle against the list and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_IsMatchedByEntry")]
  public static extern bool CmActIdList_IsMatchedByEntry(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_IsEmpty")]
  public static extern bool CmActIdList_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_IsFull")]
  public static extern bool CmActIdList_IsFull(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActIdList_Size")]
  public static extern int CmActIdList_Size(HandleRef jarg1);

  /// <summary>
  /// Releases a CmActParamSet.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActParamSet")]
  public static extern void delete_CmActParamSet(HandleRef jarg1);

  /// <summary>
  /// Clone of the CmAct parameter set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_Clone")]
  public static extern IntPtr CmActParamSet_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActParamSet__SWIG_0")]
  public static extern IntPtr new_CmActParamSet__SWIG_0();

  /// <summary>
  /// The constructor overload that takes a single int, passed by value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActParamSet__SWIG_1")]
  public static extern IntPtr new_CmActParamSet__SWIG_1(int jarg1);

  /// <summary>
  /// The constructor overload that copies from another object's handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmActParamSet__SWIG_2")]
  public static extern IntPtr new_CmActParamSet__SWIG_2(HandleRef jarg1);

  /// <summary>
  /// Returns the list of allowed CmAct IDs as a pointer, readable through the CmActIdList bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_AllowedCmActIds")]
  public static extern IntPtr CmActParamSet_AllowedCmActIds(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ApplicationName")]
  public static extern IntPtr CmActParamSet_ApplicationName(HandleRef jarg1);

  /// <summary>
  /// The application version parts come back as four separate ints through this and the three
  /// getters that follow.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ApplicationMajorVersion")]
  public static extern int CmActParamSet_ApplicationMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ApplicationMinorVersion")]
  public static extern int CmActParamSet_ApplicationMinorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ApplicationBuildVersion")]
  public static extern int CmActParamSet_ApplicationBuildVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ApplicationRevision")]
  public static extern int CmActParamSet_ApplicationRevision(HandleRef jarg1);

  /// <summary>
  /// The binding flags are a uint bit value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_BindingFlags")]
  public static extern uint CmActParamSet_BindingFlags(HandleRef jarg1);

  /// <summary>
  /// The binding value is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_BindingValue")]
  public static extern IntPtr CmActParamSet_BindingValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_DeviceId")]
  public static extern IntPtr CmActParamSet_DeviceId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_FirmCode")]
  public static extern uint CmActParamSet_FirmCode(HandleRef jarg1);

  /// <summary>
  /// The last native error code, as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_LastErrorCode")]
  public static extern int CmActParamSet_LastErrorCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_LastErrorText")]
  public static extern IntPtr CmActParamSet_LastErrorText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_LicenseOptions")]
  public static extern uint CmActParamSet_LicenseOptions(HandleRef jarg1);

  /// <summary>
  /// The minimum runtime version comes back as four ints: major, minor, build and revision.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_MinCmRuntimeMajorVersion")]
  public static extern int CmActParamSet_MinCmRuntimeMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_MinCmRuntimeMinorVersion")]
  public static extern int CmActParamSet_MinCmRuntimeMinorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_MinCmRuntimeBuildVersion")]
  public static extern int CmActParamSet_MinCmRuntimeBuildVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_MinCmRuntimeRevision")]
  public static extern int CmActParamSet_MinCmRuntimeRevision(HandleRef jarg1);

  /// <summary>
  /// The mode is an int, the type SetMode accepts.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_Mode")]
  public static extern int CmActParamSet_Mode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_NewGeneration")]
  public static extern uint CmActParamSet_NewGeneration(HandleRef jarg1);

  /// <summary>
  /// The number of required features is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_NumberOfRequiredFeatures")]
  public static extern int CmActParamSet_NumberOfRequiredFeatures(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_OldGeneration")]
  public static extern uint CmActParamSet_OldGeneration(HandleRef jarg1);

  /// <summary>
  /// The permitted platforms are a uint bit value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_PermittedPlatforms")]
  public static extern uint CmActParamSet_PermittedPlatforms(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_PluginName")]
  public static extern IntPtr CmActParamSet_PluginName(HandleRef jarg1);

  /// <summary>
  /// The preferred activation method is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_PreferredActivationMethod")]
  public static extern int CmActParamSet_PreferredActivationMethod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ProductDescriptions")]
  public static extern IntPtr CmActParamSet_ProductDescriptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ProductIdMajor")]
  public static extern IntPtr CmActParamSet_ProductIdMajor(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ProductIdMinor")]
  public static extern uint CmActParamSet_ProductIdMinor(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ProductName")]
  public static extern IntPtr CmActParamSet_ProductName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ProductNameExt")]
  public static extern IntPtr CmActParamSet_ProductNameExt(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ProgrammingOptions")]
  public static extern uint CmActParamSet_ProgrammingOptions(HandleRef jarg1);

  /// <summary>
  /// The SmartBind heuristic is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SmartBindHeuristic")]
  public static extern int CmActParamSet_SmartBindHeuristic(HandleRef jarg1);

  /// <summary>
  /// The tolerance level is an int. SmartBindToleranceLevelId is passed to its setter as its int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SmartBindToleranceLevel")]
  public static extern int CmActParamSet_SmartBindToleranceLevel(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_VendorEMail")]
  public static extern IntPtr CmActParamSet_VendorEMail(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_VendorName")]
  public static extern IntPtr CmActParamSet_VendorName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_VendorPhone")]
  public static extern IntPtr CmActParamSet_VendorPhone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_VendorWebPortal")]
  public static extern IntPtr CmActParamSet_VendorWebPortal(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_VendorWebService")]
  public static extern IntPtr CmActParamSet_VendorWebService(HandleRef jarg1);

  /// <summary>
  /// Adds an ID passed by handle and returns the native int result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_AddAllowedCmActId")]
  public static extern int CmActParamSet_AddAllowedCmActId(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes two uints, the same types that CmActProductDescription_ProductCode and FeatureMap
  /// return.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_AddProductDescription")]
  public static extern int CmActParamSet_AddProductDescription(HandleRef jarg1, uint jarg2, uint jarg3);

  /// <summary>
  /// Takes the same two uints as AddProductDescription.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_RemoveProductDescription")]
  public static extern int CmActParamSet_RemoveProductDescription(HandleRef jarg1, uint jarg2, uint jarg3);

  /// <summary>
  /// The name is passed as a handle to a native object, not as a managed string.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetApplicationName")]
  public static extern int CmActParamSet_SetApplicationName(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Four ints, one for each of the getters ApplicationMajorVersion, ApplicationMinorVersion,
  /// ApplicationBuildVersion and ApplicationRevision.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetApplicationVersion")]
  public static extern int CmActParamSet_SetApplicationVersion(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5);

  /// <summary>
  /// The SmartBind heuristic is passed as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetSmartBindHeuristic")]
  public static extern int CmActParamSet_SetSmartBindHeuristic(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Receives the SmartBindToleranceLevelId value as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetSmartBindToleranceLevel")]
  public static extern int CmActParamSet_SetSmartBindToleranceLevel(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The binding flags are passed as a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetBindingFlags")]
  public static extern int CmActParamSet_SetBindingFlags(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetBindingValue")]
  public static extern int CmActParamSet_SetBindingValue(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetDeviceId")]
  public static extern int CmActParamSet_SetDeviceId(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetFirmCode")]
  public static extern int CmActParamSet_SetFirmCode(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetLicenseOptions")]
  public static extern int CmActParamSet_SetLicenseOptions(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// The four-int overload, with one value for each MinCmRuntime getter.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetMinCmRuntimeVersion__SWIG_0")]
  public static extern int CmActParamSet_SetMinCmRuntimeVersion__SWIG_0(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5);

  /// <summary>
  /// The three-int overload, for callers that pass three version parts.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetMinCmRuntimeVersion__SWIG_1")]
  public static extern int CmActParamSet_SetMinCmRuntimeVersion__SWIG_1(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  /// <summary>
  /// The two-int overload, the shortest of the three.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetMinCmRuntimeVersion__SWIG_2")]
  public static extern int CmActParamSet_SetMinCmRuntimeVersion__SWIG_2(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// The mode is passed as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetMode")]
  public static extern int CmActParamSet_SetMode(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The generation numbers are uint, like the NewGeneration and OldGeneration getters.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetNewGeneration")]
  public static extern int CmActParamSet_SetNewGeneration(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetNumberOfRequiredFeatures")]
  public static extern int CmActParamSet_SetNumberOfRequiredFeatures(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetOldGeneration")]
  public static extern int CmActParamSet_SetOldGeneration(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// The permitted platforms are passed as a uint bit value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetPermittedPlatforms")]
  public static extern int CmActParamSet_SetPermittedPlatforms(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetPluginName")]
  public static extern int CmActParamSet_SetPluginName(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The activation method is passed as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetPreferredActivationMethod")]
  public static extern int CmActParamSet_SetPreferredActivationMethod(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The major product ID is passed as an object handle, matching the pointer that ProductIdMajor
  /// returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetProductIdMajor")]
  public static extern int CmActParamSet_SetProductIdMajor(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetProductIdMinor")]
  public static extern int CmActParamSet_SetProductIdMinor(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetProductName")]
  public static extern int CmActParamSet_SetProductName(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetProductNameExt")]
  public static extern int CmActParamSet_SetProductNameExt(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetProgrammingOptions")]
  public static extern int CmActParamSet_SetProgrammingOptions(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetVendorEMail")]
  public static extern int CmActParamSet_SetVendorEMail(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetVendorName")]
  public static extern int CmActParamSet_SetVendorName(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetVendorPhone")]
  public static extern int CmActParamSet_SetVendorPhone(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetVendorWebPortal")]
  public static extern int CmActParamSet_SetVendorWebPortal(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_SetVendorWebService")]
  public static extern int CmActParamSet_SetVendorWebService(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes an int parameter selector and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_IsParameterSet")]
  public static extern bool CmActParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Resets only the parameter that the int selects.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_ResetParameter")]
  public static extern void CmActParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Resets the whole parameter set.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActParamSet_Reset")]
  public static extern void CmActParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescription_SWIGUpcast")]
  public static extern IntPtr CmActProductDescription_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActProductDescription")]
  public static extern void delete_CmActProductDescription(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescription_GetClassType")]
  public static extern int CmActProductDescription_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The feature map is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescription_FeatureMap")]
  public static extern uint CmActProductDescription_FeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescription_ProductCode")]
  public static extern uint CmActProductDescription_ProductCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_SWIGUpcast")]
  public static extern IntPtr CmActProductDescriptionTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmActProductDescriptionTable")]
  public static extern void delete_CmActProductDescriptionTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_GetClassType")]
  public static extern int CmActProductDescriptionTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The At__SWIG_0 overload takes just an int index.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_At__SWIG_0")]
  public static extern IntPtr CmActProductDescriptionTable_At__SWIG_0(HandleRef jarg1, int jarg2);

  /// <summary>
  /// This At overload adds a uint before the int index.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_At__SWIG_1")]
  public static extern IntPtr CmActProductDescriptionTable_At__SWIG_1(HandleRef jarg1, uint jarg2, int jarg3);

  /// <summary>
  /// Counts the entries that match the uint key.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_Count")]
  public static extern int CmActProductDescriptionTable_Count(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Finds an entry by two uints, the same pair that CmActParamSet_AddProductDescription takes.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_Find")]
  public static extern IntPtr CmActProductDescriptionTable_Find(HandleRef jarg1, uint jarg2, uint jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_IsEmpty")]
  public static extern bool CmActProductDescriptionTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_IsFull")]
  public static extern bool CmActProductDescriptionTable_IsFull(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmActProductDescriptionTable_Size")]
  public static extern int CmActProductDescriptionTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SWIGUpcast")]
  public static extern IntPtr CmBox_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmBox")]
  public static extern void delete_CmBox(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_GetClassType")]
  public static extern int CmBox_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The box name is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_Name")]
  public static extern IntPtr CmBox_Name(HandleRef jarg1);

  /// <summary>
  /// The box key ID is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_BoxKeyId")]
  public static extern int CmBox_BoxKeyId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_UserKeyId")]
  public static extern int CmBox_UserKeyId(HandleRef jarg1);

  /// <summary>
  /// The mask code is 16 bits, and CmBoxTable_Find takes a ushort of the same type.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_MaskCode")]
  public static extern ushort CmBox_MaskCode(HandleRef jarg1);

  /// <summary>
  /// The serial code is 32 bits. It pairs with MaskCode as the ushort and uint arguments of
  /// CmBoxTable_Find and of the box programmer bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SerialCode")]
  public static extern uint CmBox_SerialCode(HandleRef jarg1);

  /// <summary>
  /// The firmware version comes back as major and minor ints through this and the next getter.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FirmwareMajorVersion")]
  public static extern int CmBox_FirmwareMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FirmwareMinorVersion")]
  public static extern int CmBox_FirmwareMinorVersion(HandleRef jarg1);

  /// <summary>
  /// The public key is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_BoxPublicKey")]
  public static extern IntPtr CmBox_BoxPublicKey(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SerialPublicKey")]
  public static extern IntPtr CmBox_SerialPublicKey(HandleRef jarg1);

  /// <summary>
  /// The hardware identifier is a pointer that can be read with the HardwareId bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_HardwareIdentifier")]
  public static extern IntPtr CmBox_HardwareIdentifier(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_CtsbFirmCode")]
  public static extern uint CmBox_CtsbFirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FsbFirmCode")]
  public static extern uint CmBox_FsbFirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_OemId")]
  public static extern uint CmBox_OemId(HandleRef jarg1);

  /// <summary>
  /// The box clock time is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_BoxClockTime")]
  public static extern IntPtr CmBox_BoxClockTime(HandleRef jarg1);

  /// <summary>
  /// The certified time is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_CertifiedTime")]
  public static extern IntPtr CmBox_CertifiedTime(HandleRef jarg1);

  /// <summary>
  /// The system time is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SystemTime")]
  public static extern IntPtr CmBox_SystemTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_ChipIdOnWafer")]
  public static extern int CmBox_ChipIdOnWafer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_ChipType")]
  public static extern int CmBox_ChipType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_DowngradeCount")]
  public static extern int CmBox_DowngradeCount(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FactoryId")]
  public static extern int CmBox_FactoryId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FirmwareBuild")]
  public static extern uint CmBox_FirmwareBuild(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FirmwareBuildTop")]
  public static extern uint CmBox_FirmwareBuildTop(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_LotNumber")]
  public static extern int CmBox_LotNumber(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_ProductionYear")]
  public static extern int CmBox_ProductionYear(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SiliconRevision")]
  public static extern int CmBox_SiliconRevision(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_WaferId")]
  public static extern int CmBox_WaferId(HandleRef jarg1);

  /// <summary>
  /// The memory sizes are ints: free, used and total.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FreeMemorySize")]
  public static extern int CmBox_FreeMemorySize(HandleRef jarg1);

  /// <summary>
  /// The used memory size, as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_UsedMemorySize")]
  public static extern int CmBox_UsedMemorySize(HandleRef jarg1);

  /// <summary>
  /// The total memory size, as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_TotalMemorySize")]
  public static extern int CmBox_TotalMemorySize(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FlashMajorVersion")]
  public static extern int CmBox_FlashMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FlashMinorVersion")]
  public static extern int CmBox_FlashMinorVersion(HandleRef jarg1);

  /// <summary>
  /// The flash size is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FlashSize")]
  public static extern uint CmBox_FlashSize(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_DeviceType")]
  public static extern int CmBox_DeviceType(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_HasFlash")]
  public static extern bool CmBox_HasFlash(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_IsCtsb")]
  public static extern bool CmBox_IsCtsb(HandleRef jarg1);

  /// <summary>
  /// The IsFsb overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_IsFsb__SWIG_0")]
  public static extern bool CmBox_IsFsb__SWIG_0(HandleRef jarg1);

  /// <summary>
  /// The IsFsb overload that adds a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_IsFsb__SWIG_1")]
  public static extern bool CmBox_IsFsb__SWIG_1(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes an int selector for the property and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_IsPropertyAvailable")]
  public static extern bool CmBox_IsPropertyAvailable(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_Supports32BitUnitCounter")]
  public static extern bool CmBox_Supports32BitUnitCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsBlurryBox")]
  public static extern bool CmBox_SupportsBlurryBox(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsEnablingByFirmKey")]
  public static extern bool CmBox_SupportsEnablingByFirmKey(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsLedAccess")]
  public static extern bool CmBox_SupportsLedAccess(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsLicenseBorrowing")]
  public static extern bool CmBox_SupportsLicenseBorrowing(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsMaintenancePeriod")]
  public static extern bool CmBox_SupportsMaintenancePeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsProductItemIndex")]
  public static extern bool CmBox_SupportsProductItemIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsTempEnablingForFirmItems")]
  public static extern bool CmBox_SupportsTempEnablingForFirmItems(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsUniversalData")]
  public static extern bool CmBox_SupportsUniversalData(HandleRef jarg1);

  /// <summary>
  /// Takes an int selector for the content type and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsUniversalDataContentType")]
  public static extern bool CmBox_SupportsUniversalDataContentType(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsUniversalDataUpdate")]
  public static extern bool CmBox_SupportsUniversalDataUpdate(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsUniversalLicenses")]
  public static extern bool CmBox_SupportsUniversalLicenses(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_SupportsUsagePeriod")]
  public static extern bool CmBox_SupportsUsagePeriod(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_IsGreenLedOn")]
  public static extern bool CmBox_IsGreenLedOn(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_IsRedLedOn")]
  public static extern bool CmBox_IsRedLedOn(HandleRef jarg1);

  /// <summary>
  /// Returns the firm item table as a pointer, readable through the FirmItemTable bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_FirmItems")]
  public static extern IntPtr CmBox_FirmItems(HandleRef jarg1);

  /// <summary>
  /// Returns a single firm item as a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBox_ImplicitFirmItem")]
  public static extern IntPtr CmBox_ImplicitFirmItem(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_SWIGUpcast")]
  public static extern IntPtr CmBoxProgrammer_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmBoxProgrammer")]
  public static extern void delete_CmBoxProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_GetClassType")]
  public static extern int CmBoxProgrammer_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The box is given as a ushort and uint pair, the types of MaskCode and SerialCode, followed by
  /// the new name as a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_ChangeBoxName")]
  public static extern int CmBoxProgrammer_ChangeBoxName(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4);

  /// <summary>
  /// The box pair is followed by two object handles.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_ChangeBoxPassword")]
  public static extern int CmBoxProgrammer_ChangeBoxPassword(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4, HandleRef jarg5);

  /// <summary>
  /// The box pair is followed by a ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_ChangeLedStatus")]
  public static extern int CmBoxProgrammer_ChangeLedStatus(HandleRef jarg1, ushort jarg2, uint jarg3, ushort jarg4);

  /// <summary>
  /// The CreateRemoteContext overloads come in pairs: __SWIG_0 and __SWIG_1, __SWIG_2 and __SWIG_3,
  /// __SWIG_4 and __SWIG_5. In each pair the first adds a trailing bool that the second lacks.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_CreateRemoteContext__SWIG_0")]
  public static extern int CmBoxProgrammer_CreateRemoteContext__SWIG_0(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, HandleRef jarg5, bool jarg6);

  /// <summary>
  /// The same as __SWIG_0 without the trailing bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_CreateRemoteContext__SWIG_1")]
  public static extern int CmBoxProgrammer_CreateRemoteContext__SWIG_1(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, HandleRef jarg5);

  /// <summary>
  /// After the box pair come a handle, an int and another handle, followed by a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_CreateRemoteContext__SWIG_2")]
  public static extern int CmBoxProgrammer_CreateRemoteContext__SWIG_2(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4, int jarg5, HandleRef jarg6, bool jarg7);

  /// <summary>
  /// The same as __SWIG_2 without the trailing bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_CreateRemoteContext__SWIG_3")]
  public static extern int CmBoxProgrammer_CreateRemoteContext__SWIG_3(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4, int jarg5, HandleRef jarg6);

  /// <summary>
  /// After the box pair come two handles and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_CreateRemoteContext__SWIG_4")]
  public static extern int CmBoxProgrammer_CreateRemoteContext__SWIG_4(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4, HandleRef jarg5, bool jarg6);

  /// <summary>
  /// The same as __SWIG_4 without the trailing bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_CreateRemoteContext__SWIG_5")]
  public static extern int CmBoxProgrammer_CreateRemoteContext__SWIG_5(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4, HandleRef jarg5);

  /// <summary>
  /// The box pair is followed by one object handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_ExecuteRemoteUpdate")]
  public static extern int CmBoxProgrammer_ExecuteRemoteUpdate(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4);

  /// <summary>
  /// Takes two object handles and no box pair.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxProgrammer_MergeUpdates")]
  public static extern int CmBoxProgrammer_MergeUpdates(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxTable_SWIGUpcast")]
  public static extern IntPtr CmBoxTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmBoxTable")]
  public static extern void delete_CmBoxTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxTable_GetClassType")]
  public static extern int CmBoxTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int position and returns the box at that position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxTable_At")]
  public static extern IntPtr CmBoxTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Looks up a box by the same ushort and uint pair that CmBox_MaskCode and SerialCode return.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxTable_Find")]
  public static extern IntPtr CmBoxTable_Find(HandleRef jarg1, ushort jarg2, uint jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxTable_IsEmpty")]
  public static extern bool CmBoxTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmBoxTable_Size")]
  public static extern int CmBoxTable_Size(HandleRef jarg1);

  /// <summary>
  /// Releases a CmByteArray.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmByteArray")]
  public static extern void delete_CmByteArray(HandleRef jarg1);

  /// <summary>
  /// Clone of the byte array.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_Clone")]
  public static extern IntPtr CmByteArray_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmByteArray__SWIG_0")]
  public static extern IntPtr new_CmByteArray__SWIG_0();

  /// <summary>
  /// Constructor overload that takes another object's handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmByteArray__SWIG_1")]
  public static extern IntPtr new_CmByteArray__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Returns one byte at the int position as a managed byte, not as a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_At__SWIG_0")]
  public static extern byte CmByteArray_At__SWIG_0(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Clear returns nothing.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_Clear")]
  public static extern void CmByteArray_Clear(HandleRef jarg1);

  /// <summary>
  /// Compares with another array passed by handle and returns an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_Compare")]
  public static extern int CmByteArray_Compare(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns a bare pointer to the native data. The memory stays owned by the native array.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_Data")]
  public static extern IntPtr CmByteArray_Data(HandleRef jarg1);

  /// <summary>
  /// Passes a second handle that receives the data. The call returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_GetData")]
  public static extern void CmByteArray_GetData(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_IsEmpty")]
  public static extern bool CmByteArray_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// Takes the new size as an int and returns the native int result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_Resize")]
  public static extern int CmByteArray_Resize(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a source handle and an int count.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_SetData__SWIG_0")]
  public static extern int CmByteArray_SetData__SWIG_0(HandleRef jarg1, HandleRef jarg2, int jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the count.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_SetData__SWIG_1")]
  public static extern int CmByteArray_SetData__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The size is an int, the same type as the indexes that At takes.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArray_Size")]
  public static extern int CmByteArray_Size(HandleRef jarg1);

  /// <summary>
  /// Releases a CmByteArrayList.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmByteArrayList")]
  public static extern void delete_CmByteArrayList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_Clone")]
  public static extern IntPtr CmByteArrayList_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmByteArrayList__SWIG_0")]
  public static extern IntPtr new_CmByteArrayList__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmByteArrayList__SWIG_1")]
  public static extern IntPtr new_CmByteArrayList__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Appends an array passed by handle. The call returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_Append")]
  public static extern void CmByteArrayList_Append(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns the entry at the int position as a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_At__SWIG_0")]
  public static extern IntPtr CmByteArrayList_At__SWIG_0(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_Clear")]
  public static extern void CmByteArrayList_Clear(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_IsEmpty")]
  public static extern bool CmByteArrayList_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// Takes the new size as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_Resize")]
  public static extern int CmByteArrayList_Resize(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmByteArrayList_Size")]
  public static extern int CmByteArrayList_Size(HandleRef jarg1);

  /// <summary>
  /// A delete binding for the native vector of bytes.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CMBYTEVector")]
  public static extern void delete_CMBYTEVector(HandleRef jarg1);

  /// <summary>
  /// Releases a CmDateTime.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmDateTime")]
  public static extern void delete_CmDateTime(HandleRef jarg1);

  /// <summary>
  /// Each date and time part, from year down to second, is a separate int getter.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmDateTime_Year")]
  public static extern int CmDateTime_Year(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmDateTime_Month")]
  public static extern int CmDateTime_Month(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmDateTime_Day")]
  public static extern int CmDateTime_Day(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmDateTime_Hour")]
  public static extern int CmDateTime_Hour(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmDateTime_Minute")]
  public static extern int CmDateTime_Minute(HandleRef jarg1);

  /// <summary>
  /// The last of the six int parts.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmDateTime_Second")]
  public static extern int CmDateTime_Second(HandleRef jarg1);

  /// <summary>
  /// Upcast for the enabling programmer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmEnablingProgrammer_SWIGUpcast")]
  public static extern IntPtr CmEnablingProgrammer_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Releases the enabling programmer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmEnablingProgrammer")]
  public static extern void delete_CmEnablingProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmFirmItemProgrammer_SWIGUpcast")]
  public static extern IntPtr CmFirmItemProgrammer_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmFirmItemProgrammer")]
  public static extern void delete_CmFirmItemProgrammer(HandleRef jarg1);

  /// <summary>
  /// Releases the native version-info object.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CMHIPVERSIONINFO")]
  public static extern void delete_CMHIPVERSIONINFO(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_SWIGUpcast")]
  public static extern IntPtr CmProductItemProgrammer_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmProductItemProgrammer")]
  public static extern void delete_CmProductItemProgrammer(HandleRef jarg1);

  /// <summary>
  /// The class type code of the product item programmer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_GetClassType")]
  public static extern int CmProductItemProgrammer_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The box pair is followed by two uints and a parameter-set handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_Add")]
  public static extern int CmProductItemProgrammer_Add(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, HandleRef jarg5);

  /// <summary>
  /// Update with a trailing bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_Update__SWIG_0")]
  public static extern int CmProductItemProgrammer_Update__SWIG_0(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, HandleRef jarg5, bool jarg6);

  /// <summary>
  /// The same as __SWIG_0 without the trailing bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_Update__SWIG_1")]
  public static extern int CmProductItemProgrammer_Update__SWIG_1(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, HandleRef jarg5);

  /// <summary>
  /// The box pair is followed by three uints and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_Delete__SWIG_0")]
  public static extern int CmProductItemProgrammer_Delete__SWIG_0(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, uint jarg5, int jarg6);

  /// <summary>
  /// The same as __SWIG_0 without the last int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_Delete__SWIG_1")]
  public static extern int CmProductItemProgrammer_Delete__SWIG_1(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, uint jarg5);

  /// <summary>
  /// Three uints and then a ushort, the type of an item reference.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_DeleteByItemReference")]
  public static extern int CmProductItemProgrammer_DeleteByItemReference(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, uint jarg5, ushort jarg6);

  /// <summary>
  /// Three uints, then a uint feature map and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_DeleteByFeatureMap")]
  public static extern int CmProductItemProgrammer_DeleteByFeatureMap(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, uint jarg5, uint jarg6, bool jarg7);

  /// <summary>
  /// Three uints, then an identifier passed as a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_DeleteByProductItemIdentifier")]
  public static extern int CmProductItemProgrammer_DeleteByProductItemIdentifier(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, uint jarg5, HandleRef jarg6);

  /// <summary>
  /// The box pair and two uints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_DeleteAll")]
  public static extern int CmProductItemProgrammer_DeleteAll(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4);

  /// <summary>
  /// Takes a uint and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmProductItemProgrammer_DecryptHiddenData")]
  public static extern int CmProductItemProgrammer_DecryptHiddenData(HandleRef jarg1, uint jarg2, HandleRef jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_SWIGUpcast")]
  public static extern IntPtr CmSecurity_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmSecurity")]
  public static extern void delete_CmSecurity(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_GetClassType")]
  public static extern int CmSecurity_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns the license profile table as a pointer, readable through the LicenseProfileTable
  /// bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_LicenseProfiles")]
  public static extern IntPtr CmSecurity_LicenseProfiles(HandleRef jarg1);

  /// <summary>
  /// Takes a uint and returns a pointer to the permissions object.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_LicenseTransferPermissions")]
  public static extern IntPtr CmSecurity_LicenseTransferPermissions(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// The access mode is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_LicenseAccessMode")]
  public static extern int CmSecurity_LicenseAccessMode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_NetworkAccessMode")]
  public static extern int CmSecurity_NetworkAccessMode(HandleRef jarg1);

  /// <summary>
  /// Each Can binding takes a uint and returns an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanAddFirmItem")]
  public static extern int CmSecurity_CanAddFirmItem(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanUpdateFirmItem")]
  public static extern int CmSecurity_CanUpdateFirmItem(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanDeleteFirmItem")]
  public static extern int CmSecurity_CanDeleteFirmItem(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanAddEnableBlock")]
  public static extern int CmSecurity_CanAddEnableBlock(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanUpdateEnableBlock")]
  public static extern int CmSecurity_CanUpdateEnableBlock(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanDeleteEnableBlock")]
  public static extern int CmSecurity_CanDeleteEnableBlock(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanAttachEnableBlock")]
  public static extern int CmSecurity_CanAttachEnableBlock(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanDetachEnableBlock")]
  public static extern int CmSecurity_CanDetachEnableBlock(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// The two-uint overload.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanAddProductItem__SWIG_0")]
  public static extern int CmSecurity_CanAddProductItem__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3);

  /// <summary>
  /// The one-uint overload.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanAddProductItem__SWIG_1")]
  public static extern int CmSecurity_CanAddProductItem__SWIG_1(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanUpdateProductItem__SWIG_0")]
  public static extern int CmSecurity_CanUpdateProductItem__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanUpdateProductItem__SWIG_1")]
  public static extern int CmSecurity_CanUpdateProductItem__SWIG_1(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanDeleteProductItem__SWIG_0")]
  public static extern int CmSecurity_CanDeleteProductItem__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanDeleteProductItem__SWIG_1")]
  public static extern int CmSecurity_CanDeleteProductItem__SWIG_1(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanValidateSignedList")]
  public static extern int CmSecurity_CanValidateSignedList(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanValidateFirmItemDeletion")]
  public static extern int CmSecurity_CanValidateFirmItemDeletion(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanUseCmActBindingToNothing")]
  public static extern int CmSecurity_CanUseCmActBindingToNothing(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanCreateCmActTrialLicenses")]
  public static extern int CmSecurity_CanCreateCmActTrialLicenses(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_CanCreateCmCloudContainer")]
  public static extern int CmSecurity_CanCreateCmCloudContainer(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes two object handles.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmSecurity_ValidateSignedLogFile")]
  public static extern int CmSecurity_ValidateSignedLogFile(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);

  /// <summary>
  /// Releases a CmString.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmString")]
  public static extern void delete_CmString(HandleRef jarg1);

  /// <summary>
  /// Clone of the string.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_Clone")]
  public static extern IntPtr CmString_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmString__SWIG_0")]
  public static extern IntPtr new_CmString__SWIG_0();

  /// <summary>
  /// The string is sent under the DllImport default CharSet.Ansi. The marshaller copies it into a
  /// temporary native buffer, so the native side must not keep that pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmString__SWIG_1")]
  public static extern IntPtr new_CmString__SWIG_1(string jarg1);

  /// <summary>
  /// Constructor overload that takes another object's handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_CmString__SWIG_3")]
  public static extern IntPtr new_CmString__SWIG_3(HandleRef jarg1);

  /// <summary>
  /// Clear returns nothing.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_Clear")]
  public static extern void CmString_Clear(HandleRef jarg1);

  /// <summary>
  /// Compares with another string passed by handle and returns an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_Compare")]
  public static extern int CmString_Compare(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The case-insensitive comparison, also returning an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_CompareNoCase")]
  public static extern int CmString_CompareNoCase(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The text is sent as ANSI together with an int count.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_FromAscii__SWIG_0")]
  public static extern int CmString_FromAscii__SWIG_0(HandleRef jarg1, string jarg2, int jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the count.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_FromAscii__SWIG_1")]
  public static extern int CmString_FromAscii__SWIG_1(HandleRef jarg1, string jarg2);

  /// <summary>
  /// The LPWStr attribute makes the marshaller send UTF-16 instead of the default ANSI.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_FromWCharArray__SWIG_0")]
  public static extern int CmString_FromWCharArray__SWIG_0(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2, int jarg3);

  /// <summary>
  /// UTF-16 text without a count.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_FromWCharArray__SWIG_1")]
  public static extern int CmString_FromWCharArray__SWIG_1(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

  /// <summary>
  /// The text is sent as ANSI, since no MarshalAs is given.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_FromStdString")]
  public static extern int CmString_FromStdString(HandleRef jarg1, string jarg2);

  /// <summary>
  /// The text is sent as UTF-16 through LPWStr.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_FromStdWString")]
  public static extern int CmString_FromStdWString(HandleRef jarg1, [MarshalAs(UnmanagedType.LPWStr)]string jarg2);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_IsEmpty")]
  public static extern bool CmString_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// The size is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_Size")]
  public static extern int CmString_Size(HandleRef jarg1);

  /// <summary>
  /// For a string return the interop marshaller copies the native text into a managed string and
  /// frees the native buffer with CoTaskMemFree. The native side therefore has to hand back memory
  /// allocated in a way that call can release.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_ToStdString")]
  public static extern string CmString_ToStdString(HandleRef jarg1);

  /// <summary>
  /// The same copy-and-free rule applies, but the LPWStr attribute reads the returned buffer as
  /// UTF-16.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmString_ToStdWString")]
  [return: MarshalAs(UnmanagedType.LPWStr)]
  public static extern string CmString_ToStdWString(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmTokenProgrammer_SWIGUpcast")]
  public static extern IntPtr CmTokenProgrammer_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CmTokenProgrammer")]
  public static extern void delete_CmTokenProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmTokenProgrammer_GetClassType")]
  public static extern int CmTokenProgrammer_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The box pair is followed by a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmTokenProgrammer_AddPkcs11TokenInfrastructure")]
  public static extern int CmTokenProgrammer_AddPkcs11TokenInfrastructure(HandleRef jarg1, ushort jarg2, uint jarg3, HandleRef jarg4);

  /// <summary>
  /// The box pair, a uint and a trailing bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmTokenProgrammer_DeletePkcs11TokenInfrastructure__SWIG_0")]
  public static extern int CmTokenProgrammer_DeletePkcs11TokenInfrastructure__SWIG_0(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4, bool jarg5);

  /// <summary>
  /// The same as __SWIG_0 without the bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmTokenProgrammer_DeletePkcs11TokenInfrastructure__SWIG_1")]
  public static extern int CmTokenProgrammer_DeletePkcs11TokenInfrastructure__SWIG_1(HandleRef jarg1, ushort jarg2, uint jarg3, uint jarg4);

  /// <summary>
  /// A delete binding for the native vector of unsigned values.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CMULONGVector")]
  public static extern void delete_CMULONGVector(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CustomerOwnedLicenseInfoParamSet_SWIGUpcast")]
  public static extern IntPtr CustomerOwnedLicenseInfoParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CustomerOwnedLicenseInfoParamSet")]
  public static extern void delete_CustomerOwnedLicenseInfoParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CustomerOwnedLicenseInfoPio_SWIGUpcast")]
  public static extern IntPtr CustomerOwnedLicenseInfoPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_CustomerOwnedLicenseInfoPio")]
  public static extern void delete_CustomerOwnedLicenseInfoPio(HandleRef jarg1);

  /// <summary>
  /// Releases an EccKeyParamSet.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_EccKeyParamSet")]
  public static extern void delete_EccKeyParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlock_SWIGUpcast")]
  public static extern IntPtr EnableBlock_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_EnableBlock")]
  public static extern void delete_EnableBlock(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_SWIGUpcast")]
  public static extern IntPtr EnableBlockTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_EnableBlockTable")]
  public static extern void delete_EnableBlockTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_GetClassType")]
  public static extern int EnableBlockTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_At")]
  public static extern IntPtr EnableBlockTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int key, the same type as the block indexes used elsewhere.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_Find")]
  public static extern IntPtr EnableBlockTable_Find(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_IsEmpty")]
  public static extern bool EnableBlockTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_IsFull")]
  public static extern bool EnableBlockTable_IsFull(HandleRef jarg1);

  /// <summary>
  /// Returns the next insertion position as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_NextInsertionPos")]
  public static extern int EnableBlockTable_NextInsertionPos(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableBlockTable_Size")]
  public static extern int EnableBlockTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_SWIGUpcast")]
  public static extern IntPtr EnableLookupEntry_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_EnableLookupEntry")]
  public static extern void delete_EnableLookupEntry(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_GetClassType")]
  public static extern int EnableLookupEntry_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The levels and the block index are ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_DisableLevel")]
  public static extern int EnableLookupEntry_DisableLevel(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_EnableLevel")]
  public static extern int EnableLookupEntry_EnableLevel(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_BlockIndex")]
  public static extern int EnableLookupEntry_BlockIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_IsRefToImplicitFirmItem")]
  public static extern bool EnableLookupEntry_IsRefToImplicitFirmItem(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupEntry_IsRequired")]
  public static extern bool EnableLookupEntry_IsRequired(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_SWIGUpcast")]
  public static extern IntPtr EnableLookupTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_EnableLookupTable")]
  public static extern void delete_EnableLookupTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_GetClassType")]
  public static extern int EnableLookupTable_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_At")]
  public static extern IntPtr EnableLookupTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The Find overload with an int key and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_Find__SWIG_0")]
  public static extern IntPtr EnableLookupTable_Find__SWIG_0(HandleRef jarg1, int jarg2, bool jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_Find__SWIG_1")]
  public static extern IntPtr EnableLookupTable_Find__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_IsEmpty")]
  public static extern bool EnableLookupTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_IsFull")]
  public static extern bool EnableLookupTable_IsFull(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnableLookupTable_Size")]
  public static extern int EnableLookupTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnablingAccessCodeParamSet_SWIGUpcast")]
  public static extern IntPtr EnablingAccessCodeParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_EnablingAccessCodeParamSet")]
  public static extern void delete_EnablingAccessCodeParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnablingAccessCodeParamSet_GetClassType")]
  public static extern int EnablingAccessCodeParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The data is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnablingAccessCodeParamSet_Data")]
  public static extern IntPtr EnablingAccessCodeParamSet_Data(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnablingAccessCodeParamSet_Password")]
  public static extern IntPtr EnablingAccessCodeParamSet_Password(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnablingAccessCodeParamSet_IsDataSet")]
  public static extern bool EnablingAccessCodeParamSet_IsDataSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_EnablingAccessCodeParamSet_IsPasswordSet")]
  public static extern bool EnablingAccessCodeParamSet_IsPasswordSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimeParamSet_SWIGUpcast")]
  public static extern IntPtr ExpirationTimeParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ExpirationTimeParamSet")]
  public static extern void delete_ExpirationTimeParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimeParamSet_GetClassType")]
  public static extern int ExpirationTimeParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The increment is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimeParamSet_Increment")]
  public static extern uint ExpirationTimeParamSet_Increment(HandleRef jarg1);

  /// <summary>
  /// The reference time is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimeParamSet_ReferenceTime")]
  public static extern int ExpirationTimeParamSet_ReferenceTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimeParamSet_Time")]
  public static extern IntPtr ExpirationTimeParamSet_Time(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimePio_SWIGUpcast")]
  public static extern IntPtr ExpirationTimePio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ExpirationTimePio")]
  public static extern void delete_ExpirationTimePio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimePio_GetClassType")]
  public static extern int ExpirationTimePio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExpirationTimePio_Time")]
  public static extern IntPtr ExpirationTimePio_Time(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataParamSet_SWIGUpcast")]
  public static extern IntPtr ExtProtectedDataParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ExtProtectedDataParamSet")]
  public static extern void delete_ExtProtectedDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataParamSet_GetClassType")]
  public static extern int ExtProtectedDataParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The extended type is a single byte. ModuleItemPio_ExtendedProtectedData takes a byte of the
  /// same type.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataParamSet_ExtendedType")]
  public static extern byte ExtProtectedDataParamSet_ExtendedType(HandleRef jarg1);

  /// <summary>
  /// The data is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataParamSet_Data")]
  public static extern IntPtr ExtProtectedDataParamSet_Data(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataPio_SWIGUpcast")]
  public static extern IntPtr ExtProtectedDataPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ExtProtectedDataPio")]
  public static extern void delete_ExtProtectedDataPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataPio_GetClassType")]
  public static extern int ExtProtectedDataPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataPio_Data")]
  public static extern IntPtr ExtProtectedDataPio_Data(HandleRef jarg1);

  /// <summary>
  /// The size is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ExtProtectedDataPio_Size")]
  public static extern int ExtProtectedDataPio_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FeatureMapParamSet_SWIGUpcast")]
  public static extern IntPtr FeatureMapParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_FeatureMapParamSet")]
  public static extern void delete_FeatureMapParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FeatureMapParamSet_GetClassType")]
  public static extern int FeatureMapParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The value is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FeatureMapParamSet_Value")]
  public static extern uint FeatureMapParamSet_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FeatureMapPio_SWIGUpcast")]
  public static extern IntPtr FeatureMapPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_FeatureMapPio")]
  public static extern void delete_FeatureMapPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FeatureMapPio_GetClassType")]
  public static extern int FeatureMapPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FeatureMapPio_Value")]
  public static extern uint FeatureMapPio_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_SWIGUpcast")]
  public static extern IntPtr FirmItem_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_FirmItem")]
  public static extern void delete_FirmItem(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_GetClassType")]
  public static extern int FirmItem_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The access counter is a ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_AccessCounter")]
  public static extern ushort FirmItem_AccessCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_FirmCode")]
  public static extern uint FirmItem_FirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_ItemReference")]
  public static extern ushort FirmItem_ItemReference(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_FirmItemText")]
  public static extern IntPtr FirmItem_FirmItemText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_FirmPreciseTime")]
  public static extern IntPtr FirmItem_FirmPreciseTime(HandleRef jarg1);

  /// <summary>
  /// The transfer permissions are a uint here, while TransferOptionParamSet returns a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_TransferPermissions")]
  public static extern uint FirmItem_TransferPermissions(HandleRef jarg1);

  /// <summary>
  /// The update counter is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_UpdateCounter")]
  public static extern uint FirmItem_UpdateCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_IsAccessLimited")]
  public static extern bool FirmItem_IsAccessLimited(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_IsBoxBased")]
  public static extern bool FirmItem_IsBoxBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_IsFileBased")]
  public static extern bool FirmItem_IsFileBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_IsReserved")]
  public static extern bool FirmItem_IsReserved(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_IsTransferBased")]
  public static extern bool FirmItem_IsTransferBased(HandleRef jarg1);

  /// <summary>
  /// Returns the table of enable blocks as a pointer, readable through the EnableBlockTable
  /// bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_EnableBlocks")]
  public static extern IntPtr FirmItem_EnableBlocks(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_EnableLookupEntries")]
  public static extern IntPtr FirmItem_EnableLookupEntries(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItem_ProductItems")]
  public static extern IntPtr FirmItem_ProductItems(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_FirmItemParamSet")]
  public static extern void delete_FirmItemParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_Clone")]
  public static extern IntPtr FirmItemParamSet_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_FirmItemParamSet__SWIG_0")]
  public static extern IntPtr new_FirmItemParamSet__SWIG_0();

  /// <summary>
  /// The constructor overload that takes one uint by value.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_FirmItemParamSet__SWIG_1")]
  public static extern IntPtr new_FirmItemParamSet__SWIG_1(uint jarg1);

  /// <summary>
  /// The constructor overload that copies from another object's handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_FirmItemParamSet__SWIG_2")]
  public static extern IntPtr new_FirmItemParamSet__SWIG_2(HandleRef jarg1);

  /// <summary>
  /// The access counter is a ushort, the type that SetAccessCounter takes.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_AccessCounter")]
  public static extern ushort FirmItemParamSet_AccessCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_TargetFirmCode")]
  public static extern uint FirmItemParamSet_TargetFirmCode(HandleRef jarg1);

  /// <summary>
  /// The time is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_FirmPreciseTime")]
  public static extern IntPtr FirmItemParamSet_FirmPreciseTime(HandleRef jarg1);

  /// <summary>
  /// The increment is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_FirmPreciseTimeIncrement")]
  public static extern uint FirmItemParamSet_FirmPreciseTimeIncrement(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_FirmItemText")]
  public static extern IntPtr FirmItemParamSet_FirmItemText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_IsBoxBased")]
  public static extern bool FirmItemParamSet_IsBoxBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_IsFileBased")]
  public static extern bool FirmItemParamSet_IsFileBased(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_IsRelativeFirmPreciseTime")]
  public static extern bool FirmItemParamSet_IsRelativeFirmPreciseTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_TransferPermissions")]
  public static extern uint FirmItemParamSet_TransferPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_UpdateCounter")]
  public static extern uint FirmItemParamSet_UpdateCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAccessCounter")]
  public static extern int FirmItemParamSet_SetAccessCounter(HandleRef jarg1, ushort jarg2);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAccessCounterUnlimited")]
  public static extern int FirmItemParamSet_SetAccessCounterUnlimited(HandleRef jarg1);

  /// <summary>
  /// The absolute time is passed as an object handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_0")]
  public static extern int FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_0(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Six ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_1")]
  public static extern int FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_1(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6, int jarg7);

  /// <summary>
  /// Five ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_2")]
  public static extern int FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_2(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6);

  /// <summary>
  /// Four ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_3")]
  public static extern int FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_3(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5);

  /// <summary>
  /// Three ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_4")]
  public static extern int FirmItemParamSet_SetAbsoluteFirmPreciseTime__SWIG_4(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  /// <summary>
  /// Takes a uint, the same type that FirmPreciseTimeIncrement returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetRelativeFirmPreciseTime")]
  public static extern int FirmItemParamSet_SetRelativeFirmPreciseTime(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetTargetFirmCode")]
  public static extern int FirmItemParamSet_SetTargetFirmCode(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetTypeBoxBased")]
  public static extern int FirmItemParamSet_SetTypeBoxBased(HandleRef jarg1);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetTypeFileBased")]
  public static extern int FirmItemParamSet_SetTypeFileBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetFirmItemText")]
  public static extern int FirmItemParamSet_SetFirmItemText(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetTransferPermissions")]
  public static extern int FirmItemParamSet_SetTransferPermissions(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_SetUpdateCounter")]
  public static extern int FirmItemParamSet_SetUpdateCounter(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_IsEmpty")]
  public static extern bool FirmItemParamSet_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// Takes an int selector for the parameter.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_IsParameterSet")]
  public static extern bool FirmItemParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes the same kind of int selector and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_IsParameterValid")]
  public static extern bool FirmItemParamSet_IsParameterValid(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_ResetParameter")]
  public static extern void FirmItemParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemParamSet_Reset")]
  public static extern void FirmItemParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_SWIGUpcast")]
  public static extern IntPtr FirmItemTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_FirmItemTable")]
  public static extern void delete_FirmItemTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_GetClassType")]
  public static extern int FirmItemTable_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_At")]
  public static extern IntPtr FirmItemTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a uint firm code and returns a 4-byte BOOL, while Find returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_Exists")]
  public static extern bool FirmItemTable_Exists(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a uint firm code and returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_Find")]
  public static extern IntPtr FirmItemTable_Find(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_IsEmpty")]
  public static extern bool FirmItemTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_FirmItemTable_Size")]
  public static extern int FirmItemTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_SWIGUpcast")]
  public static extern IntPtr HardwareId_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_HardwareId")]
  public static extern void delete_HardwareId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_GetClassType")]
  public static extern int HardwareId_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The data is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_Data")]
  public static extern IntPtr HardwareId_Data(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_IsCmDongleSerialNumber")]
  public static extern bool HardwareId_IsCmDongleSerialNumber(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_IsComputerId")]
  public static extern bool HardwareId_IsComputerId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_IsValid")]
  public static extern bool HardwareId_IsValid(HandleRef jarg1);

  /// <summary>
  /// The ushort and uint pair, as for CmBox.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_MaskCode")]
  public static extern ushort HardwareId_MaskCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HardwareId_SerialCode")]
  public static extern uint HardwareId_SerialCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_SWIGUpcast")]
  public static extern IntPtr HiddenDataParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_HiddenDataParamSet")]
  public static extern void delete_HiddenDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_GetClassType")]
  public static extern int HiddenDataParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The access code is a uint here.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_AccessCode")]
  public static extern uint HiddenDataParamSet_AccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_Data")]
  public static extern IntPtr HiddenDataParamSet_Data(HandleRef jarg1);

  /// <summary>
  /// The extended type is a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_ExtendedType")]
  public static extern byte HiddenDataParamSet_ExtendedType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_IsAccessCodeSet")]
  public static extern bool HiddenDataParamSet_IsAccessCodeSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_IsHiddenDataSet")]
  public static extern bool HiddenDataParamSet_IsHiddenDataSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_IsRandomData")]
  public static extern bool HiddenDataParamSet_IsRandomData(HandleRef jarg1);

  /// <summary>
  /// The size is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_Size")]
  public static extern int HiddenDataParamSet_Size(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataParamSet_UseDefaultAccessCode")]
  public static extern bool HiddenDataParamSet_UseDefaultAccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_SWIGUpcast")]
  public static extern IntPtr HiddenDataPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_HiddenDataPio")]
  public static extern void delete_HiddenDataPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_GetClassType")]
  public static extern int HiddenDataPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The access code is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_AccessCode")]
  public static extern uint HiddenDataPio_AccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_Data")]
  public static extern IntPtr HiddenDataPio_Data(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_IsAccessCodeAvailable")]
  public static extern bool HiddenDataPio_IsAccessCodeAvailable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_IsDataAvailable")]
  public static extern bool HiddenDataPio_IsDataAvailable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HiddenDataPio_Size")]
  public static extern int HiddenDataPio_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_SWIGUpcast")]
  public static extern IntPtr HistoryPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_HistoryPio")]
  public static extern void delete_HistoryPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_GetClassType")]
  public static extern int HistoryPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The transfer ID is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_ConfirmedTransferId")]
  public static extern IntPtr HistoryPio_ConfirmedTransferId(HandleRef jarg1);

  /// <summary>
  /// The index is an int, the type that FindByHistoryIndex takes.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_Index")]
  public static extern int HistoryPio_Index(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_TimeStamp")]
  public static extern IntPtr HistoryPio_TimeStamp(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_HardwareIdentifier")]
  public static extern IntPtr HistoryPio_HardwareIdentifier(HandleRef jarg1);

  /// <summary>
  /// The update counter is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_ReceiverLtUpdateCounter")]
  public static extern uint HistoryPio_ReceiverLtUpdateCounter(HandleRef jarg1);

  /// <summary>
  /// The status is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_Status")]
  public static extern int HistoryPio_Status(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_TransferId")]
  public static extern IntPtr HistoryPio_TransferId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_TransferType")]
  public static extern int HistoryPio_TransferType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_BorrowExpirationTime")]
  public static extern IntPtr HistoryPio_BorrowExpirationTime(HandleRef jarg1);

  /// <summary>
  /// The quantity is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPio_TransferredQuantity")]
  public static extern uint HistoryPio_TransferredQuantity(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_SWIGUpcast")]
  public static extern IntPtr HistoryPioTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_HistoryPioTable")]
  public static extern void delete_HistoryPioTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_GetClassType")]
  public static extern int HistoryPioTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int key.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_FindByHistoryIndex")]
  public static extern IntPtr HistoryPioTable_FindByHistoryIndex(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a time passed as an object handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_FindByTimeStamp")]
  public static extern IntPtr HistoryPioTable_FindByTimeStamp(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_At")]
  public static extern IntPtr HistoryPioTable_At(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_IsEmpty")]
  public static extern bool HistoryPioTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HistoryPioTable_Size")]
  public static extern int HistoryPioTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HostInfoFingerPrint_SWIGUpcast")]
  public static extern IntPtr HostInfoFingerPrint_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_HostInfoFingerPrint")]
  public static extern void delete_HostInfoFingerPrint(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HostInfoFingerPrint_GetClassType")]
  public static extern int HostInfoFingerPrint_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HostInfoFingerPrint_IsEmpty")]
  public static extern bool HostInfoFingerPrint_IsEmpty(HandleRef jarg1);

  /// <summary>
  /// Takes an int position and returns a ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HostInfoFingerPrint_PartAt")]
  public static extern ushort HostInfoFingerPrint_PartAt(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The part count is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_HostInfoFingerPrint_PartCount")]
  public static extern int HostInfoFingerPrint_PartCount(HandleRef jarg1);

  /// <summary>
  /// Releases an InterfaceObject.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_InterfaceObject")]
  public static extern void delete_InterfaceObject(HandleRef jarg1);

  /// <summary>
  /// The constructor takes no arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_InterfaceObject")]
  public static extern IntPtr new_InterfaceObject();

  /// <summary>
  /// The parent is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_InterfaceObject_Parent")]
  public static extern IntPtr InterfaceObject_Parent(HandleRef jarg1);

  /// <summary>
  /// Takes the parent as a second handle. The call returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_InterfaceObject_SetParent")]
  public static extern void InterfaceObject_SetParent(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns a uint count.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_InterfaceObject_AddRef")]
  public static extern uint InterfaceObject_AddRef(HandleRef jarg1);

  /// <summary>
  /// Returns a uint count, like AddRef.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_InterfaceObject_Release")]
  public static extern uint InterfaceObject_Release(HandleRef jarg1);

  /// <summary>
  /// The class type code, as an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_InterfaceObject_GetClassType")]
  public static extern int InterfaceObject_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionPio_SWIGUpcast")]
  public static extern IntPtr MinVersionPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_MinVersionPio")]
  public static extern void delete_MinVersionPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionPio_GetClassType")]
  public static extern int MinVersionPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The version parts are ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionPio_CmRuntimeMajorVersion")]
  public static extern int MinVersionPio_CmRuntimeMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionPio_CmRuntimeMinorVersion")]
  public static extern int MinVersionPio_CmRuntimeMinorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionPio_CmRuntimeBuildVersion")]
  public static extern int MinVersionPio_CmRuntimeBuildVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemParamSet_SWIGUpcast")]
  public static extern IntPtr ModuleItemParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ModuleItemParamSet")]
  public static extern void delete_ModuleItemParamSet(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ModuleItemParamSet__SWIG_0")]
  public static extern IntPtr new_ModuleItemParamSet__SWIG_0();

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ModuleItemParamSet__SWIG_1")]
  public static extern IntPtr new_ModuleItemParamSet__SWIG_1(uint jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ModuleItemParamSet__SWIG_2")]
  public static extern IntPtr new_ModuleItemParamSet__SWIG_2(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemParamSet_IsForcedAdd")]
  public static extern bool ModuleItemParamSet_IsForcedAdd(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemParamSet_IsSelectionByModuleItemIdentifier")]
  public static extern bool ModuleItemParamSet_IsSelectionByModuleItemIdentifier(HandleRef jarg1);

  /// <summary>
  /// Returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemParamSet_ForceAdd")]
  public static extern void ModuleItemParamSet_ForceAdd(HandleRef jarg1);

  /// <summary>
  /// Takes a ushort, the same type as ModuleItemIdentifier.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemParamSet_SelectByModuleItemIdentifier")]
  public static extern int ModuleItemParamSet_SelectByModuleItemIdentifier(HandleRef jarg1, ushort jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemParamSet_TargetModuleItemIdentifier")]
  public static extern ushort ModuleItemParamSet_TargetModuleItemIdentifier(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_SWIGUpcast")]
  public static extern IntPtr ModuleItemPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ModuleItemPio")]
  public static extern void delete_ModuleItemPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_GetClassType")]
  public static extern int ModuleItemPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ItemReference")]
  public static extern ushort ModuleItemPio_ItemReference(HandleRef jarg1);

  /// <summary>
  /// The overload with a uint and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_IsFeatureSet__SWIG_0")]
  public static extern bool ModuleItemPio_IsFeatureSet__SWIG_0(HandleRef jarg1, uint jarg2, bool jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_IsFeatureSet__SWIG_1")]
  public static extern bool ModuleItemPio_IsFeatureSet__SWIG_1(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ModuleItemIdentifier")]
  public static extern ushort ModuleItemPio_ModuleItemIdentifier(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ProductItemOptions")]
  public static extern IntPtr ModuleItemPio_ProductItemOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_UniversalDataProductItemOptions")]
  public static extern IntPtr ModuleItemPio_UniversalDataProductItemOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_AccessPassword")]
  public static extern IntPtr ModuleItemPio_AccessPassword(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ActivationTime")]
  public static extern IntPtr ModuleItemPio_ActivationTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_CustomerOwnedLicenseInfo")]
  public static extern IntPtr ModuleItemPio_CustomerOwnedLicenseInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ExpirationTime")]
  public static extern IntPtr ModuleItemPio_ExpirationTime(HandleRef jarg1);

  /// <summary>
  /// Takes a byte, the same type that ExtendedType returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ExtendedProtectedData")]
  public static extern IntPtr ModuleItemPio_ExtendedProtectedData(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_FeatureMap")]
  public static extern IntPtr ModuleItemPio_FeatureMap(HandleRef jarg1);

  /// <summary>
  /// Takes a byte selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_HiddenData")]
  public static extern IntPtr ModuleItemPio_HiddenData(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_LicenseQuantity")]
  public static extern IntPtr ModuleItemPio_LicenseQuantity(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_LingerTime")]
  public static extern IntPtr ModuleItemPio_LingerTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_MaximumEncryptionRate")]
  public static extern IntPtr ModuleItemPio_MaximumEncryptionRate(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_MaintenancePeriod")]
  public static extern IntPtr ModuleItemPio_MaintenancePeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_MinVersion")]
  public static extern IntPtr ModuleItemPio_MinVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_NamedUser")]
  public static extern IntPtr ModuleItemPio_NamedUser(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ProductCode")]
  public static extern IntPtr ModuleItemPio_ProductCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_Text")]
  public static extern IntPtr ModuleItemPio_Text(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_ProtectedData")]
  public static extern IntPtr ModuleItemPio_ProtectedData(HandleRef jarg1);

  /// <summary>
  /// Takes a byte selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_SecretData")]
  public static extern IntPtr ModuleItemPio_SecretData(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_UnitCounter")]
  public static extern IntPtr ModuleItemPio_UnitCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_UsagePeriod")]
  public static extern IntPtr ModuleItemPio_UsagePeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPio_UserData")]
  public static extern IntPtr ModuleItemPio_UserData(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSet_SWIGUpcast")]
  public static extern IntPtr ModuleItemPioParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ModuleItemPioParamSet")]
  public static extern void delete_ModuleItemPioParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSet_GetClassType")]
  public static extern int ModuleItemPioParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns a parameter set as a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSet_ProgrammingParameters")]
  public static extern IntPtr ModuleItemPioParamSet_ProgrammingParameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSetList_SWIGUpcast")]
  public static extern IntPtr ModuleItemPioParamSetList_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ModuleItemPioParamSetList")]
  public static extern void delete_ModuleItemPioParamSetList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSetList_GetClassType")]
  public static extern int ModuleItemPioParamSetList_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSetList_At")]
  public static extern IntPtr ModuleItemPioParamSetList_At(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSetList_IsEmpty")]
  public static extern bool ModuleItemPioParamSetList_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemPioParamSetList_Size")]
  public static extern int ModuleItemPioParamSetList_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_SWIGUpcast")]
  public static extern IntPtr ModuleItemTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ModuleItemTable")]
  public static extern void delete_ModuleItemTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_GetClassType")]
  public static extern int ModuleItemTable_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_At")]
  public static extern IntPtr ModuleItemTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Counts the entries for a uint key.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_Count")]
  public static extern int ModuleItemTable_Count(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Find with a uint and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_Find__SWIG_0")]
  public static extern IntPtr ModuleItemTable_Find__SWIG_0(HandleRef jarg1, uint jarg2, int jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_Find__SWIG_1")]
  public static extern IntPtr ModuleItemTable_Find__SWIG_1(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes two uints and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_FindByFeatureMap")]
  public static extern IntPtr ModuleItemTable_FindByFeatureMap(HandleRef jarg1, uint jarg2, uint jarg3, bool jarg4);

  /// <summary>
  /// Takes a uint and a ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_FindByItemReference")]
  public static extern IntPtr ModuleItemTable_FindByItemReference(HandleRef jarg1, uint jarg2, ushort jarg3);

  /// <summary>
  /// Takes a uint and a ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_FindByModuleItemIdentifier")]
  public static extern IntPtr ModuleItemTable_FindByModuleItemIdentifier(HandleRef jarg1, uint jarg2, ushort jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_IsEmpty")]
  public static extern bool ModuleItemTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ModuleItemTable_Size")]
  public static extern int ModuleItemTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_SWIGUpcast")]
  public static extern IntPtr NamedUserPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_NamedUserPio")]
  public static extern void delete_NamedUserPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_GetClassType")]
  public static extern int NamedUserPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_DomainName")]
  public static extern IntPtr NamedUserPio_DomainName(HandleRef jarg1);

  /// <summary>
  /// The hash is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_Hash")]
  public static extern IntPtr NamedUserPio_Hash(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_IsPlainTextAvailable")]
  public static extern bool NamedUserPio_IsPlainTextAvailable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_IsSingleAllocation")]
  public static extern bool NamedUserPio_IsSingleAllocation(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_Mode")]
  public static extern int NamedUserPio_Mode(HandleRef jarg1);

  /// <summary>
  /// The name list ID is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_NameListId")]
  public static extern uint NamedUserPio_NameListId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_PlainText")]
  public static extern IntPtr NamedUserPio_PlainText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_UseNameList")]
  public static extern bool NamedUserPio_UseNameList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_UserDefinedText")]
  public static extern IntPtr NamedUserPio_UserDefinedText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPio_UserName")]
  public static extern IntPtr NamedUserPio_UserName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_SWIGUpcast")]
  public static extern IntPtr NamedUserPioParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_NamedUserPioParamSet")]
  public static extern void delete_NamedUserPioParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_GetClassType")]
  public static extern int NamedUserPioParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_IsSavePlainTextMode")]
  public static extern bool NamedUserPioParamSet_IsSavePlainTextMode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_IsSingleAllocation")]
  public static extern bool NamedUserPioParamSet_IsSingleAllocation(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_Mode")]
  public static extern int NamedUserPioParamSet_Mode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_NameListId")]
  public static extern uint NamedUserPioParamSet_NameListId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_PlainText")]
  public static extern IntPtr NamedUserPioParamSet_PlainText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_NamedUserPioParamSet_UseNameList")]
  public static extern bool NamedUserPioParamSet_UseNameList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_SWIGUpcast")]
  public static extern IntPtr PioParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_PioParamSet")]
  public static extern void delete_PioParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_GetClassType")]
  public static extern int PioParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The mask is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_DependencyControlMask")]
  public static extern int PioParamSet_DependencyControlMask(HandleRef jarg1);

  /// <summary>
  /// The extended type is a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_ExtendedType")]
  public static extern byte PioParamSet_ExtendedType(HandleRef jarg1);

  /// <summary>
  /// The type is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_Type")]
  public static extern int PioParamSet_Type(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_IsDataSet")]
  public static extern bool PioParamSet_IsDataSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_IsDependencyMaskSet")]
  public static extern bool PioParamSet_IsDependencyMaskSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_IsRegisteredForDeletion")]
  public static extern bool PioParamSet_IsRegisteredForDeletion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSet_IsRelativeValue")]
  public static extern bool PioParamSet_IsRelativeValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_SWIGUpcast")]
  public static extern IntPtr PioParamSetTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_PioParamSetTable")]
  public static extern void delete_PioParamSetTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_GetClassType")]
  public static extern int PioParamSetTable_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_At")]
  public static extern IntPtr PioParamSetTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The byte size is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_ByteSize")]
  public static extern int PioParamSetTable_ByteSize(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_ContainsOnlyLicenseFreePios")]
  public static extern bool PioParamSetTable_ContainsOnlyLicenseFreePios(HandleRef jarg1);

  /// <summary>
  /// Counts the entries for an int type.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_Count")]
  public static extern int PioParamSetTable_Count(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Find with an int type and a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_Find__SWIG_0")]
  public static extern IntPtr PioParamSetTable_Find__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_Find__SWIG_1")]
  public static extern IntPtr PioParamSetTable_Find__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_IsEmpty")]
  public static extern bool PioParamSetTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_PioParamSetTable_Size")]
  public static extern int PioParamSetTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_Pkcs11TokenParamSet")]
  public static extern void delete_Pkcs11TokenParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_Clone")]
  public static extern IntPtr Pkcs11TokenParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_Pkcs11TokenParamSet__SWIG_0")]
  public static extern IntPtr new_Pkcs11TokenParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_Pkcs11TokenParamSet__SWIG_1")]
  public static extern IntPtr new_Pkcs11TokenParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The PIN is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_CardPin")]
  public static extern IntPtr Pkcs11TokenParamSet_CardPin(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_FeatureMap")]
  public static extern uint Pkcs11TokenParamSet_FeatureMap(HandleRef jarg1);

  /// <summary>
  /// The count is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_ObjectDataBlockCount")]
  public static extern int Pkcs11TokenParamSet_ObjectDataBlockCount(HandleRef jarg1);

  /// <summary>
  /// The count is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_RsaKeyProductItemCount")]
  public static extern int Pkcs11TokenParamSet_RsaKeyProductItemCount(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_TargetFirmCode")]
  public static extern uint Pkcs11TokenParamSet_TargetFirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_SetCardPin")]
  public static extern int Pkcs11TokenParamSet_SetCardPin(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_SetFeatureMap")]
  public static extern int Pkcs11TokenParamSet_SetFeatureMap(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_SetObjectDataBlockCount")]
  public static extern int Pkcs11TokenParamSet_SetObjectDataBlockCount(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_SetRsaKeyProductItemCount")]
  public static extern int Pkcs11TokenParamSet_SetRsaKeyProductItemCount(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_SetTargetFirmCode")]
  public static extern int Pkcs11TokenParamSet_SetTargetFirmCode(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_IsEmpty")]
  public static extern bool Pkcs11TokenParamSet_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_IsParameterSet")]
  public static extern bool Pkcs11TokenParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_ResetParameter")]
  public static extern void Pkcs11TokenParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_Reset")]
  public static extern void Pkcs11TokenParamSet_Reset(HandleRef jarg1);

  /// <summary>
  /// Verify returns the native int result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_Pkcs11TokenParamSet_Verify")]
  public static extern int Pkcs11TokenParamSet_Verify(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductCodeParamSet_SWIGUpcast")]
  public static extern IntPtr ProductCodeParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductCodeParamSet")]
  public static extern void delete_ProductCodeParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductCodeParamSet_GetClassType")]
  public static extern int ProductCodeParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductCodeParamSet_Value")]
  public static extern uint ProductCodeParamSet_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductCodePio_SWIGUpcast")]
  public static extern IntPtr ProductCodePio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductCodePio")]
  public static extern void delete_ProductCodePio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductCodePio_GetClassType")]
  public static extern int ProductCodePio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductCodePio_Value")]
  public static extern uint ProductCodePio_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_SWIGUpcast")]
  public static extern IntPtr ProductItem_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductItem")]
  public static extern void delete_ProductItem(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_GetClassType")]
  public static extern int ProductItem_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ItemReference")]
  public static extern ushort ProductItem_ItemReference(HandleRef jarg1);

  /// <summary>
  /// The identifier is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ProductItemIdentifier")]
  public static extern IntPtr ProductItem_ProductItemIdentifier(HandleRef jarg1);

  /// <summary>
  /// The overload with a uint and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_IsFeatureSet__SWIG_0")]
  public static extern bool ProductItem_IsFeatureSet__SWIG_0(HandleRef jarg1, uint jarg2, bool jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_IsFeatureSet__SWIG_1")]
  public static extern bool ProductItem_IsFeatureSet__SWIG_1(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_EnableLookupEntries")]
  public static extern IntPtr ProductItem_EnableLookupEntries(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ModuleItems")]
  public static extern IntPtr ProductItem_ModuleItems(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ProductItemOptions")]
  public static extern IntPtr ProductItem_ProductItemOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_TransferHistory")]
  public static extern IntPtr ProductItem_TransferHistory(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_UniversalDataProductItemOptions")]
  public static extern IntPtr ProductItem_UniversalDataProductItemOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_AccessPassword")]
  public static extern IntPtr ProductItem_AccessPassword(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ActivationTime")]
  public static extern IntPtr ProductItem_ActivationTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_BorrowExpirationTime")]
  public static extern IntPtr ProductItem_BorrowExpirationTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_CustomerOwnedLicenseInfo")]
  public static extern IntPtr ProductItem_CustomerOwnedLicenseInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ExpirationTime")]
  public static extern IntPtr ProductItem_ExpirationTime(HandleRef jarg1);

  /// <summary>
  /// Takes a byte selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ExtendedProtectedData")]
  public static extern IntPtr ProductItem_ExtendedProtectedData(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_FeatureMap")]
  public static extern IntPtr ProductItem_FeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_HiddenData")]
  public static extern IntPtr ProductItem_HiddenData(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_LicenseQuantity")]
  public static extern IntPtr ProductItem_LicenseQuantity(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_LingerTime")]
  public static extern IntPtr ProductItem_LingerTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_MaintenancePeriod")]
  public static extern IntPtr ProductItem_MaintenancePeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_MaximumEncryptionRate")]
  public static extern IntPtr ProductItem_MaximumEncryptionRate(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_MinVersion")]
  public static extern IntPtr ProductItem_MinVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_NamedUser")]
  public static extern IntPtr ProductItem_NamedUser(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ProductCode")]
  public static extern IntPtr ProductItem_ProductCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_Text")]
  public static extern IntPtr ProductItem_Text(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_ProtectedData")]
  public static extern IntPtr ProductItem_ProtectedData(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_SecretData")]
  public static extern IntPtr ProductItem_SecretData(HandleRef jarg1, byte jarg2);

  /// <summary>
  /// The status is a pointer that can be read through StatusPio_ProductItemStatus.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_Status")]
  public static extern IntPtr ProductItem_Status(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_TransferInfo")]
  public static extern IntPtr ProductItem_TransferInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_TransferOptions")]
  public static extern IntPtr ProductItem_TransferOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_UnitCounter")]
  public static extern IntPtr ProductItem_UnitCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_UsagePeriod")]
  public static extern IntPtr ProductItem_UsagePeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_UserData")]
  public static extern IntPtr ProductItem_UserData(HandleRef jarg1);

  /// <summary>
  /// Each borrow getter returns a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_BorrowClientConfiguration")]
  public static extern IntPtr ProductItem_BorrowClientConfiguration(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_BorrowClientManagement")]
  public static extern IntPtr ProductItem_BorrowClientManagement(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_BorrowServerConfiguration")]
  public static extern IntPtr ProductItem_BorrowServerConfiguration(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_BorrowServerManagement")]
  public static extern IntPtr ProductItem_BorrowServerManagement(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItem_BorrowServerInternal")]
  public static extern IntPtr ProductItem_BorrowServerInternal(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_SWIGUpcast")]
  public static extern IntPtr ProductItemOption_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductItemOption")]
  public static extern void delete_ProductItemOption(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_GetClassType")]
  public static extern int ProductItemOption_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The mask is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_DependencyControlMask")]
  public static extern int ProductItemOption_DependencyControlMask(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_DependsOnData")]
  public static extern bool ProductItemOption_DependsOnData(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_DependsOnFirmUpdateCounter")]
  public static extern bool ProductItemOption_DependsOnFirmUpdateCounter(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_DependsOnSerialNumber")]
  public static extern bool ProductItemOption_DependsOnSerialNumber(HandleRef jarg1);

  /// <summary>
  /// The extended type is a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_ExtendedType")]
  public static extern byte ProductItemOption_ExtendedType(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_HasExtendedType")]
  public static extern bool ProductItemOption_HasExtendedType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_RequiresLicense")]
  public static extern bool ProductItemOption_RequiresLicense(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_Type")]
  public static extern int ProductItemOption_Type(HandleRef jarg1);

  /// <summary>
  /// Takes no HandleRef, so no object is involved; the int is the only argument.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOption_SupportsExtendedType")]
  public static extern bool ProductItemOption_SupportsExtendedType(int jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_SWIGUpcast")]
  public static extern IntPtr ProductItemOptionTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductItemOptionTable")]
  public static extern void delete_ProductItemOptionTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_GetClassType")]
  public static extern int ProductItemOptionTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// At with an int index.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_At__SWIG_0")]
  public static extern IntPtr ProductItemOptionTable_At__SWIG_0(HandleRef jarg1, int jarg2);

  /// <summary>
  /// At with two ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_At__SWIG_1")]
  public static extern IntPtr ProductItemOptionTable_At__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Counts the entries for an int type.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_Count")]
  public static extern int ProductItemOptionTable_Count(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Find with an int type and a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_Find__SWIG_0")]
  public static extern IntPtr ProductItemOptionTable_Find__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_Find__SWIG_1")]
  public static extern IntPtr ProductItemOptionTable_Find__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_IsEmpty")]
  public static extern bool ProductItemOptionTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemOptionTable_Size")]
  public static extern int ProductItemOptionTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_SWIGUpcast")]
  public static extern IntPtr ProductItemParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductItemParamSet")]
  public static extern void delete_ProductItemParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProductItemParamSet__SWIG_0")]
  public static extern IntPtr new_ProductItemParamSet__SWIG_0();

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProductItemParamSet__SWIG_1")]
  public static extern IntPtr new_ProductItemParamSet__SWIG_1(uint jarg1);

  /// <summary>
  /// Copies from another object's handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProductItemParamSet__SWIG_2")]
  public static extern IntPtr new_ProductItemParamSet__SWIG_2(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_IsProductCodeChange")]
  public static extern bool ProductItemParamSet_IsProductCodeChange(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_IsSelectionByProductItemIdentifier")]
  public static extern bool ProductItemParamSet_IsSelectionByProductItemIdentifier(HandleRef jarg1);

  /// <summary>
  /// Takes the identifier as a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_SelectByProductItemIdentifier")]
  public static extern int ProductItemParamSet_SelectByProductItemIdentifier(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_SetNewProductCode")]
  public static extern int ProductItemParamSet_SetNewProductCode(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_TargetProductItemIdentifier")]
  public static extern IntPtr ProductItemParamSet_TargetProductItemIdentifier(HandleRef jarg1);

  /// <summary>
  /// Takes a ushort, the type that MaximumEncryptionRate Value returns.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_SetMaximumEncryptionRate")]
  public static extern int ProductItemParamSet_SetMaximumEncryptionRate(HandleRef jarg1, ushort jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_SetTransferOptions")]
  public static extern int ProductItemParamSet_SetTransferOptions(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes a module item set as a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_AddModuleItem")]
  public static extern int ProductItemParamSet_AddModuleItem(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes a uint and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterModuleItemForDeletion__SWIG_0")]
  public static extern int ProductItemParamSet_RegisterModuleItemForDeletion__SWIG_0(HandleRef jarg1, uint jarg2, int jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterModuleItemForDeletion__SWIG_1")]
  public static extern int ProductItemParamSet_RegisterModuleItemForDeletion__SWIG_1(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes two uints and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterModuleItemByFeatureMapForDeletion")]
  public static extern int ProductItemParamSet_RegisterModuleItemByFeatureMapForDeletion(HandleRef jarg1, uint jarg2, uint jarg3, bool jarg4);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterModuleItemByItemReferenceForDeletion")]
  public static extern int ProductItemParamSet_RegisterModuleItemByItemReferenceForDeletion(HandleRef jarg1, uint jarg2, ushort jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterModuleItemByModuleItemIdentifierForDeletion")]
  public static extern int ProductItemParamSet_RegisterModuleItemByModuleItemIdentifierForDeletion(HandleRef jarg1, uint jarg2, ushort jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_MaximumEncryptionRateParams")]
  public static extern IntPtr ProductItemParamSet_MaximumEncryptionRateParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_ModuleItemParameterSets")]
  public static extern IntPtr ProductItemParamSet_ModuleItemParameterSets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_TransferOptions")]
  public static extern IntPtr ProductItemParamSet_TransferOptions(HandleRef jarg1);

  /// <summary>
  /// An int, two uints and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_SetBorrowClientConfig")]
  public static extern int ProductItemParamSet_SetBorrowClientConfig(HandleRef jarg1, int jarg2, uint jarg3, uint jarg4, HandleRef jarg5);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterBorrowClientConfigForDeletion")]
  public static extern int ProductItemParamSet_RegisterBorrowClientConfigForDeletion(HandleRef jarg1);

  /// <summary>
  /// Returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_ResetBorrowClientConfig")]
  public static extern void ProductItemParamSet_ResetBorrowClientConfig(HandleRef jarg1);

  /// <summary>
  /// An int, five uints and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_AddBorrowServerConfig")]
  public static extern int ProductItemParamSet_AddBorrowServerConfig(HandleRef jarg1, int jarg2, uint jarg3, uint jarg4, uint jarg5, uint jarg6, uint jarg7, HandleRef jarg8);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_RegisterBorrowServerConfigForDeletion")]
  public static extern int ProductItemParamSet_RegisterBorrowServerConfigForDeletion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_ResetBorrowServerConfig")]
  public static extern void ProductItemParamSet_ResetBorrowServerConfig(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_BorrowClientConfigParams")]
  public static extern IntPtr ProductItemParamSet_BorrowClientConfigParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSet_BorrowServerConfigParams")]
  public static extern IntPtr ProductItemParamSet_BorrowServerConfigParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductItemParamSetBase")]
  public static extern void delete_ProductItemParamSetBase(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_Clone")]
  public static extern IntPtr ProductItemParamSetBase_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProductItemParamSetBase__SWIG_0")]
  public static extern IntPtr new_ProductItemParamSetBase__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProductItemParamSetBase__SWIG_1")]
  public static extern IntPtr new_ProductItemParamSetBase__SWIG_1(uint jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProductItemParamSetBase__SWIG_2")]
  public static extern IntPtr new_ProductItemParamSetBase__SWIG_2(HandleRef jarg1);

  /// <summary>
  /// The overload with an int type and a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsDataSet__SWIG_0")]
  public static extern bool ProductItemParamSetBase_IsDataSet__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsDataSet__SWIG_1")]
  public static extern bool ProductItemParamSetBase_IsDataSet__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsDependencyMaskSet__SWIG_0")]
  public static extern bool ProductItemParamSetBase_IsDependencyMaskSet__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsDependencyMaskSet__SWIG_1")]
  public static extern bool ProductItemParamSetBase_IsDependencyMaskSet__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsProductCodeChange")]
  public static extern bool ProductItemParamSetBase_IsProductCodeChange(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsRegisteredForDeletion__SWIG_0")]
  public static extern bool ProductItemParamSetBase_IsRegisteredForDeletion__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsRegisteredForDeletion__SWIG_1")]
  public static extern bool ProductItemParamSetBase_IsRegisteredForDeletion__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsSelectionByFullFeatureMap")]
  public static extern bool ProductItemParamSetBase_IsSelectionByFullFeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsSelectionByPartialFeatureMap")]
  public static extern bool ProductItemParamSetBase_IsSelectionByPartialFeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsSelectionByIndex")]
  public static extern bool ProductItemParamSetBase_IsSelectionByIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_IsSelectionByItemReference")]
  public static extern bool ProductItemParamSetBase_IsSelectionByItemReference(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_TargetFeatureMap")]
  public static extern uint ProductItemParamSetBase_TargetFeatureMap(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_TargetIndex")]
  public static extern int ProductItemParamSetBase_TargetIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_TargetItemReference")]
  public static extern ushort ProductItemParamSetBase_TargetItemReference(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_TargetProductCode")]
  public static extern uint ProductItemParamSetBase_TargetProductCode(HandleRef jarg1);

  /// <summary>
  /// Two ints and a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ChangeDependencyMask__SWIG_0")]
  public static extern int ProductItemParamSetBase_ChangeDependencyMask__SWIG_0(HandleRef jarg1, int jarg2, int jarg3, byte jarg4);

  /// <summary>
  /// The same as __SWIG_0 without the byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ChangeDependencyMask__SWIG_1")]
  public static extern int ProductItemParamSetBase_ChangeDependencyMask__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// An int and a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_RegisterForDeletion__SWIG_0")]
  public static extern int ProductItemParamSetBase_RegisterForDeletion__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_RegisterForDeletion__SWIG_1")]
  public static extern int ProductItemParamSetBase_RegisterForDeletion__SWIG_1(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_RegisterUniversalDataForDeletion")]
  public static extern int ProductItemParamSetBase_RegisterUniversalDataForDeletion(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_Reset")]
  public static extern void ProductItemParamSetBase_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ResetData__SWIG_0")]
  public static extern int ProductItemParamSetBase_ResetData__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ResetData__SWIG_1")]
  public static extern int ProductItemParamSetBase_ResetData__SWIG_1(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ResetDependencyMask__SWIG_0")]
  public static extern int ProductItemParamSetBase_ResetDependencyMask__SWIG_0(HandleRef jarg1, int jarg2, byte jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ResetDependencyMask__SWIG_1")]
  public static extern int ProductItemParamSetBase_ResetDependencyMask__SWIG_1(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a uint and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SelectByFeatureMap")]
  public static extern void ProductItemParamSetBase_SelectByFeatureMap(HandleRef jarg1, uint jarg2, bool jarg3);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SelectByIndex")]
  public static extern void ProductItemParamSetBase_SelectByIndex(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SelectByItemReference")]
  public static extern void ProductItemParamSetBase_SelectByItemReference(HandleRef jarg1, ushort jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetTargetProductCode")]
  public static extern void ProductItemParamSetBase_SetTargetProductCode(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetAccessPassword")]
  public static extern int ProductItemParamSetBase_SetAccessPassword(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Six ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetAbsoluteActivationTime")]
  public static extern int ProductItemParamSetBase_SetAbsoluteActivationTime(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6, int jarg7);

  /// <summary>
  /// A uint and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeActivationTime")]
  public static extern int ProductItemParamSetBase_SetRelativeActivationTime(HandleRef jarg1, uint jarg2, int jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetCustomerOwnedLicenseInfo")]
  public static extern int ProductItemParamSetBase_SetCustomerOwnedLicenseInfo(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetAbsoluteExpirationTime")]
  public static extern int ProductItemParamSetBase_SetAbsoluteExpirationTime(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6, int jarg7);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeExpirationTime")]
  public static extern int ProductItemParamSetBase_SetRelativeExpirationTime(HandleRef jarg1, uint jarg2, int jarg3);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetFeatureMap")]
  public static extern int ProductItemParamSetBase_SetFeatureMap(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetAbsoluteUnitCounter")]
  public static extern int ProductItemParamSetBase_SetAbsoluteUnitCounter(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeUnitCounter")]
  public static extern int ProductItemParamSetBase_SetRelativeUnitCounter(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetUnitCounterDecrement")]
  public static extern int ProductItemParamSetBase_SetUnitCounterDecrement(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// A byte and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetExtendedProtectedData")]
  public static extern int ProductItemParamSetBase_SetExtendedProtectedData(HandleRef jarg1, byte jarg2, HandleRef jarg3);

  /// <summary>
  /// A byte and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenData")]
  public static extern int ProductItemParamSetBase_SetHiddenData(HandleRef jarg1, byte jarg2, HandleRef jarg3);

  /// <summary>
  /// A byte, a handle and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRange__SWIG_0")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRange__SWIG_0(HandleRef jarg1, byte jarg2, HandleRef jarg3, int jarg4);

  /// <summary>
  /// The same as __SWIG_0 without the int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRange__SWIG_1")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRange__SWIG_1(HandleRef jarg1, byte jarg2, HandleRef jarg3);

  /// <summary>
  /// A leading uint is added.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRange__SWIG_2")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRange__SWIG_2(HandleRef jarg1, uint jarg2, byte jarg3, HandleRef jarg4, int jarg5);

  /// <summary>
  /// The same as __SWIG_2 without the int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRange__SWIG_3")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRange__SWIG_3(HandleRef jarg1, uint jarg2, byte jarg3, HandleRef jarg4);

  /// <summary>
  /// A byte, a handle and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_0")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_0(HandleRef jarg1, byte jarg2, HandleRef jarg3, int jarg4);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_1")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_1(HandleRef jarg1, byte jarg2, HandleRef jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_2")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_2(HandleRef jarg1, uint jarg2, byte jarg3, HandleRef jarg4, int jarg5);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_3")]
  public static extern int ProductItemParamSetBase_SetHiddenDataRangeFromFile__SWIG_3(HandleRef jarg1, uint jarg2, byte jarg3, HandleRef jarg4);

  /// <summary>
  /// A byte and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRandomHiddenData")]
  public static extern int ProductItemParamSetBase_SetRandomHiddenData(HandleRef jarg1, byte jarg2, int jarg3);

  /// <summary>
  /// A byte and a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetHiddenDataAccessCode")]
  public static extern int ProductItemParamSetBase_SetHiddenDataAccessCode(HandleRef jarg1, byte jarg2, uint jarg3);

  /// <summary>
  /// Two uints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetMaintenancePeriod__SWIG_0")]
  public static extern int ProductItemParamSetBase_SetMaintenancePeriod__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3);

  /// <summary>
  /// Two handles.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetMaintenancePeriod__SWIG_1")]
  public static extern int ProductItemParamSetBase_SetMaintenancePeriod__SWIG_1(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);

  /// <summary>
  /// One uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeMaintenancePeriod__SWIG_0")]
  public static extern int ProductItemParamSetBase_SetRelativeMaintenancePeriod__SWIG_0(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// A uint and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeMaintenancePeriod__SWIG_1")]
  public static extern int ProductItemParamSetBase_SetRelativeMaintenancePeriod__SWIG_1(HandleRef jarg1, uint jarg2, int jarg3);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetAbsoluteLicenseQuantity")]
  public static extern int ProductItemParamSetBase_SetAbsoluteLicenseQuantity(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeLicenseQuantity")]
  public static extern int ProductItemParamSetBase_SetRelativeLicenseQuantity(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetLicenseQuantityDecrement")]
  public static extern int ProductItemParamSetBase_SetLicenseQuantityDecrement(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetLicenseAccessPermissions")]
  public static extern int ProductItemParamSetBase_SetLicenseAccessPermissions(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetLicenseTag")]
  public static extern int ProductItemParamSetBase_SetLicenseTag(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetLingerTime")]
  public static extern int ProductItemParamSetBase_SetLingerTime(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Three ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetMinCmRuntimeVersion")]
  public static extern int ProductItemParamSetBase_SetMinCmRuntimeVersion(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetNamedUser")]
  public static extern int ProductItemParamSetBase_SetNamedUser(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetProductItemText")]
  public static extern int ProductItemParamSetBase_SetProductItemText(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetProtectedData")]
  public static extern int ProductItemParamSetBase_SetProtectedData(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// A byte and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetSecretData")]
  public static extern int ProductItemParamSetBase_SetSecretData(HandleRef jarg1, byte jarg2, HandleRef jarg3);

  /// <summary>
  /// A byte and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRandomSecretData")]
  public static extern int ProductItemParamSetBase_SetRandomSecretData(HandleRef jarg1, byte jarg2, int jarg3);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetAbsoluteUsagePeriod")]
  public static extern int ProductItemParamSetBase_SetAbsoluteUsagePeriod(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetRelativeUsagePeriod")]
  public static extern int ProductItemParamSetBase_SetRelativeUsagePeriod(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetUsagePeriod")]
  public static extern int ProductItemParamSetBase_SetUsagePeriod(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetUniversalData")]
  public static extern int ProductItemParamSetBase_SetUniversalData(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SetUserData")]
  public static extern int ProductItemParamSetBase_SetUserData(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns the table of parameter sets as a pointer, readable through the PioParamSetTable
  /// bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_PioParameterSets")]
  public static extern IntPtr ProductItemParamSetBase_PioParameterSets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_UniversalDataParameterSets")]
  public static extern IntPtr ProductItemParamSetBase_UniversalDataParameterSets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_AccessPasswordParams")]
  public static extern IntPtr ProductItemParamSetBase_AccessPasswordParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ActivationTimeParams")]
  public static extern IntPtr ProductItemParamSetBase_ActivationTimeParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_CustomerOwnedLicenseInfoParams")]
  public static extern IntPtr ProductItemParamSetBase_CustomerOwnedLicenseInfoParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ExpirationTimeParams")]
  public static extern IntPtr ProductItemParamSetBase_ExpirationTimeParams(HandleRef jarg1);

  /// <summary>
  /// Takes a byte selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ExtProtectedDataParams")]
  public static extern IntPtr ProductItemParamSetBase_ExtProtectedDataParams(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_FeatureMapParams")]
  public static extern IntPtr ProductItemParamSetBase_FeatureMapParams(HandleRef jarg1);

  /// <summary>
  /// Takes a byte selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_HiddenDataParams")]
  public static extern IntPtr ProductItemParamSetBase_HiddenDataParams(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_LicenseQuantityParams")]
  public static extern IntPtr ProductItemParamSetBase_LicenseQuantityParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_LingerTimeParams")]
  public static extern IntPtr ProductItemParamSetBase_LingerTimeParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_MaintenancePeriodParams")]
  public static extern IntPtr ProductItemParamSetBase_MaintenancePeriodParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_MinVersionParams")]
  public static extern IntPtr ProductItemParamSetBase_MinVersionParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_NamedUserParams")]
  public static extern IntPtr ProductItemParamSetBase_NamedUserParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ProductCodeParams")]
  public static extern IntPtr ProductItemParamSetBase_ProductCodeParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_ProtectedDataParams")]
  public static extern IntPtr ProductItemParamSetBase_ProtectedDataParams(HandleRef jarg1);

  /// <summary>
  /// Takes a byte selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_SecretDataParams")]
  public static extern IntPtr ProductItemParamSetBase_SecretDataParams(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_TextPioParams")]
  public static extern IntPtr ProductItemParamSetBase_TextPioParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_UnitCounterParams")]
  public static extern IntPtr ProductItemParamSetBase_UnitCounterParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_UsagePeriodParams")]
  public static extern IntPtr ProductItemParamSetBase_UsagePeriodParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemParamSetBase_UserDataParams")]
  public static extern IntPtr ProductItemParamSetBase_UserDataParams(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_SWIGUpcast")]
  public static extern IntPtr ProductItemTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProductItemTable")]
  public static extern void delete_ProductItemTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_GetClassType")]
  public static extern int ProductItemTable_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_At")]
  public static extern IntPtr ProductItemTable_At(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_Count")]
  public static extern int ProductItemTable_Count(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Find with a uint and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_Find__SWIG_0")]
  public static extern IntPtr ProductItemTable_Find__SWIG_0(HandleRef jarg1, uint jarg2, int jarg3);

  /// <summary>
  /// The same as __SWIG_0 without the int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_Find__SWIG_1")]
  public static extern IntPtr ProductItemTable_Find__SWIG_1(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes two uints and a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_FindByFeatureMap")]
  public static extern IntPtr ProductItemTable_FindByFeatureMap(HandleRef jarg1, uint jarg2, uint jarg3, bool jarg4);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_FindByItemReference")]
  public static extern IntPtr ProductItemTable_FindByItemReference(HandleRef jarg1, uint jarg2, ushort jarg3);

  /// <summary>
  /// Takes a uint and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_FindByProductItemIdentifier")]
  public static extern IntPtr ProductItemTable_FindByProductItemIdentifier(HandleRef jarg1, uint jarg2, HandleRef jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_IsEmpty")]
  public static extern bool ProductItemTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProductItemTable_Size")]
  public static extern int ProductItemTable_Size(HandleRef jarg1);

  /// <summary>
  /// Releases a ProgrammingEngine.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProgrammingEngine")]
  public static extern void delete_ProgrammingEngine(HandleRef jarg1);

  /// <summary>
  /// The constructor takes no arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_ProgrammingEngine")]
  public static extern IntPtr new_ProgrammingEngine();

  /// <summary>
  /// Five ints and a uint. NetworkAccessModeId and PortTypeId values are passed as ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_0")]
  public static extern int ProgrammingEngine_Initialize__SWIG_0(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6, uint jarg7);

  /// <summary>
  /// The same as __SWIG_0 without the uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_1")]
  public static extern int ProgrammingEngine_Initialize__SWIG_1(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6);

  /// <summary>
  /// __SWIG_2 and __SWIG_5 have the same managed signature, so only the extern name picks the
  /// native overload.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_2")]
  public static extern int ProgrammingEngine_Initialize__SWIG_2(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, bool jarg7);

  /// <summary>
  /// __SWIG_3, __SWIG_6, __SWIG_8 and __SWIG_9 all take three handles and two ints. Only the name
  /// separates these four.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_3")]
  public static extern int ProgrammingEngine_Initialize__SWIG_3(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6);

  /// <summary>
  /// __SWIG_4 and __SWIG_7 share this signature.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_4")]
  public static extern int ProgrammingEngine_Initialize__SWIG_4(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, uint jarg7);

  /// <summary>
  /// The same signature as __SWIG_2.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_5")]
  public static extern int ProgrammingEngine_Initialize__SWIG_5(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, bool jarg7);

  /// <summary>
  /// The same signature as __SWIG_3.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_6")]
  public static extern int ProgrammingEngine_Initialize__SWIG_6(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6);

  /// <summary>
  /// The same signature as __SWIG_4.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_7")]
  public static extern int ProgrammingEngine_Initialize__SWIG_7(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6, uint jarg7);

  /// <summary>
  /// The same signature as __SWIG_3.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_8")]
  public static extern int ProgrammingEngine_Initialize__SWIG_8(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6);

  /// <summary>
  /// The same signature as __SWIG_3.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_9")]
  public static extern int ProgrammingEngine_Initialize__SWIG_9(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, int jarg5, int jarg6);

  /// <summary>
  /// __SWIG_10 and __SWIG_11 have the same signature: four handles and two ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_10")]
  public static extern int ProgrammingEngine_Initialize__SWIG_10(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5, int jarg6, int jarg7);

  /// <summary>
  /// The same signature as __SWIG_10.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Initialize__SWIG_11")]
  public static extern int ProgrammingEngine_Initialize__SWIG_11(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5, int jarg6, int jarg7);

  /// <summary>
  /// Returns an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Reset")]
  public static extern int ProgrammingEngine_Reset(HandleRef jarg1);

  /// <summary>
  /// Each programmer getter returns a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_BoxProgrammer")]
  public static extern IntPtr ProgrammingEngine_BoxProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_EnablingProgrammer")]
  public static extern IntPtr ProgrammingEngine_EnablingProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_FirmItemProgrammer")]
  public static extern IntPtr ProgrammingEngine_FirmItemProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_ProductItemProgrammer")]
  public static extern IntPtr ProgrammingEngine_ProductItemProgrammer(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_TokenProgrammer")]
  public static extern IntPtr ProgrammingEngine_TokenProgrammer(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer that can be read through the CmActControl bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_CmAct")]
  public static extern IntPtr ProgrammingEngine_CmAct(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer that can be read through the CmSecurity bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_Security")]
  public static extern IntPtr ProgrammingEngine_Security(HandleRef jarg1);

  /// <summary>
  /// Returns the box table as a pointer, readable through the CmBoxTable bindings.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_TargetBoxes")]
  public static extern IntPtr ProgrammingEngine_TargetBoxes(HandleRef jarg1);

  /// <summary>
  /// The error code is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_LastErrorCode")]
  public static extern int ProgrammingEngine_LastErrorCode(HandleRef jarg1);

  /// <summary>
  /// The error text is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_LastErrorText")]
  public static extern IntPtr ProgrammingEngine_LastErrorText(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_IsDirectProgramming")]
  public static extern bool ProgrammingEngine_IsDirectProgramming(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProgrammingEngine_IsRemoteActivation")]
  public static extern bool ProgrammingEngine_IsRemoteActivation(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataParamSet_SWIGUpcast")]
  public static extern IntPtr ProtectedDataParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProtectedDataParamSet")]
  public static extern void delete_ProtectedDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataParamSet_GetClassType")]
  public static extern int ProtectedDataParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataParamSet_Data")]
  public static extern IntPtr ProtectedDataParamSet_Data(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataPio_SWIGUpcast")]
  public static extern IntPtr ProtectedDataPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_ProtectedDataPio")]
  public static extern void delete_ProtectedDataPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataPio_GetClassType")]
  public static extern int ProtectedDataPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The data is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataPio_Data")]
  public static extern IntPtr ProtectedDataPio_Data(HandleRef jarg1);

  /// <summary>
  /// The size is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_ProtectedDataPio_Size")]
  public static extern int ProtectedDataPio_Size(HandleRef jarg1);

  /// <summary>
  /// Releases an RsaKeyParamSet.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_RsaKeyParamSet")]
  public static extern void delete_RsaKeyParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_Clone")]
  public static extern IntPtr RsaKeyParamSet_Clone(HandleRef jarg1);

  /// <summary>
  /// Constructor overload without arguments.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_RsaKeyParamSet__SWIG_0")]
  public static extern IntPtr new_RsaKeyParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_RsaKeyParamSet__SWIG_1")]
  public static extern IntPtr new_RsaKeyParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Exponent, PrimeP and PrimeQ each come back as a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_Exponent")]
  public static extern IntPtr RsaKeyParamSet_Exponent(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_PrimeP")]
  public static extern IntPtr RsaKeyParamSet_PrimeP(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_PrimeQ")]
  public static extern IntPtr RsaKeyParamSet_PrimeQ(HandleRef jarg1);

  /// <summary>
  /// Returned as an int. RsaKeyLength is passed as its int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_KeyLength")]
  public static extern int RsaKeyParamSet_KeyLength(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_IsRandomKeyGeneration")]
  public static extern bool RsaKeyParamSet_IsRandomKeyGeneration(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_IsUserDefinedKeySet")]
  public static extern bool RsaKeyParamSet_IsUserDefinedKeySet(HandleRef jarg1);

  /// <summary>
  /// Takes an int, and RsaKeyLength is passed this way.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_SetKeyLength")]
  public static extern int RsaKeyParamSet_SetKeyLength(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes three handles, one for each of the Exponent, PrimeP and PrimeQ getters.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_SetKeys")]
  public static extern int RsaKeyParamSet_SetKeys(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_SetRandomKeyGeneration")]
  public static extern int RsaKeyParamSet_SetRandomKeyGeneration(HandleRef jarg1);

  /// <summary>
  /// Takes the exponent as a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_SetRandomKeyGenerationByExponent")]
  public static extern int RsaKeyParamSet_SetRandomKeyGenerationByExponent(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_RsaKeyParamSet_Reset")]
  public static extern void RsaKeyParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataParamSet_SWIGUpcast")]
  public static extern IntPtr SecretDataParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_SecretDataParamSet")]
  public static extern void delete_SecretDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataParamSet_GetClassType")]
  public static extern int SecretDataParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The extended type is a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataParamSet_ExtendedType")]
  public static extern byte SecretDataParamSet_ExtendedType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataParamSet_Data")]
  public static extern IntPtr SecretDataParamSet_Data(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataParamSet_IsRandomData")]
  public static extern bool SecretDataParamSet_IsRandomData(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataParamSet_Size")]
  public static extern int SecretDataParamSet_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataPio_SWIGUpcast")]
  public static extern IntPtr SecretDataPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_SecretDataPio")]
  public static extern void delete_SecretDataPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataPio_GetClassType")]
  public static extern int SecretDataPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SecretDataPio_Size")]
  public static extern int SecretDataPio_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinEnableBlock_SWIGUpcast")]
  public static extern IntPtr SimplePinEnableBlock_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_SimplePinEnableBlock")]
  public static extern void delete_SimplePinEnableBlock(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinEnableBlock_GetClassType")]
  public static extern int SimplePinEnableBlock_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_SimplePinParamSet")]
  public static extern void delete_SimplePinParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_Clone")]
  public static extern IntPtr SimplePinParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_SimplePinParamSet__SWIG_0")]
  public static extern IntPtr new_SimplePinParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_SimplePinParamSet__SWIG_1")]
  public static extern IntPtr new_SimplePinParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The block index is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_BlockIndex")]
  public static extern int SimplePinParamSet_BlockIndex(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_IsEnabled")]
  public static extern bool SimplePinParamSet_IsEnabled(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_IsTemporaryMode")]
  public static extern bool SimplePinParamSet_IsTemporaryMode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_NewAccessCode")]
  public static extern IntPtr SimplePinParamSet_NewAccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_TargetAccessCode")]
  public static extern IntPtr SimplePinParamSet_TargetAccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_TargetFirmCode")]
  public static extern uint SimplePinParamSet_TargetFirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetBlockIndex")]
  public static extern int SimplePinParamSet_SetBlockIndex(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetEnabled")]
  public static extern int SimplePinParamSet_SetEnabled(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// __SWIG_0 and __SWIG_1 have the same managed signature, so only the extern name decides.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetNewAccessCode__SWIG_0")]
  public static extern int SimplePinParamSet_SetNewAccessCode__SWIG_0(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The same signature as __SWIG_0.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetNewAccessCode__SWIG_1")]
  public static extern int SimplePinParamSet_SetNewAccessCode__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The same signature as __SWIG_1.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetTargetAccessCode__SWIG_0")]
  public static extern int SimplePinParamSet_SetTargetAccessCode__SWIG_0(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The same signature as __SWIG_0.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetTargetAccessCode__SWIG_1")]
  public static extern int SimplePinParamSet_SetTargetAccessCode__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetTargetFirmCode")]
  public static extern int SimplePinParamSet_SetTargetFirmCode(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_SetTemporaryMode")]
  public static extern int SimplePinParamSet_SetTemporaryMode(HandleRef jarg1, bool jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_IsEmpty")]
  public static extern bool SimplePinParamSet_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_IsParameterSet")]
  public static extern bool SimplePinParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_Reset")]
  public static extern void SimplePinParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_ResetParameter")]
  public static extern void SimplePinParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Verify returns an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_SimplePinParamSet_Verify")]
  public static extern int SimplePinParamSet_Verify(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_StatusPio_SWIGUpcast")]
  public static extern IntPtr StatusPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_StatusPio")]
  public static extern void delete_StatusPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_StatusPio_GetClassType")]
  public static extern int StatusPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returned as an int, which ProductItemStatusId is cast from.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_StatusPio_ProductItemStatus")]
  public static extern int StatusPio_ProductItemStatus(HandleRef jarg1);

  /// <summary>
  /// A function with no this object; jarg1 is an ordinary argument.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_CmHipGetVersion")]
  public static extern int CmHipGetVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TextPio_SWIGUpcast")]
  public static extern IntPtr TextPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TextPio")]
  public static extern void delete_TextPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TextPio_GetClassType")]
  public static extern int TextPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TextPio_Text")]
  public static extern IntPtr TextPio_Text(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TextPioParamSet_SWIGUpcast")]
  public static extern IntPtr TextPioParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TextPioParamSet")]
  public static extern void delete_TextPioParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TextPioParamSet_GetClassType")]
  public static extern int TextPioParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TextPioParamSet_Text")]
  public static extern IntPtr TextPioParamSet_Text(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinEnableBlock_SWIGUpcast")]
  public static extern IntPtr TimePinEnableBlock_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TimePinEnableBlock")]
  public static extern void delete_TimePinEnableBlock(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinEnableBlock_GetClassType")]
  public static extern int TimePinEnableBlock_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The disable time is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinEnableBlock_DisableTime")]
  public static extern IntPtr TimePinEnableBlock_DisableTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinEnableBlock_Text")]
  public static extern IntPtr TimePinEnableBlock_Text(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinEnableBlock_HasTimeLimit")]
  public static extern bool TimePinEnableBlock_HasTimeLimit(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TimePinParamSet")]
  public static extern void delete_TimePinParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_Clone")]
  public static extern IntPtr TimePinParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_TimePinParamSet__SWIG_0")]
  public static extern IntPtr new_TimePinParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_TimePinParamSet__SWIG_1")]
  public static extern IntPtr new_TimePinParamSet__SWIG_1(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_BlockIndex")]
  public static extern int TimePinParamSet_BlockIndex(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_IsEnabled")]
  public static extern bool TimePinParamSet_IsEnabled(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_IsTemporaryMode")]
  public static extern bool TimePinParamSet_IsTemporaryMode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_NewAccessCode")]
  public static extern IntPtr TimePinParamSet_NewAccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_TargetAccessCode")]
  public static extern IntPtr TimePinParamSet_TargetAccessCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_TargetFirmCode")]
  public static extern uint TimePinParamSet_TargetFirmCode(HandleRef jarg1);

  /// <summary>
  /// The time is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_DisableTime")]
  public static extern IntPtr TimePinParamSet_DisableTime(HandleRef jarg1);

  /// <summary>
  /// The increment is a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_DisableTimeIncrement")]
  public static extern uint TimePinParamSet_DisableTimeIncrement(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_IsRelativeDisableTime")]
  public static extern bool TimePinParamSet_IsRelativeDisableTime(HandleRef jarg1);

  /// <summary>
  /// The reference time is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_ReferenceTime")]
  public static extern int TimePinParamSet_ReferenceTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_Text")]
  public static extern IntPtr TimePinParamSet_Text(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetBlockIndex")]
  public static extern int TimePinParamSet_SetBlockIndex(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetEnabled")]
  public static extern int TimePinParamSet_SetEnabled(HandleRef jarg1, bool jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetNewAccessCode__SWIG_0")]
  public static extern int TimePinParamSet_SetNewAccessCode__SWIG_0(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetNewAccessCode__SWIG_1")]
  public static extern int TimePinParamSet_SetNewAccessCode__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetTargetAccessCode__SWIG_0")]
  public static extern int TimePinParamSet_SetTargetAccessCode__SWIG_0(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetTargetAccessCode__SWIG_1")]
  public static extern int TimePinParamSet_SetTargetAccessCode__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetTargetFirmCode")]
  public static extern int TimePinParamSet_SetTargetFirmCode(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetTemporaryMode")]
  public static extern int TimePinParamSet_SetTemporaryMode(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// Takes a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetText")]
  public static extern int TimePinParamSet_SetText(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Six ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetAbsoluteDisableTime")]
  public static extern int TimePinParamSet_SetAbsoluteDisableTime(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5, int jarg6, int jarg7);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetDisableTimeNever")]
  public static extern int TimePinParamSet_SetDisableTimeNever(HandleRef jarg1);

  /// <summary>
  /// A uint and an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_SetRelativeDisableTime")]
  public static extern int TimePinParamSet_SetRelativeDisableTime(HandleRef jarg1, uint jarg2, int jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_IsEmpty")]
  public static extern bool TimePinParamSet_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_IsParameterSet")]
  public static extern bool TimePinParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_Reset")]
  public static extern void TimePinParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_ResetParameter")]
  public static extern void TimePinParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Verify returns an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TimePinParamSet_Verify")]
  public static extern int TimePinParamSet_Verify(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferInfoPio_SWIGUpcast")]
  public static extern IntPtr TransferInfoPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TransferInfoPio")]
  public static extern void delete_TransferInfoPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferInfoPio_GetClassType")]
  public static extern int TransferInfoPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The ushort and uint pair, as for CmBox.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferInfoPio_MaskCode")]
  public static extern ushort TransferInfoPio_MaskCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferInfoPio_SerialCode")]
  public static extern uint TransferInfoPio_SerialCode(HandleRef jarg1);

  /// <summary>
  /// The transfer ID is a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferInfoPio_TransferId")]
  public static extern IntPtr TransferInfoPio_TransferId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TransferOptionParamSet")]
  public static extern void delete_TransferOptionParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_Clone")]
  public static extern IntPtr TransferOptionParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_TransferOptionParamSet__SWIG_0")]
  public static extern IntPtr new_TransferOptionParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_TransferOptionParamSet__SWIG_1")]
  public static extern IntPtr new_TransferOptionParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_LtkTransferTargets")]
  public static extern IntPtr TransferOptionParamSet_LtkTransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_MaxBorrowPeriod")]
  public static extern uint TransferOptionParamSet_MaxBorrowPeriod(HandleRef jarg1);

  /// <summary>
  /// The depth is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_TransferDepth")]
  public static extern int TransferOptionParamSet_TransferDepth(HandleRef jarg1);

  /// <summary>
  /// A single byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_TransferPermissions")]
  public static extern byte TransferOptionParamSet_TransferPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_TransferTargets")]
  public static extern IntPtr TransferOptionParamSet_TransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_TransferType")]
  public static extern int TransferOptionParamSet_TransferType(HandleRef jarg1);

  /// <summary>
  /// Takes a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_AddLtkTransferTarget")]
  public static extern int TransferOptionParamSet_AddLtkTransferTarget(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_AddTransferTarget")]
  public static extern int TransferOptionParamSet_AddTransferTarget(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_SetMaxBorrowPeriod")]
  public static extern int TransferOptionParamSet_SetMaxBorrowPeriod(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes no value besides the handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_SetMaxBorrowPeriodUnlimited")]
  public static extern int TransferOptionParamSet_SetMaxBorrowPeriodUnlimited(HandleRef jarg1);

  /// <summary>
  /// Takes a byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_SetTransferPermissions")]
  public static extern int TransferOptionParamSet_SetTransferPermissions(HandleRef jarg1, byte jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_SetTransferDepth")]
  public static extern int TransferOptionParamSet_SetTransferDepth(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_SetTransferType")]
  public static extern int TransferOptionParamSet_SetTransferType(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_IsParameterSet")]
  public static extern bool TransferOptionParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_ResetParameter")]
  public static extern void TransferOptionParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionParamSet_Reset")]
  public static extern void TransferOptionParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_SWIGUpcast")]
  public static extern IntPtr TransferOptionPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TransferOptionPio")]
  public static extern void delete_TransferOptionPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_GetClassType")]
  public static extern int TransferOptionPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_LtkTransferTargets")]
  public static extern IntPtr TransferOptionPio_LtkTransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_MaxBorrowPeriod")]
  public static extern uint TransferOptionPio_MaxBorrowPeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_TransferDepth")]
  public static extern int TransferOptionPio_TransferDepth(HandleRef jarg1);

  /// <summary>
  /// A single byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_TransferPermissions")]
  public static extern byte TransferOptionPio_TransferPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_TransferTargets")]
  public static extern IntPtr TransferOptionPio_TransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPio_TransferType")]
  public static extern int TransferOptionPio_TransferType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_SWIGUpcast")]
  public static extern IntPtr TransferOptionPioParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_TransferOptionPioParamSet")]
  public static extern void delete_TransferOptionPioParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_GetClassType")]
  public static extern int TransferOptionPioParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_LtkTransferTargets")]
  public static extern IntPtr TransferOptionPioParamSet_LtkTransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_MaxBorrowPeriod")]
  public static extern uint TransferOptionPioParamSet_MaxBorrowPeriod(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_TransferDepth")]
  public static extern int TransferOptionPioParamSet_TransferDepth(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_TransferPermissions")]
  public static extern byte TransferOptionPioParamSet_TransferPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_TransferTargets")]
  public static extern IntPtr TransferOptionPioParamSet_TransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_TransferType")]
  public static extern int TransferOptionPioParamSet_TransferType(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_TransferOptionPioParamSet_Parameters")]
  public static extern IntPtr TransferOptionPioParamSet_Parameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterParamSet_SWIGUpcast")]
  public static extern IntPtr UnitCounterParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UnitCounterParamSet")]
  public static extern void delete_UnitCounterParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterParamSet_GetClassType")]
  public static extern int UnitCounterParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterParamSet_Value")]
  public static extern uint UnitCounterParamSet_Value(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterParamSet_IsDecrement")]
  public static extern bool UnitCounterParamSet_IsDecrement(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterParamSet_IsIncrement")]
  public static extern bool UnitCounterParamSet_IsIncrement(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterPio_SWIGUpcast")]
  public static extern IntPtr UnitCounterPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UnitCounterPio")]
  public static extern void delete_UnitCounterPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterPio_GetClassType")]
  public static extern int UnitCounterPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UnitCounterPio_Value")]
  public static extern uint UnitCounterPio_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_SWIGUpcast")]
  public static extern IntPtr UniversalCmFilePropertySet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalCmFilePropertySet")]
  public static extern void delete_UniversalCmFilePropertySet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_GetClassType")]
  public static extern int UniversalCmFilePropertySet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_IsFullFeaturedInputFile")]
  public static extern bool UniversalCmFilePropertySet_IsFullFeaturedInputFile(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_IsVirtualMachineDetected")]
  public static extern bool UniversalCmFilePropertySet_IsVirtualMachineDetected(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_BindingFlags")]
  public static extern uint UniversalCmFilePropertySet_BindingFlags(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_CreatorName")]
  public static extern IntPtr UniversalCmFilePropertySet_CreatorName(HandleRef jarg1);

  /// <summary>
  /// The creator version parts are ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_CreatorMajorVersion")]
  public static extern int UniversalCmFilePropertySet_CreatorMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_CreatorMinorVersion")]
  public static extern int UniversalCmFilePropertySet_CreatorMinorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_CreatorBuildVersion")]
  public static extern int UniversalCmFilePropertySet_CreatorBuildVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_CreatorRevision")]
  public static extern int UniversalCmFilePropertySet_CreatorRevision(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_CmActId")]
  public static extern IntPtr UniversalCmFilePropertySet_CmActId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_DeviceId")]
  public static extern IntPtr UniversalCmFilePropertySet_DeviceId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_HardwareIdentifier")]
  public static extern IntPtr UniversalCmFilePropertySet_HardwareIdentifier(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_HostInfo")]
  public static extern IntPtr UniversalCmFilePropertySet_HostInfo(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_LicenseOptions")]
  public static extern uint UniversalCmFilePropertySet_LicenseOptions(HandleRef jarg1);

  /// <summary>
  /// Returned as an int, which PlatformId is cast from.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_Platform")]
  public static extern int UniversalCmFilePropertySet_Platform(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_PluginName")]
  public static extern IntPtr UniversalCmFilePropertySet_PluginName(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_ProductName")]
  public static extern IntPtr UniversalCmFilePropertySet_ProductName(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_SmartBindHeuristic")]
  public static extern int UniversalCmFilePropertySet_SmartBindHeuristic(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_SmartBindToleranceLevel")]
  public static extern int UniversalCmFilePropertySet_SmartBindToleranceLevel(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalCmFilePropertySet_TelephoneId")]
  public static extern uint UniversalCmFilePropertySet_TelephoneId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataCustomDataParamSet")]
  public static extern void delete_UniversalDataCustomDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataCustomDataParamSet_Clone")]
  public static extern IntPtr UniversalDataCustomDataParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataCustomDataParamSet__SWIG_0")]
  public static extern IntPtr new_UniversalDataCustomDataParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataCustomDataParamSet__SWIG_1")]
  public static extern IntPtr new_UniversalDataCustomDataParamSet__SWIG_1(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataCustomDataParamSet_Data")]
  public static extern IntPtr UniversalDataCustomDataParamSet_Data(HandleRef jarg1);

  /// <summary>
  /// Takes a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataCustomDataParamSet_SetData")]
  public static extern int UniversalDataCustomDataParamSet_SetData(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataCustomDataParamSet_Reset")]
  public static extern void UniversalDataCustomDataParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataParamSet")]
  public static extern void delete_UniversalDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_Clone")]
  public static extern IntPtr UniversalDataParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataParamSet__SWIG_0")]
  public static extern IntPtr new_UniversalDataParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataParamSet__SWIG_1")]
  public static extern IntPtr new_UniversalDataParamSet__SWIG_1(HandleRef jarg1);

  /// <summary>
  /// The index is an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_Index")]
  public static extern int UniversalDataParamSet_Index(HandleRef jarg1);

  /// <summary>
  /// Returns a native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_AesParameters")]
  public static extern IntPtr UniversalDataParamSet_AesParameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_RsaParameters")]
  public static extern IntPtr UniversalDataParamSet_RsaParameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_EccParameters")]
  public static extern IntPtr UniversalDataParamSet_EccParameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_CustomDataParameters")]
  public static extern IntPtr UniversalDataParamSet_CustomDataParameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_PasswordParameters")]
  public static extern IntPtr UniversalDataParamSet_PasswordParameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SecurityOptionParameters")]
  public static extern IntPtr UniversalDataParamSet_SecurityOptionParameters(HandleRef jarg1);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetIndex")]
  public static extern int UniversalDataParamSet_SetIndex(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetAesParameters")]
  public static extern int UniversalDataParamSet_SetAesParameters(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetRsaParameters")]
  public static extern int UniversalDataParamSet_SetRsaParameters(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetEccParameters")]
  public static extern int UniversalDataParamSet_SetEccParameters(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetCustomDataParameters")]
  public static extern int UniversalDataParamSet_SetCustomDataParameters(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetPasswordParameters")]
  public static extern int UniversalDataParamSet_SetPasswordParameters(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_SetSecurityOptionParameters")]
  public static extern int UniversalDataParamSet_SetSecurityOptionParameters(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes an int selector.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_IsParameterSet")]
  public static extern bool UniversalDataParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_ResetParameter")]
  public static extern void UniversalDataParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataParamSet_Reset")]
  public static extern void UniversalDataParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPasswordParamSet")]
  public static extern void delete_UniversalDataPasswordParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_Clone")]
  public static extern IntPtr UniversalDataPasswordParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataPasswordParamSet__SWIG_0")]
  public static extern IntPtr new_UniversalDataPasswordParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataPasswordParamSet__SWIG_1")]
  public static extern IntPtr new_UniversalDataPasswordParamSet__SWIG_1(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_Data")]
  public static extern IntPtr UniversalDataPasswordParamSet_Data(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_Password")]
  public static extern IntPtr UniversalDataPasswordParamSet_Password(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_IsDataSet")]
  public static extern bool UniversalDataPasswordParamSet_IsDataSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_IsPasswordSet")]
  public static extern bool UniversalDataPasswordParamSet_IsPasswordSet(HandleRef jarg1);

  /// <summary>
  /// Takes a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_SetData")]
  public static extern int UniversalDataPasswordParamSet_SetData(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_SetPassword")]
  public static extern int UniversalDataPasswordParamSet_SetPassword(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordParamSet_Reset")]
  public static extern void UniversalDataPasswordParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordRefList_SWIGUpcast")]
  public static extern IntPtr UniversalDataPasswordRefList_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPasswordRefList")]
  public static extern void delete_UniversalDataPasswordRefList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordRefList_GetClassType")]
  public static extern int UniversalDataPasswordRefList_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns an int, not a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordRefList_At")]
  public static extern int UniversalDataPasswordRefList_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordRefList_Contains")]
  public static extern bool UniversalDataPasswordRefList_Contains(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordRefList_IsEmpty")]
  public static extern bool UniversalDataPasswordRefList_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPasswordRefList_Size")]
  public static extern int UniversalDataPasswordRefList_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPermission_SWIGUpcast")]
  public static extern IntPtr UniversalDataPermission_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPermission")]
  public static extern void delete_UniversalDataPermission(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPermission_GetClassType")]
  public static extern int UniversalDataPermission_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPermission_PasswordReferences")]
  public static extern IntPtr UniversalDataPermission_PasswordReferences(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPermission_PermissionValue")]
  public static extern int UniversalDataPermission_PermissionValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_SWIGUpcast")]
  public static extern IntPtr UniversalDataPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPio")]
  public static extern void delete_UniversalDataPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_GetClassType")]
  public static extern int UniversalDataPio_GetClassType(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_ContentType")]
  public static extern int UniversalDataPio_ContentType(HandleRef jarg1);

  /// <summary>
  /// A native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_Data")]
  public static extern IntPtr UniversalDataPio_Data(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_Index")]
  public static extern int UniversalDataPio_Index(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_SecurityOptions")]
  public static extern IntPtr UniversalDataPio_SecurityOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_Size")]
  public static extern int UniversalDataPio_Size(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPio_Status")]
  public static extern int UniversalDataPio_Status(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSet_SWIGUpcast")]
  public static extern IntPtr UniversalDataPioParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPioParamSet")]
  public static extern void delete_UniversalDataPioParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSet_GetClassType")]
  public static extern int UniversalDataPioParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSet_Index")]
  public static extern int UniversalDataPioParamSet_Index(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSet_Parameters")]
  public static extern IntPtr UniversalDataPioParamSet_Parameters(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSetList_SWIGUpcast")]
  public static extern IntPtr UniversalDataPioParamSetList_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPioParamSetList")]
  public static extern void delete_UniversalDataPioParamSetList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSetList_GetClassType")]
  public static extern int UniversalDataPioParamSetList_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSetList_At")]
  public static extern IntPtr UniversalDataPioParamSetList_At(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSetList_IsEmpty")]
  public static extern bool UniversalDataPioParamSetList_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioParamSetList_Size")]
  public static extern int UniversalDataPioParamSetList_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioTable_SWIGUpcast")]
  public static extern IntPtr UniversalDataPioTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataPioTable")]
  public static extern void delete_UniversalDataPioTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioTable_GetClassType")]
  public static extern int UniversalDataPioTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioTable_FindByUniversalDataIndex")]
  public static extern IntPtr UniversalDataPioTable_FindByUniversalDataIndex(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioTable_At")]
  public static extern IntPtr UniversalDataPioTable_At(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioTable_IsEmpty")]
  public static extern bool UniversalDataPioTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataPioTable_Size")]
  public static extern int UniversalDataPioTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptions_SWIGUpcast")]
  public static extern IntPtr UniversalDataSecurityOptions_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataSecurityOptions")]
  public static extern void delete_UniversalDataSecurityOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptions_GetClassType")]
  public static extern int UniversalDataSecurityOptions_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptions_ProtectionOptions")]
  public static extern uint UniversalDataSecurityOptions_ProtectionOptions(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptions_UserPermissions")]
  public static extern IntPtr UniversalDataSecurityOptions_UserPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataSecurityOptionsParamSet")]
  public static extern void delete_UniversalDataSecurityOptionsParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_Clone")]
  public static extern IntPtr UniversalDataSecurityOptionsParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataSecurityOptionsParamSet__SWIG_0")]
  public static extern IntPtr new_UniversalDataSecurityOptionsParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UniversalDataSecurityOptionsParamSet__SWIG_1")]
  public static extern IntPtr new_UniversalDataSecurityOptionsParamSet__SWIG_1(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_ProtectionOptions")]
  public static extern uint UniversalDataSecurityOptionsParamSet_ProtectionOptions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_UserPermissions")]
  public static extern IntPtr UniversalDataSecurityOptionsParamSet_UserPermissions(HandleRef jarg1);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_AllowWithoutRestriction")]
  public static extern int UniversalDataSecurityOptionsParamSet_AllowWithoutRestriction(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Three ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_AllowWithPassword__SWIG_0")]
  public static extern int UniversalDataSecurityOptionsParamSet_AllowWithPassword__SWIG_0(HandleRef jarg1, int jarg2, int jarg3, int jarg4);

  /// <summary>
  /// Two ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_AllowWithPassword__SWIG_1")]
  public static extern int UniversalDataSecurityOptionsParamSet_AllowWithPassword__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Takes an int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_Deny")]
  public static extern int UniversalDataSecurityOptionsParamSet_Deny(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_SetProtectionOptions")]
  public static extern int UniversalDataSecurityOptionsParamSet_SetProtectionOptions(HandleRef jarg1, uint jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_IsParameterSet")]
  public static extern bool UniversalDataSecurityOptionsParamSet_IsParameterSet(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_ResetParameter")]
  public static extern void UniversalDataSecurityOptionsParamSet_ResetParameter(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataSecurityOptionsParamSet_Reset")]
  public static extern void UniversalDataSecurityOptionsParamSet_Reset(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSet_SWIGUpcast")]
  public static extern IntPtr UniversalDataUserPermissionParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataUserPermissionParamSet")]
  public static extern void delete_UniversalDataUserPermissionParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSet_GetClassType")]
  public static extern int UniversalDataUserPermissionParamSet_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSet_PasswordReferences")]
  public static extern IntPtr UniversalDataUserPermissionParamSet_PasswordReferences(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSet_PermissionType")]
  public static extern int UniversalDataUserPermissionParamSet_PermissionType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSet_PermissionValue")]
  public static extern int UniversalDataUserPermissionParamSet_PermissionValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_SWIGUpcast")]
  public static extern IntPtr UniversalDataUserPermissionParamSetTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataUserPermissionParamSetTable")]
  public static extern void delete_UniversalDataUserPermissionParamSetTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_GetClassType")]
  public static extern int UniversalDataUserPermissionParamSetTable_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Takes an int position.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_At")]
  public static extern IntPtr UniversalDataUserPermissionParamSetTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Returns void.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_Clear")]
  public static extern void UniversalDataUserPermissionParamSetTable_Clear(HandleRef jarg1);

  /// <summary>
  /// Takes an int key.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_Find")]
  public static extern IntPtr UniversalDataUserPermissionParamSetTable_Find(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_IsEmpty")]
  public static extern bool UniversalDataUserPermissionParamSetTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionParamSetTable_Size")]
  public static extern int UniversalDataUserPermissionParamSetTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionSet_SWIGUpcast")]
  public static extern IntPtr UniversalDataUserPermissionSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UniversalDataUserPermissionSet")]
  public static extern void delete_UniversalDataUserPermissionSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionSet_GetClassType")]
  public static extern int UniversalDataUserPermissionSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionSet_Read")]
  public static extern IntPtr UniversalDataUserPermissionSet_Read(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionSet_Write")]
  public static extern IntPtr UniversalDataUserPermissionSet_Write(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UniversalDataUserPermissionSet_Use")]
  public static extern IntPtr UniversalDataUserPermissionSet_Use(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UsagePeriodParamSet_SWIGUpcast")]
  public static extern IntPtr UsagePeriodParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UsagePeriodParamSet")]
  public static extern void delete_UsagePeriodParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UsagePeriodParamSet_GetClassType")]
  public static extern int UsagePeriodParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UsagePeriodParamSet_Value")]
  public static extern uint UsagePeriodParamSet_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UsagePeriodPio_SWIGUpcast")]
  public static extern IntPtr UsagePeriodPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UsagePeriodPio")]
  public static extern void delete_UsagePeriodPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserDataParamSet_SWIGUpcast")]
  public static extern IntPtr UserDataParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UserDataParamSet")]
  public static extern void delete_UserDataParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserDataPio_SWIGUpcast")]
  public static extern IntPtr UserDataPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UserDataPio")]
  public static extern void delete_UserDataPio(HandleRef jarg1);

  /// <summary>
  /// Releases a UserEntryParamSet.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_UserEntryParamSet")]
  public static extern void delete_UserEntryParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_Clone")]
  public static extern IntPtr UserEntryParamSet_Clone(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UserEntryParamSet__SWIG_0")]
  public static extern IntPtr new_UserEntryParamSet__SWIG_0();

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_new_UserEntryParamSet__SWIG_1")]
  public static extern IntPtr new_UserEntryParamSet__SWIG_1(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_IsSavePlainTextMode")]
  public static extern bool UserEntryParamSet_IsSavePlainTextMode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_IsSingleAllocation")]
  public static extern bool UserEntryParamSet_IsSingleAllocation(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_Mode")]
  public static extern int UserEntryParamSet_Mode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_NameListId")]
  public static extern uint UserEntryParamSet_NameListId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_PlainText")]
  public static extern IntPtr UserEntryParamSet_PlainText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_UseNameList")]
  public static extern bool UserEntryParamSet_UseNameList(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_Reset")]
  public static extern void UserEntryParamSet_Reset(HandleRef jarg1);

  /// <summary>
  /// Takes two handles.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetDomainAndUserName")]
  public static extern int UserEntryParamSet_SetDomainAndUserName(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);

  /// <summary>
  /// An int and a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetNameListId")]
  public static extern int UserEntryParamSet_SetNameListId(HandleRef jarg1, int jarg2, uint jarg3);

  /// <summary>
  /// An int and a handle.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetPlainText")]
  public static extern int UserEntryParamSet_SetPlainText(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// Takes a bool.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetSavePlainTextMode")]
  public static extern int UserEntryParamSet_SetSavePlainTextMode(HandleRef jarg1, bool jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetSingleAllocation")]
  public static extern int UserEntryParamSet_SetSingleAllocation(HandleRef jarg1, bool jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetUserDefinedText")]
  public static extern int UserEntryParamSet_SetUserDefinedText(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_UserEntryParamSet_SetUserName")]
  public static extern int UserEntryParamSet_SetUserName(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_SWIGUpcast")]
  public static extern IntPtr LicenseProfile_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LicenseProfile")]
  public static extern void delete_LicenseProfile(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_GetClassType")]
  public static extern int LicenseProfile_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_FirmCode")]
  public static extern uint LicenseProfile_FirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_FsbFirmCode")]
  public static extern uint LicenseProfile_FsbFirmCode(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_FsbProductCode")]
  public static extern uint LicenseProfile_FsbProductCode(HandleRef jarg1);

  /// <summary>
  /// A native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_Description")]
  public static extern IntPtr LicenseProfile_Description(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_FirmItemText")]
  public static extern IntPtr LicenseProfile_FirmItemText(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_OemId")]
  public static extern uint LicenseProfile_OemId(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsBoxBased")]
  public static extern bool LicenseProfile_IsBoxBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsBoxBasedFsbRequired")]
  public static extern bool LicenseProfile_IsBoxBasedFsbRequired(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsEncrypted")]
  public static extern bool LicenseProfile_IsEncrypted(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsFileBased")]
  public static extern bool LicenseProfile_IsFileBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsFileBasedCreate")]
  public static extern bool LicenseProfile_IsFileBasedCreate(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsFirmKeyAvailable")]
  public static extern bool LicenseProfile_IsFirmKeyAvailable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsFsbUpdateKeyAvailable")]
  public static extern bool LicenseProfile_IsFsbUpdateKeyAvailable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsPublicFirmKeyAvailable")]
  public static extern bool LicenseProfile_IsPublicFirmKeyAvailable(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsSecurityBoxRequired")]
  public static extern bool LicenseProfile_IsSecurityBoxRequired(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfile_IsTransferBased")]
  public static extern bool LicenseProfile_IsTransferBased(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_SWIGUpcast")]
  public static extern IntPtr LicenseProfileTable_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LicenseProfileTable")]
  public static extern void delete_LicenseProfileTable(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_GetClassType")]
  public static extern int LicenseProfileTable_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_At")]
  public static extern IntPtr LicenseProfileTable_At(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes a uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_Find")]
  public static extern IntPtr LicenseProfileTable_Find(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Takes two uints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_FindByFsbFirmCode")]
  public static extern IntPtr LicenseProfileTable_FindByFsbFirmCode(HandleRef jarg1, uint jarg2, uint jarg3);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_IsEmpty")]
  public static extern bool LicenseProfileTable_IsEmpty(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseProfileTable_Size")]
  public static extern int LicenseProfileTable_Size(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_SWIGUpcast")]
  public static extern IntPtr LicenseQuantityParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LicenseQuantityParamSet")]
  public static extern void delete_LicenseQuantityParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_GetClassType")]
  public static extern int LicenseQuantityParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_AreAccessPermissionsSet")]
  public static extern bool LicenseQuantityParamSet_AreAccessPermissionsSet(HandleRef jarg1);

  /// <summary>
  /// A 4-byte BOOL result.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_IsDecrement")]
  public static extern bool LicenseQuantityParamSet_IsDecrement(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_IsIncrement")]
  public static extern bool LicenseQuantityParamSet_IsIncrement(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_IsLicenseTagSet")]
  public static extern bool LicenseQuantityParamSet_IsLicenseTagSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_IsValueSet")]
  public static extern bool LicenseQuantityParamSet_IsValueSet(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_AccessPermissions")]
  public static extern uint LicenseQuantityParamSet_AccessPermissions(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_LicenseTag")]
  public static extern uint LicenseQuantityParamSet_LicenseTag(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityParamSet_Value")]
  public static extern uint LicenseQuantityParamSet_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityPio_SWIGUpcast")]
  public static extern IntPtr LicenseQuantityPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LicenseQuantityPio")]
  public static extern void delete_LicenseQuantityPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityPio_GetClassType")]
  public static extern int LicenseQuantityPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityPio_AccessPermissions")]
  public static extern uint LicenseQuantityPio_AccessPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityPio_LicenseTag")]
  public static extern uint LicenseQuantityPio_LicenseTag(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseQuantityPio_Value")]
  public static extern uint LicenseQuantityPio_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_SWIGUpcast")]
  public static extern IntPtr LicenseTransferVendorPermissions_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LicenseTransferVendorPermissions")]
  public static extern void delete_LicenseTransferVendorPermissions(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_GetClassType")]
  public static extern int LicenseTransferVendorPermissions_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_FirmCode")]
  public static extern uint LicenseTransferVendorPermissions_FirmCode(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_AllowedTransferDepth")]
  public static extern int LicenseTransferVendorPermissions_AllowedTransferDepth(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_AllowedLtkTransferTargets")]
  public static extern IntPtr LicenseTransferVendorPermissions_AllowedLtkTransferTargets(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_AllowedTransferTargets")]
  public static extern IntPtr LicenseTransferVendorPermissions_AllowedTransferTargets(HandleRef jarg1);

  /// <summary>
  /// A single byte.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_TransferPermissions")]
  public static extern byte LicenseTransferVendorPermissions_TransferPermissions(HandleRef jarg1);

  /// <summary>
  /// Takes an int and returns a 4-byte BOOL.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LicenseTransferVendorPermissions_IsTransferTypeAllowed")]
  public static extern bool LicenseTransferVendorPermissions_IsTransferTypeAllowed(HandleRef jarg1, int jarg2);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LingerTimeParamSet_SWIGUpcast")]
  public static extern IntPtr LingerTimeParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LingerTimeParamSet")]
  public static extern void delete_LingerTimeParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LingerTimeParamSet_GetClassType")]
  public static extern int LingerTimeParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LingerTimeParamSet_Value")]
  public static extern uint LingerTimeParamSet_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LingerTimePio_SWIGUpcast")]
  public static extern IntPtr LingerTimePio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_LingerTimePio")]
  public static extern void delete_LingerTimePio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LingerTimePio_GetClassType")]
  public static extern int LingerTimePio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_LingerTimePio_Value")]
  public static extern uint LingerTimePio_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_SWIGUpcast")]
  public static extern IntPtr MaintenancePeriodParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_MaintenancePeriodParamSet")]
  public static extern void delete_MaintenancePeriodParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_GetClassType")]
  public static extern int MaintenancePeriodParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A native object pointer.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_StartTime")]
  public static extern IntPtr MaintenancePeriodParamSet_StartTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_EndTime")]
  public static extern IntPtr MaintenancePeriodParamSet_EndTime(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_StartPeriodValue")]
  public static extern uint MaintenancePeriodParamSet_StartPeriodValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_EndPeriodValue")]
  public static extern uint MaintenancePeriodParamSet_EndPeriodValue(HandleRef jarg1);

  /// <summary>
  /// A uint.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_EndPeriodIncrement")]
  public static extern uint MaintenancePeriodParamSet_EndPeriodIncrement(HandleRef jarg1);

  /// <summary>
  /// An int.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodParamSet_ReferenceTime")]
  public static extern int MaintenancePeriodParamSet_ReferenceTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodPio_SWIGUpcast")]
  public static extern IntPtr MaintenancePeriodPio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_MaintenancePeriodPio")]
  public static extern void delete_MaintenancePeriodPio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodPio_GetClassType")]
  public static extern int MaintenancePeriodPio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodPio_StartPeriodValue")]
  public static extern uint MaintenancePeriodPio_StartPeriodValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodPio_EndPeriodValue")]
  public static extern uint MaintenancePeriodPio_EndPeriodValue(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodPio_StartTime")]
  public static extern IntPtr MaintenancePeriodPio_StartTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaintenancePeriodPio_EndTime")]
  public static extern IntPtr MaintenancePeriodPio_EndTime(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaximumEncryptionRateParamSet_SWIGUpcast")]
  public static extern IntPtr MaximumEncryptionRateParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_MaximumEncryptionRateParamSet")]
  public static extern void delete_MaximumEncryptionRateParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaximumEncryptionRateParamSet_GetClassType")]
  public static extern int MaximumEncryptionRateParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// A ushort.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaximumEncryptionRateParamSet_Value")]
  public static extern ushort MaximumEncryptionRateParamSet_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaximumEncryptionRatePio_SWIGUpcast")]
  public static extern IntPtr MaximumEncryptionRatePio_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_MaximumEncryptionRatePio")]
  public static extern void delete_MaximumEncryptionRatePio(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaximumEncryptionRatePio_GetClassType")]
  public static extern int MaximumEncryptionRatePio_GetClassType(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MaximumEncryptionRatePio_Value")]
  public static extern ushort MaximumEncryptionRatePio_Value(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionParamSet_SWIGUpcast")]
  public static extern IntPtr MinVersionParamSet_SWIGUpcast(IntPtr jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_delete_MinVersionParamSet")]
  public static extern void delete_MinVersionParamSet(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionParamSet_GetClassType")]
  public static extern int MinVersionParamSet_GetClassType(HandleRef jarg1);

  /// <summary>
  /// The version parts are ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionParamSet_CmRuntimeMajorVersion")]
  public static extern int MinVersionParamSet_CmRuntimeMajorVersion(HandleRef jarg1);

  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionParamSet_CmRuntimeMinorVersion")]
  public static extern int MinVersionParamSet_CmRuntimeMinorVersion(HandleRef jarg1);

  /// <summary>
  /// The last of the three version ints.
  /// </summary>
  [DllImport("TeldevelCmHipApi", EntryPoint="CSharp_MinVersionParamSet_CmRuntimeBuildVersion")]
  public static extern int MinVersionParamSet_CmRuntimeBuildVersion(HandleRef jarg1);
}

}
