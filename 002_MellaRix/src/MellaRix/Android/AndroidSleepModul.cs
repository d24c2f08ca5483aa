using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.SelectionTool;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Android
{
    /// <summary>
    /// Leaves the shared room when the app pauses on Android and, on resume, resets the scene and
    /// rejoins the same room code.
    /// </summary>
    public class AndroidSleepModul : MonoBehaviour
    {
        #region Values

        private string _code = "";
        
        private bool _isAwake = true;

        private FileData _fileData;

        /// <summary>
        /// Reads the same flag as _isAwake; it stays true after resume until the first graspable
        /// synchronization clears it.
        /// </summary>
        public bool IsAwakening => _isAwake;

        #endregion

        #region Unity Functions

        /// <summary>
        /// Subscription to graspable synchronization and failed connection to the room.
        /// </summary>
        private void Start()
        {
            // The handlers subscribed here are never removed, so this component must live as long
            // as both managers.
            GraspableManager.Instance.OnGraspableSynchronization += GraspableSynchronization;
            NetworkManager.Instance.OnJoinFailed += JoinFailed;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checking for activation.
        /// </summary>
        /// <returns>Valid/invalid condition.</returns>
        private bool CanSleep()
        {
            // Only Android devices in an online room take part; elsewhere pause and resume are
            // ignored.
            if (!UserPermissions.IsAndroid) return false;
            if (!UserPermissions.IsInOnlineRoom) return false;
            
            return true;
        }

        /// <summary>
        /// Closing and subsequent opening of the application.
        /// </summary>
        /// <param name="pause">Application closed/application opened.</param>
        private void OnApplicationPause(bool pause)
        {
            // Recomputed on every pause and resume, so the flag reflects the state at the moment
            // of each transition.
            ApplicationManager.InCOOPPause = CanSleep();
            if (!ApplicationManager.InCOOPPause) return;
            SelectionToolManager.Instance.GraspableToolEnable(false);
            if (pause) PauseAndroid();
            else AwakeAndroid();
        }

        /// <summary>
        /// Returning the object to its place, closing the UI elements and leaving the room.
        /// </summary>
        private void PauseAndroid()
        {
            // Cleared here so JoinFailed does not disconnect again while the app is paused.
            _isAwake = false;
            MenuSwitcher.Instance.CloseAllPanel();
            HandMenuManager.Instance.ResetHandMenu();
            SelectionToolManager.Instance.GraspableToolEnable(false);
            SelectionToolManager.Instance.UpdateSelection();
            // The room code and file data are captured before Disconnect, which is expected to
            // leave the room code unavailable.
            _code = NetworkManager.Instance.RoomCode.Trim();
            _fileData = FileManager.Instance.GetFileData;
            
            // An empty path, hash or room code aborts the pause before Disconnect, so the session
            // stays connected.
            if (_fileData.Path == "") throw new System.NullReferenceException("_fileData.Path = 0");
            if (_fileData.Hash == "") throw new System.NullReferenceException("_fileData.Hash = 0");
            if (_code == "") throw new System.NullReferenceException("Room Code = 0");

            NetworkManager.Instance.Disconnect();
        }

        /// <summary>
        /// Resetting the scene and re-entering the session.
        /// </summary>
        private void AwakeAndroid()
        {
            ApplicationManager.InCOOPPause = false;
            _isAwake = true;
            // Without a stored room code or file path there is nothing to rejoin, so resume stops
            // after clearing the pause flag.
            if (_code == "")
            {
                Debug.Log("Room Code = 0");
                return;
            }
            
            if (_fileData.Path == "")
            {
                Debug.Log("_fileData.Path = 0");
                return;
            }
            // Rejoining waits for the scene reset; CommandResetFinish runs only when the reset
            // reports success.
            Singleton<CommandReset>.Instance.Reset(x => { CommandResetFinish(x); });
        }

        /// <summary>
        /// Retrying to connect to the session in case of failure.
        /// </summary>
        private void JoinFailed(short returnCode, string message)
        {
            // After a failed rejoin, disconnect only while awake; a paused app has already left
            // the room.
            if(_isAwake) NetworkManager.Instance.Disconnect();
        }

        /// <summary>
        /// Re-connection.
        /// </summary>
        /// <param name="finish">Return value - completion status.</param>
        private void CommandResetFinish(bool finish)
        {
            // A failed reset skips the rejoin, leaving the app outside the session.
            if (!finish) return;
            NetworkSynchronization.Instance.SynchronizationRequestFromMaster();
            // Rejoins the room code saved during PauseAndroid.
            CoopManager.Instance.CoopRoomChange(_code, false);
        }

        /// <summary>
        /// Receiving a graspable synchronization.
        /// </summary>
        private void GraspableSynchronization()
        {
            // Only the first synchronization after resume refreshes the selection; the flag is
            // then cleared so later ones are ignored.
            if (!_isAwake) return;
            
            SelectionToolManager.Instance.UpdateSelection();
            _isAwake = false;
        }

        #endregion
    }
}
