/*
 * Shares the current scene file record over Photon from the master client and, on the other
 * clients, decides how to obtain that file. The master serializes its FileData and sends it by RPC
 * to one joining player or to every other player; a client can also ask for it through
 * RequestFileDataFromHost. A receiving client compares the record with its own and clears or
 * refreshes the scene. It then looks for the file at the master's path and then at a local path,
 * checking the hash each time. If neither copy matches, it asks the peer network for a transfer or
 * falls back to a manual selection menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MellaRix.Localization;
using MellaRix.Networking.NetworksBridge;
using MellaRix.Networking.PeerNetwork;
using MellaRix.UI;
using MellaRix.Utilities;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace MellaRix.Networking.NetworkFile
{
    [RequireComponent(typeof(PhotonView))]
    public class FileDataNetwork : MonoBehaviour
    {
        private PhotonView _photonView;

        private FileData _lastArrivedDate;
        private FileData _masterFile;

        private void Awake()
        {
            // Subscribed in Awake, so the NetworkManager and FileManager singletons must already
            // exist when this component wakes.
            NetworkManager.Instance.OnUserJoined += UserJoined;
            FileManager.Instance.OnRequestFileToHost += RequestFile;
            _photonView = gameObject.GetComponent<PhotonView>();
        }

        #region RPCs
        private void UserJoined(Player player)
        {
            RoomFileSharing(player);
        }
        public void RequestFile()
        {
            RoomFileSharing();
        }
        public void RoomFileSharing(Player player = null)
        {
            FileData _sceneFile = FileManager.Instance.GetFileData;
            // Nothing is sent when there is no complete file record, or when
            // UserPermissions.IsFileFormatContains does not accept its path.
            if (_sceneFile == null) return;

            if (!UserPermissions.IsFileFormatContains(_sceneFile.Path)) return;

            // Master Started process for file transmission
            // All Clients should wait for File data and use appropriate methods
            if (UserPermissions.IsMaster)
            {
                NetworkSuspensionManager.Instance.StartNetworkTransmission();
                // If File data invalid create empty error array for transmission
                byte[] serealizedData = SerializeData(_sceneFile);
                // A failed serialization is sent as an empty array, which receivers read as a room
                // without a loaded file.
                if (serealizedData == null) serealizedData = new byte[0];

                // A null player means broadcasting to RpcTarget.Others; UserJoined passes the new
                // player so that only that player gets the record.
                if (player != null)
                {
                    // Start File Data reading for single player
                    _photonView.RPC("LoadTransmittedFile", player, serealizedData);
                    CCLogger.LogInfo("Share files to a specific Player (" + player.ActorNumber + ")");
                }
                else
                {
                    _photonView.RPC("LoadTransmittedFile", RpcTarget.Others, serealizedData);
                    CCLogger.LogInfo("Share files to Everyone in the room");
                }
            }
        }

        public void ResetFileData()
        {
            // The master already holds the record, so only non-master clients ask for it, naming
            // themselves so the reply goes back to them alone.
            if (!UserPermissions.IsMaster)
            {
                Player localPlayer = NetworkUserManager.Instance.LocalUser.Player;
                _photonView.RPC("RequestFileDataFromHost", RpcTarget.MasterClient, localPlayer);
            }
        }

        [PunRPC]
        public void LoadTransmittedFile(byte[] data)
        {
            // Starts from an empty record, so an empty payload leads to the branch that cleans the
            // scene.
            _masterFile = new FileData();

            if (data.Length != 0) _masterFile = DeserializeData(data);

            if (_masterFile.Exists)
            {
                // When ReplaceFileData returns true, the scene is cleared and the file search
                // starts; otherwise the current file is treated as the one the room uses, and the
                // scene is only refreshed.
                if (UserPermissions.ReplaceFileData(_masterFile))
                {
                    CCLogger.LogInfo("Start importing the file from the COOP room. Path : " + _masterFile.Path);
                    FileManager.Instance.FileNotExistsCleanScene(true);
                    // Start Transmitted File Checking
                    StartCoroutine(CheckFileExists(_masterFile));
                }
                else
                {
                    // Start FileDialog menu/ Editor menu
                    FileManager.Instance.FileExistsRefreshScene();
                    CCLogger.LogInfo("The actual file is the same one used in the COOP room.");
                }
            }
            else
            {
                // Delete Scene & start FileDialog menu/ Editor menu
                FileManager.Instance.FileNotExistsCleanScene(false);
                CCLogger.LogInfo("The COOP room does not have a loaded faiel.");
            }
        }

        [PunRPC]
        public void RequestFileDataFromHost(Player player)
        {
            RoomFileSharing(player);
        }

        #endregion

        #region Serilization - Deserilization
        private byte[] SerializeData(FileData file)
        {
            return NetworkUtility.Serialize(file);
        }

        private FileData DeserializeData(byte[] fileData)
        {
            // An empty array maps to an empty record instead of reaching the deserializer.
            if (fileData.Length == 0) return new FileData();
            return NetworkUtility.Deserialize<FileData>(fileData);
        }
        #endregion

        #region Start Load Process
        /// <summary>
        /// The search tries the master's exact path first, then the same file under IOUtility's
        /// local path; a zero-length file counts as absent. Only when both fail is a transfer
        /// requested, and only if ReadyForFileTransfer is set; otherwise the manual selection menu
        /// opens.
        /// </summary>
        private IEnumerator CheckFileExists(FileData masterFile)
        {
            if (File.Exists(masterFile.Path) && File.ReadAllBytes(masterFile.Path).Length != 0)
            {
                yield return CheckHash(masterFile.Path, masterFile.Hash);
                CCLogger.LogInfo("The file was found on the same path as the master's.");
                yield break;
            }
            string localPath = IOUtility.GetLocalFilePath(masterFile.Path);
            if (File.Exists(localPath) && File.ReadAllBytes(localPath).Length != 0)
            {
                yield return CheckHash(localPath, masterFile.Hash, isLocal: true);
                CCLogger.LogInfo("The file is found on the local path in the 3D Models folder");
                yield break;
            }
            Debug.Log("CheckFileExists = " + localPath + "/" + UserPermissions.ReadyForFileTransfer);
            if (UserPermissions.ReadyForFileTransfer)
            {
                MenuSwitcher.Instance.DataProgres();
                PeerNetworkManager.Instance.OnTransmissionProgress(0, LocalizationManager.Instance.Messages.PROGRESS_TRANSMIT_REQUEST.Msg, LocalizationManager.Instance.Messages.PROGRESS_TRANSMIT_KEEP.Msg);
                // The callback reports whether the transfer succeeded: true loads the file from
                // the local path, and false opens manual selection.
                NetworkBridge.Instance.RequestFile(masterFile, (x) =>
                {
                    ResponseForNetworkFileTransmission(x, masterFile);
                });
            }
            else
            {
                ResponseForNetworkFileTransmission(false, masterFile);
            }
        }

        /// <summary>
        /// Waits for the asynchronous hash by polling a flag once per frame, and loads the file
        /// when the hash matches. On a mismatch of a local copy while connected to a host peer,
        /// that copy is removed or renamed according to the config, and the search restarts without
        /// it. Any other mismatch goes to manual selection.
        /// </summary>
        private IEnumerator CheckHash(string path, string hash, bool isLocal = false)
        {
            IFileHash fileHash = new PartitionedMD5FileHash();
            string newHash = null;
            bool calculateHashFinished = false;
            fileHash.CalculateHashAsync(path, (string h) =>
            {
                newHash = h;
                calculateHashFinished = true;
            });
            while (!calculateHashFinished) yield return null;
            if (hash == newHash) FileManager.Instance.StartLoadProcess(new List<string> { path }, UI.MenuTypes.Both);
            else
            {
                // If mismatch - remove/rename existing file on device 
                // and reload file again from master client
                if (UserPermissions.IsConnectToHostPeer && isLocal && File.Exists(path))
                {
                    // When both config options are set, removal is checked first and wins.
                    if (Configuration.ConfigManager.Instance.Coop.RemoveExistingFile)
                    {
                        yield return RemoveOldFile(path);
                        // Restarts with _masterFile, the latest received record, rather than the
                        // record this search began with.
                        yield return CheckFileExists(_masterFile);
                        yield break;
                    }
                    if (Configuration.ConfigManager.Instance.Coop.RenameExistingFile)
                    {
                        yield return RenameOldFile(path);
                        yield return CheckFileExists(_masterFile);
                        yield break;
                    }
                }
                ManualFileSearch(_masterFile);
            }
        }

        private IEnumerator RemoveOldFile(string path)
        {
            File.Delete(path);
            // Waits frame by frame until the file system no longer reports the file before going
            // on.
            while (File.Exists(path))
                yield return null;
            CCLogger.LogInfo("The found old file will be deleted.");
        }

        private IEnumerator RenameOldFile(string path)
        {
            string dir = Path.GetDirectoryName(path);
            string fileWithoutExt = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            string newPath;

            // Inserts the current time and then the date, in HH_mm_ss-dd_MM_yyyy form, before the
            // extension, so the old copy stays in the same folder under a new name.
            string dateTime = System.DateTime.Now.ToString("HH_mm_ss-dd_MM_yyyy");
            // Variables for sure: directory, filename, extension
            newPath = Path.Combine(dir, fileWithoutExt + "-" + dateTime + ext);

            File.Move(path, newPath);
            while (File.Exists(path))
                yield return null;
            CCLogger.LogInfo("The found old file will be renamed , adding the time and date of its replacement.");
        }

        private void ResponseForNetworkFileTransmission(bool x, FileData masterFile)
        {
            // A record object that arrives a second time is ignored. The check compares
            // references, so a newly deserialized record with equal values still goes through.
            if (_lastArrivedDate != null) if (_lastArrivedDate == masterFile) return;
            _lastArrivedDate = masterFile;
            NetworkFileResponse(x, masterFile);
        }

        private void NetworkFileResponse(bool isFileTransmitted, FileData masterFile)
        {
            if (isFileTransmitted) AutomaticFileSearch(masterFile);
            else ManualFileSearch(masterFile);
        }

        private void ManualFileSearch(FileData masterFile)
        {
            MenuSwitcher.Instance.CoopHostSelection(masterFile);
        }

        private void AutomaticFileSearch(FileData masterFile)
        {
            FileManager.Instance.StartLoadProcess(new List<string> { IOUtility.GetLocalFilePath(masterFile.Path) }, UI.MenuTypes.Both);
        }
        #endregion
    }
}
