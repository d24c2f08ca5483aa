/*
 * Passes a managed string callback to the native RegisterDebugCallback so that native code can
 * report debug messages.
 */
using System.Runtime.InteropServices;

namespace VHACD_Sharp
{
    public class VHACDDebugger
    {
        public delegate void DebugCallback(string message);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void RegisterDebugCallback(DebugCallback callback);

        public static void SetDebugMethod(DebugCallback callback)
        {
            RegisterDebugCallback(callback);
        }
    }
}
