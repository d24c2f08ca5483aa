/*
 * Acts as the singleton entry point for scene file handling, sits on the same object as
 * FileDataContainer and FileDataNetwork, and forwards calls to them. Loading checks the file list,
 * may record the first file as the scene file (which hashes it and can share it with the room),
 * opens the transfer menu and starts the model import. Saving and copying export through the
 * container and report to ModelSaveManager; only a successful save records the new path as the
 * scene file. The two user-response methods close the menus, then either clear the environment or
 * return to the original state and resynchronize.
 */
using System;
using System.Collections.Generic;
using CAD2VR.DataExport;
using CAD2VR.DataModel;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using MellaRix.Data.Save;
using MellaRix.Licensing;
using MellaRix.Localization;
using MellaRix.Networking.PeerNetwork;
using MellaRix.UI;
using UnityEngine;
using LocalizationManager = MellaRix.Localization.LocalizationManager;

namespace MellaRix.Networking.NetworkFile
{
    [RequireComponent(typeof(FileDataContainer))]
    [RequireComponent(typeof(FileDataNetwork))]
    public class FileManager : Singleton<FileManager>
    {
        private FileDataNetwork _fileDataNetwork;
        private FileDataContainer _fileDataContainer;
        private FileData _fileData;

        public FileData GetFileData
        {
            get
            {
                // Reads through to the container on every call and caches the result in _fileData,
                // so the result is null whenever the container's record is missing or incomplete.
                _fileData = _fileDataContainer.GetFileData;
                return _fileData;
            }
        }

        /// <summary>
        /// Both events start with empty handlers, so they can be invoked without a null check.
        /// </summary>
        public Action OnRequestFileToHost = () => { };
        public Action<bool> OnFileReceived = x => { };

        private void Awake()
        {
            // Runs the Singleton base Awake before fetching the sibling components that
            // RequireComponent places on the object.
            base.Awake();
            _fileDataContainer = gameObject.GetComponent<FileDataContainer>();
            _fileDataNetwork = gameObject.GetComponent<FileDataNetwork>();
        }

        public void FileDataCreated(FileData file)
        {
            // Ignores its argument: RoomFileSharing(null) reads the current record itself and
            // sends it to every other player.
            if (_fileDataNetwork != null) _fileDataNetwork.RoomFileSharing(null);
        }

        public void StartAddLoadProcess(List<string> files, MenuTypes displayType = MenuTypes.Both)
        {
            if (!IsEveryFileCorrect(files)) return;
            // The first file becomes the scene file only when UserPermissions.CheckingFiles
            // agrees; the remaining files are imported but not recorded.
            if (UserPermissions.CheckingFiles(files)) OnCreateFile(files[0]);

            MenuSwitcher.Instance.FileTransferMenu(displayType);
            ModelImportBase.Instance.StartModelImport(files);
        }

        public void StartLoadProcess(List<string> files, MenuTypes displayType = MenuTypes.Both)
        {
            // Clears the environment first, whereas StartAddLoadProcess adds to the current scene.
            ApplicationManager.Instance.ClearEnvironment();
            StartAddLoadProcess(files, displayType);
        }

        protected bool IsEveryFileCorrect(List<string> loadFiles)
        {
            // An empty list, or any empty string in it, rejects the whole load with a logged
            // ArgumentException.
            if (loadFiles.Count == 0)
            {
                CCLogger.LogError(new ArgumentException("No files were provided", "StartLoadProcess"));
                return false;
            }
            foreach (string file in loadFiles)
            {
                if (file == "")
                {
                    CCLogger.LogError(new ArgumentException("The File " + file + " is incorrect or empty ", "StartLoadProcess"));
                    return false;
                }
            }
            return true;
        }

        #region User Responses

        public void FileNotExistsCleanScene(bool received)
        {
            MenuSwitcher.Instance.CloseAllPanel();
            HandMenuManager.Instance.ResetHandMenu();
            OnFileReceived(received);
            ApplicationManager.Instance.ClearEnvironment();
        }

        public void FileExistsRefreshScene()
        {
            MenuSwitcher.Instance.CloseAllPanel();
            HandMenuManager.Instance.ResetHandMenu();
            ICommandManager.Instance.ReturnToOriginal(()=> {
                NetworkSynchronization.Instance.OnUserSynchronization();
                });
        }
        #endregion


        public void OnCreateFile(string filepath)
        {
            _fileDataContainer.OnCreateFile(filepath);
        }

        public void ClearSceneFile()
        {
            _fileDataContainer.ClearFileData();
        }

        public void ResetFileData(string error = "")
        {
            // Reports the reset as a transmission failure, empties the local record, then asks the
            // master for the record again.
            PeerNetworkManager.Instance.OnTransmissionFailed(new ArgumentException("The file was restarted by the user"));
            ClearSceneFile();
            _fileDataNetwork.ResetFileData();
        }

        public void GetHash(string singleFile, Action<string> receiveHash)
        {
            _fileDataContainer.GetHash(singleFile, receiveHash);
        }

        public void Save(string path = "", Action<string> successEvent = null, Action<Exception> failedEvent = null)
        {
            ModelSaveManager.Instance.OnSaveStarted();
            // On both paths, the caller's callback runs before the internal follow-up.
            _fileDataContainer.Save(path, (x) => {
                if (successEvent != null) successEvent(x);
                SaveSucceed(x);
                }, (x) =>
            {
                if (failedEvent != null) failedEvent(x);
                SaveFailed(x);
            });
        }

        public void Copy(string path = "", Action<string> successEvent = null, Action<Exception> failedEvent = null)
        {
            ModelSaveManager.Instance.OnSaveStarted();
            _fileDataContainer.Copy(path, (x) =>
            {
                if (successEvent != null) successEvent(x);
                CopySucceed(x);
            }, (x) =>
            {
                if (failedEvent != null) failedEvent(x);
                // Copy failures are reported through the same SaveFailed path as save failures.
                SaveFailed(x);
            });
        }

        private void SaveFailed(Exception x)
        {
            ModelSaveManager.Instance.OnSaveFailed(x);
        }

        private void CopySucceed(string path)
        {
            ModelSaveManager.Instance.OnSaveSucceed();
        }

        private void SaveSucceed(string path)
        {
            // Records the saved path as the scene file, which hashes it again and may share it
            // with the room.
            OnCreateFile(path);
            ModelSaveManager.Instance.OnSaveSucceed();
        }
    }
}
