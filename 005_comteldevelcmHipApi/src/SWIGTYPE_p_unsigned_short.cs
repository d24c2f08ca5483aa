/*
 * Holds a raw native pointer that is only passed back to native calls; this class never frees it
 * at all.
 */
using System;
using System.Runtime.InteropServices;

namespace com.teldevel.cm.HipApi {

public class SWIGTYPE_p_unsigned_short {
  private HandleRef swigCPtr;

  /// <summary>
  /// futureUse is ignored, and no ownership is recorded.
  /// </summary>
  internal SWIGTYPE_p_unsigned_short(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_unsigned_short() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_unsigned_short obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
}
