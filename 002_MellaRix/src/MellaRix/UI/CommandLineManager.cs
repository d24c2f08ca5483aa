/*
 * Starts a model import from the process's command-line arguments. CheckForCommandLineImport
 * filters the arguments into loadable paths and notes a -coop flag. A single archive among them is
 * extracted into the CAD directory and replaced by the OBJ files at its top level. When any path
 * remains, a coroutine enters either an online room, waiting for the connection and then the room,
 * or an offline room. Only then does it pass the paths to FileManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using CAD2VR.DataModel;
using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.UI
{
    public class CommandLineManager : Singleton<CommandLineManager>
    {
        /// <summary>
        /// Extensions are compared exactly, so ".ZIP" is not treated as an archive.
        /// </summary>
        private readonly List<string> _archiveFormats = new List<string>()
        {
            ".zip"
        };

        private bool _isCoop;
        private List<string> _filePaths;
        private string _createdFolder;

        /// <summary>
        /// Reset by each LoadFromPath call. Once a supported file is found, archives are no longer
        /// checked; once an archive is found, supported files are no longer taken.
        /// </summary>
        private LoadFileType _fileType;

        enum LoadFileType
        {
            None,
            Archiv,
            Supported
        }

        private IEnumerator ЕxecuteCommandLineImport()
        {
            // Each wait yields one frame, so the coroutine polls until the connection and then the
            // room exist.
            if (_isCoop)
            {
                NetworkManager.Instance.Online = true;

                while (!NetworkManager.Instance.IsConnected)
                    yield return null;

                NetworkManager.Instance.CreateRoom(PlayerPrefsManager.Instance.GetHostSessionID());

                while (!PhotonNetwork.InRoom)
                    yield return null;
            }
            else
            {
                NetworkManager.Instance.EnterOfflineRoom();
            }

            FileManager.Instance.StartLoadProcess(_filePaths, MenuTypes.PC);
        }

        /// <summary>
        /// Extracts into a CAD-directory folder named after the archive; parts.zip, for example,
        /// gives CADDirectory/parts. Any earlier folder of that name is deleted first. Any
        /// exception is logged and yields an empty string.
        /// </summary>
        private string ExtractZipFile(string zipPath)
        {
            try
            {
                string folderName = IOUtility.GetFileNameWithoutExtension(zipPath);
                string resultingFolderPath = Path.Combine(IOUtility.CADDirectory, folderName);

                if (Directory.Exists(resultingFolderPath))
                {
                    IOUtility.DeleteDirectory(resultingFolderPath);
                }

                Directory.CreateDirectory(resultingFolderPath);

                using (ZipArchive archive = ZipFile.OpenRead(zipPath))
                {
                    archive.ExtractToDirectory(resultingFolderPath, true);
                }


                return resultingFolderPath;
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return "";
            }
        }

        /// <summary>
        /// Directory.GetFiles lists only the top level, so files in subfolders of the archive are
        /// not loaded. LoadFromPath then keeps only OBJ files.
        /// </summary>
        private List<string> PathOfExtractedFiles(string folderPath)
        {
            List<string> templist = new List<string>();
            string[] folderfiles = Directory.GetFiles(folderPath);
            foreach (string file in folderfiles)
            {
                templist.Add(file);
            }


            return LoadFromPath(templist.ToArray(), FileFormat.OBJ);
        }

        /// <summary>
        /// certainFormat narrows which supported files are returned, but any supported file still
        /// sets the type to Supported.
        /// </summary>
        private List<string> LoadFromPath(string[] paths, FileFormat certainFormat = null)
        {
            List<string> resultingpaths = new List<string>();

            _fileType = LoadFileType.None;

            for (int i = 0; i < paths.Length; i++)
            {
                var format = FileFormatUtility.GetFormat(paths[i]);
                if (FileFormatUtility.SupportedFileFormats.Contains(format) &&
                    _fileType != LoadFileType.Archiv)
                {
                    _fileType = LoadFileType.Supported;
                    if (certainFormat == null)
                    {
                        resultingpaths.Add(paths[i]);
                    }
                    else if (format == certainFormat)
                    {
                        resultingpaths.Add(paths[i]);
                    }
                }
                else if (_fileType != LoadFileType.Supported)
                {
                    string fileEnding = Path.GetExtension(paths[i]);
                    for (int j = 0; j < _archiveFormats.Count; j++)
                    {
                        if (fileEnding == _archiveFormats[j])
                        {
                            _fileType = LoadFileType.Archiv;
                            resultingpaths.Add(paths[i]);
                        }
                    }
                }


                // The flag may appear anywhere among the arguments and is only turned on here.
                if (!_isCoop && paths[i] == "-coop")
                {
                    _isCoop = true;
                }
            }

            // Extraction happens only when exactly one archive was collected, and the paths found
            // in the extracted folder replace it. An empty string from a failed extraction gives
            // an empty list, so no import starts.
            if ( _fileType == LoadFileType.Archiv && resultingpaths.Count == 1)
            {
                _createdFolder=ExtractZipFile(resultingpaths[0].ToString());
                if (string.IsNullOrEmpty(_createdFolder))
                {
                    return new List<string>();
                }
                return PathOfExtractedFiles(_createdFolder);
            }

            return resultingpaths;
        }

        /// <summary>
        /// Returns true when an import coroutine was started. _isCoop is cleared first, so only
        /// this call's arguments decide online mode.
        /// </summary>
        public bool CheckForCommandLineImport()
        {
            _isCoop = false;
            _filePaths = LoadFromPath(System.Environment.GetCommandLineArgs());

            if (_filePaths.Count > 0)
            {
                StartCoroutine(ЕxecuteCommandLineImport());
                return true;
            }

            return false;
        }
    }
}
