/*
 * Holds the current scene file record on a Unity component. It hashes a newly created file
 * asynchronously, stores the path and hash, and tells FileManager when an online host gets a
 * different file. The _isCreateFile flag is set while hashing runs, and the save and copy
 * coroutines wait on it so they read a finished record. GetFileData hands out the record only when
 * it has both a path and a hash, and resets everything otherwise. Save and Copy both export the
 * model through the XVR ModelExporter and report the path or the exception through callbacks.
 */
using System;
using System.Collections;
using System.IO;
using MellaRix.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MellaRix.Networking.NetworkFile
{
    public class FileDataContainer : MonoBehaviour
    {
        private FileData _fileData;

        public FileData GetFileData
        {
            get
            {
                // A missing record and an incomplete record are both cleared before null is
                // returned, so callers never get a half-filled record and the serialized fields
                // are emptied as well.
                if (_fileData == null)
                {
                    ClearFileData();
                    return null;
                }
                if (!_fileData.Exists)
                {
                    ClearFileData();
                    return null;
                }
                return _fileData;
            }
        }

        [SerializeField]
        private string _hash;
        [SerializeField]
        private string _path;
        private bool _isCreateFile;

        /// <summary>
        /// Leaves _fileData as an empty record rather than null, and drops _isCreateFile so that
        /// waiting save or copy coroutines continue.
        /// </summary>
        public void ClearFileData()
        {
            _fileData = new FileData();
            _isCreateFile = false;
            _hash = "";
            _path = "";
        }

        public void OnCreateFile(string path)
        {
            _isCreateFile = true;
            GetHash(path, (string hash) =>
            {
                CreateSceneFile(path, hash);
            });
        }

        private void CreateSceneFile(string path, string hash)
        {
            // An empty hash is logged, but the record is still stored; its Exists then reports
            // false.
            if (hash == "") CCLogger.LogError("Hash of file not found.");

            _path = GetPath(path);
            _hash = hash;

            FileData file = new FileData(_path, _hash);
            // Compared before _fileData is replaced, because afterwards the check would always
            // match the new record.
            bool isSameSceneFile = SameAsCurrentFile(file);
            _fileData = file;
            _isCreateFile = false;

            if (UserPermissions.IsOnlineHost && !isSameSceneFile)
            {
                FileManager.Instance.FileDataCreated(_fileData);
            }
        }

        /// <summary>
        /// A match on either the hash or the path alone counts as the same file; a null current
        /// record counts as different.
        /// </summary>
        private bool SameAsCurrentFile(FileData file)
        {
            if (_fileData == null) return false;
            if (file.Hash == _fileData.Hash) return true;
            if (file.Path == _fileData.Path) return true;
            return false;
        }

        public void GetHash(string path, Action<string> callback)
        {
            IFileHash hash = new PartitionedMD5FileHash();
            hash.CalculateHashAsync(path, callback);
        }

        /// <summary>
        /// UNC paths are rewritten through IOUtility.UNCPath, and other paths pass through
        /// unchanged.
        /// </summary>
        private string GetPath(string path)
        {
            if (IOUtility.IsUncPath(path))
            {
                return IOUtility.UNCPath(path);
            }
            return path;
        }

        public void Save(string path, Action<string> success, Action<Exception> failed)
        {
            StartCoroutine(SaveFile(path, success, failed));
        }

        public void Copy(string path, Action<string> success, Action<Exception> failed)
        {
            StartCoroutine(CopyFile(path, success, failed));
        }

        private IEnumerator CopyFile(string path, Action<string> success, Action<Exception> failed)
        {
            while (_isCreateFile) yield return null;
            // An empty path means saving over the current file. The master prefers FileManager's
            // record, other users take this container's own, and the result gets IOUtility's
            // extension.
            if (path == "")
            {
                if (UserPermissions.IsMaster)
                {
                    if (FileManager.Instance.GetFileData != null)
                    {
                        path = FileManager.Instance.GetFileData.Path;
                    }
                    else path = _fileData.Path;
                }
                else path = _fileData.Path;

                path = IOUtility.GetPathWithOurExtension(path);
            }

            _3DExportManager.Instance.Export<CAD2VR.DataExport.XVR.ModelExporter>(CAD2VR.DataModel.DataManager.Instance.GetReader(), path, new Action<object>((_) =>{
                success(path);
            }), new Action<Exception>((Exception ex) =>{
                failed(ex);
            }));
            yield return null;
        }

        private IEnumerator SaveFile(string path, Action<string> success, Action<Exception> failed)
        {
            while (_isCreateFile) yield return null;
            if (path == "")
            {
                if (UserPermissions.IsMaster)
                {
                    if (FileManager.Instance.GetFileData != null)
                    {
                        path = FileManager.Instance.GetFileData.Path;
                    }
                    else path = _fileData.Path;
                }
                else path = _fileData.Path;

                path = IOUtility.GetPathWithOurExtension(path);
            }

            _3DExportManager.Instance.Export<CAD2VR.DataExport.XVR.ModelExporter>(CAD2VR.DataModel.DataManager.Instance.GetReader(), path, new Action<object>((_) => {
                success(path);
            }), new Action<Exception>((Exception ex) => {
                failed(ex);
            }));
            yield return null;
        }
    }
}
