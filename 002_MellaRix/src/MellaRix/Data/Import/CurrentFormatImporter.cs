/*
 * Chooses the importer for a file from its format and starts it through the shared import manager.
 * The success and failure callbacks are handed straight on. XVR, OBJ, glTF, FBX and VRML each have
 * their own importer. Any other format falls through to DtkImport.
 */
using CAD2VR.CADImport;
using CAD2VR.CADImport.Importer;
using CAD2VR.FBXImport;
using CAD2VR.gLTFImport;
using CAD2VR.ModelImport;
using CAD2VR.OBJImport;
using CAD2VR.VRMLImport;
using System;

namespace MellaRix.Data.Import
{
    public class CurrentFormatImporter
    {
        /// <summary>
        /// Returns the importer started by _3DImportManager; the checks run in order and the first
        /// matching format wins.
        /// </summary>
        public static I3DImporter GetImporter(string currentFile, FileFormat _currentFormat
            , Action<ISceneReader> succeed, Action<Exception> failed)
        {
            if (_currentFormat == FileFormat.XVR)
            {
                return _3DImportManager.Instance.Import<ModelImporter>(currentFile, succeed, failed);
            }
            if (_currentFormat == FileFormat.OBJ)
            {
                return _3DImportManager.Instance.Import<OBJImporter>(currentFile, succeed, failed);
            }
            if (_currentFormat == FileFormat.glTF)
            {
                return _3DImportManager.Instance.Import<GLTFNewImporter>(currentFile, succeed, failed);
            }
            if (_currentFormat == FileFormat.FBX)
            {
                return _3DImportManager.Instance.Import<FBXImporter>(currentFile, succeed, failed);
            }
            if (_currentFormat == FileFormat.VRML)
            {
                return _3DImportManager.Instance.Import<VRMLImporter>(currentFile, succeed, failed);
            }

            // Fallback for every format not tested above, including any value added to FileFormat
            // later.
            return _3DImportManager.Instance.Import<DtkImport>(currentFile, succeed, failed);
        }
    }
}
