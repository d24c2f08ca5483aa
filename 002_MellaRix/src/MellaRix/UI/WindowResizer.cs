using System.Collections;
using UnityEngine;

namespace MellaRix.UI
{
    /// <summary>
    /// Sizes the window to a fixed physical size of 182.4 by 114 mm.
    /// </summary>
    public class WindowResizer : MonoBehaviour
    {
        private const float MM_TO_INCH = 1 / 25.4f;

        void Start()
        {
            StartCoroutine(SetTargetResolution());
        }

        /// <summary>
        /// The resize and title bar hiding run twice, with a frame between each step, after the
        /// window gains focus.
        /// </summary>
        IEnumerator SetTargetResolution()
        {
            //Wartet bis das Fenster den Focus hat, da sonst die Einstellungen nicht übernommen werden.
            yield return new WaitUntil(() => Application.isFocused);

            Resolution target = GetTargetResolution();
            Screen.SetResolution(target.width, target.height, FullScreenMode.Windowed);
            yield return null;
            Window.ApplicationWindow.HideTitleBar();
            yield return null;

            target = GetTargetResolution();
            Screen.SetResolution(target.width, target.height, FullScreenMode.Windowed);
            yield return null;
            Window.ApplicationWindow.HideTitleBar();
            yield return null;
        }

        /// <summary>
        /// Converts mm to inches to pixels. At 96 dpi: 182.4 × 0.03937008 × 96 ≈ 689, and 114 ×
        /// 0.03937008 × 96 ≈ 431. If Screen.dpi reports 0, the current window size is kept.
        /// </summary>
        private Resolution GetTargetResolution()
        {
            if (Screen.dpi <= 0)
                return new Resolution() { width = Screen.width, height = Screen.height };
            return new Resolution()
            {
                width = Mathf.RoundToInt(182.40f * 0.03937008f * Screen.dpi),
                height = Mathf.RoundToInt(114.00f * 0.03937008f * Screen.dpi)
            };
        }
    }
}
