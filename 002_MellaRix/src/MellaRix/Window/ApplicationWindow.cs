using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace MellaRix.Window
{
    /// <summary>
    /// The app's own desktop window. On Windows the title bar (caption and frame) can be removed, so
    /// the licence dialog and the small windows show only their own UI.
    /// </summary>
    public static class ApplicationWindow
    {
        private const int GWL_STYLE = -16;
        private const long WS_CAPTION = 0x00C00000L;
        private const long WS_THICKFRAME = 0x00040000L;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_FRAMECHANGED = 0x0020;

        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
        private static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
        private static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

        /// <summary>
        /// Removes caption and sizing frame from the active window (Windows only; other platforms
        /// keep their window decoration).
        /// </summary>
        public static void HideTitleBar()
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                Debug.Log("ApplicationWindow: the title bar can only be hidden on Windows.");
                return;
            }
            IntPtr window = GetActiveWindow();
            if (window == IntPtr.Zero)
            {
                return;
            }
            long style = GetWindowLongPtr(window, GWL_STYLE).ToInt64();
            style &= ~(WS_CAPTION | WS_THICKFRAME);
            SetWindowLongPtr(window, GWL_STYLE, new IntPtr(style));
            SetWindowPos(window, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
