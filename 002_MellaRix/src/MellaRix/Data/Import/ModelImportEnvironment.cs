/*
 * Prepares the process for CAD conversion when the singleton wakes. It reads the process PATH and
 * appends the plugin folder when the folder is not already in it, so native libraries there can be
 * found. It also recreates an empty temporary folder under Unity's cache path. GetPath later picks
 * the output file path: one dated file for a multi-file import, or a name derived from the single
 * source file.
 */
using System;
using System.IO;
using UnityEngine;
using CAD2VR.DataModel;

namespace MellaRix.Data.Import
{
    public class ModelImportEnvironment : Singleton<ModelImportEnvironment>
    {
        private string _currentPath = "";
        private string _dllPath = "";
        private string _temporaryPath = "";

        public string CurrentPath
        {
            get
            {
                // An empty field is reported as null, so callers never receive an empty string
                // from this property.
                if (_currentPath != "")
                    return _currentPath;


                return null;
            }
        }
        public string DllPath
        {
            get
            {
                if (_dllPath != "")
                    return _dllPath;


                return null;
            }
        }
        
        void Awake()
        {
            // Calls the Singleton base Awake before the environment is touched.
            base.Awake();
            
            _currentPath = System.Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Process);
            _dllPath = DLLPath();
            // GetEnvironmentVariable returns null when PATH is unset, and then PATH is left
            // unchanged. Contains is a substring test.
            if (_currentPath != null && !_currentPath.Contains(_dllPath))
            {
                EnvironmentVariable();
            }

            _temporaryPath = Application.temporaryCachePath + "/CAD-Conversion";
            CreateTemporaryDirectory();
        }

        public string GetTemporaryPath()
        {
            return _temporaryPath;
        }
        
        private void CreateTemporaryDirectory()
        {
            string temporaryPath = GetTemporaryPath();
            if (Directory.Exists(temporaryPath))
            {
                // Deleting recursively removes leftovers of a previous run, so every session
                // starts with an empty folder.
                Directory.Delete(temporaryPath, true);
            }
            Directory.CreateDirectory(temporaryPath);
        }
        
        public string GetCurrentPath()
        {
            return _currentPath;
        }

        private string DLLPath()
        {
            // On Android the plugins sit directly under Plugins in the data path; elsewhere they
            // sit under CAD2VR/CADImport/Plugins.
            if (UserPermissions.IsAndroid)
            {
                return Application.dataPath + Path.DirectorySeparatorChar + "Plugins";
            }
            return Application.dataPath + Path.DirectorySeparatorChar + "CAD2VR" + Path.DirectorySeparatorChar + "CADImport" + Path.DirectorySeparatorChar + "Plugins";
        }

        public string GetDLLPath()
        {
            return _dllPath;
        }
        
        public string GetPath(string _currentFile, FileFormat _currentFormat, int _numberOfFiles)
        {
            DataManager.Instance.GetReader();
        
            // Several files are merged into one output, so a dated "MultiFileImport.xvr" path is
            // used instead of a name taken from a file.
            if (_numberOfFiles > 1)
            {
                return IOUtility.GetLocalFilePathWithDate("MultiFileImport.xvr");
            }

            return IOUtility.GetPathWithOurExtension(_currentFile);
        }
        
        private void EnvironmentVariable()
        {
            // The change applies to this process only. Path.PathSeparator is ';' on Windows and
            // ':' on other platforms.
            System.Environment.SetEnvironmentVariable("PATH", _currentPath + Path.PathSeparator + _dllPath
                , EnvironmentVariableTarget.Process);
        }
    }
}
