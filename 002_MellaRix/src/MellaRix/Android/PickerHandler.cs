using UnityEngine;

namespace MellaRix.Android
{
    /// <summary>
    /// Receives file or folder URIs from the native side and forwards them to the shared SAF
    /// picker.
    /// </summary>
    public class PickerHandler : MonoBehaviour
    {
        #region Methods

        /// <summary>
        /// Method to open the file on android through Storage Access Framework.
        /// For android version 29.
        /// </summary>
        /// <param name="uri">File pathway.</param>
        public void OnFilePicked(string uri)
        {
            Singleton<AndroidManager>.Instance.PickerSAF.OnFilePicked(uri);
        }

        /// <summary>
        /// Same forwarding as FolderPickerHandler, reached through this handler object.
        /// </summary>
        public void OnFolderPicked(string uri)
        {
            Singleton<AndroidManager>.Instance.PickerSAF.OnFolderPicked(uri);
        }

        #endregion
    }
}
