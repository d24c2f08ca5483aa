using UnityEngine;

namespace MellaRix.Android
{
    /// <summary>
    /// Receives the folder URI from the native side and forwards it to the shared SAF picker.
    /// </summary>
    public class FolderPickerHandler : MonoBehaviour
    {
        #region Methods
        
        /// <summary>
        /// Method to open folder on android through Storage Access Framework.
        /// For newer android version.
        /// </summary>
        /// <param name="uri">Folder pathway.</param>
        public void OnFolderPicked(string uri)
        {
            Debug.Log("OnFolderPicked URI: " + uri);
            Singleton<AndroidManager>.Instance.PickerSAF.OnFolderPicked(uri);
        }
        
        #endregion
    }
}
