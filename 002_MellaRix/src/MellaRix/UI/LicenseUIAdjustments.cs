/*
 * On Start, uses Windows user32 calls to set the active window's title to the product name, a
 * space and the version. The title also gets " - " and the license identifier when that identifier
 * is not empty.
 */
using System.Runtime.InteropServices;
using MellaRix.Licensing;
using UnityEngine;

namespace MellaRix.UI
{
    public class LicenseUIAdjustments : MonoBehaviour
    {
        private void Start() => SetWindowTitle();

        private void SetWindowTitle()
        {
            var window = GetActiveWindow();
            var title = Application.productName + " " + Application.version;

            var identifier = LicenseIdentifierHelper.GetIdentifier();
            if (identifier.Length > 0)
                title += " - " + identifier;

            SetWindowText(window, title);
        }

        [DllImport("user32.dll")]
        public static extern bool SetWindowText(System.IntPtr hwnd, string lpString);

        [DllImport("user32.dll")]
        public static extern System.IntPtr GetActiveWindow();
    }
}
