/*
 * Wraps a native handle in Pointer and offers null checks that throw library exceptions, plus a
 * dispose pattern that releases the handle once. Subclasses supply DisposePointer, and both
 * Dispose and the finalizer go through Dispose(bool).
 */
using System;
using LorneNex.Exceptions;

namespace LorneNex;

public abstract class DtkBaseClass : IDisposable
{
    public IntPtr Pointer { get; protected set; }

    public DtkBaseClass()
    {
    }

    public DtkBaseClass(IntPtr ptr)
    {
        Pointer = ptr;
    }

    public virtual bool IsNull()
    {
        return Pointer == IntPtr.Zero;
    }

    protected void CheckIntParam(bool shouldBeTrue)
    {
        // A failed parameter check raises ApiInvalidValueException instead of the null-pointer
        // exception that Check(bool) throws.
        Check(shouldBeTrue, new ApiInvalidValueException(
            GetType()));
    }

    protected void Check(bool shouldBeTrue)
    {
        if (!shouldBeTrue)
            throw new ApiNullpointerException(GetType());
    }

    protected void Check(bool shouldBeTrue, Exception exceptionIfFalse)
    {
        if (!shouldBeTrue)
            throw exceptionIfFalse;
    }

    public static void StaticCheck(bool shouldBeTrue)
    {
        if (!shouldBeTrue)
            throw new ApiNullpointerException(typeof(DtkBaseClass));
    }

    public void CheckClass()
    {
        if (IsNull())
            throw new ApiNullpointerException(GetType());
    }

    public static bool IsPtrNull(IntPtr ptr)
    {
        return ptr == IntPtr.Zero;
    }

    protected abstract void DisposePointer();

    #region IDispose

    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool bDisposing)
    {
        if (Pointer != IntPtr.Zero)
        {
            DisposePointer();
            // Zeroing the handle after release makes a repeated Dispose, or a later finalizer run,
            // skip DisposePointer.
            Pointer = IntPtr.Zero;
        }

        // Only the explicit Dispose path suppresses finalization, because the finalizer passes
        // false.
        if (bDisposing) GC.SuppressFinalize(this);
    }

    ~DtkBaseClass()
    {
        Dispose(false);
    }

    #endregion
}
