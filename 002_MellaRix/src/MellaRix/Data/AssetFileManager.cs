/*
 * Gathers the files at the top level of a directory and extracts each zip or obb archive into a
 * fixed folder under the CAD directory. zip and obb archives use separate folders. Each extraction
 * empties its target folder first. When several archives of one kind are listed, only the last
 * one's contents remain.
 */
using MellaRix.Data;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MellaRix.Data
{

    public class AssetFileManager : MonoBehaviour
    {
        /// <summary>
        /// Paths are only added, never removed, so a later UpdateData call extracts the files of
        /// earlier calls again.
        /// </summary>
        private List<string> _assetPaths = new List<string>();

        private void Start()
        {
            var init = UserPermissions.IsPCVR;
        }

        private void UpdateData(string directoryPath)
        {
            if (Directory.Exists(directoryPath))
            {
                // Directory.GetFiles without a search option lists only the top level; subfolders
                // are not searched.
                string[] files = Directory.GetFiles(directoryPath);
                foreach (string file in files)
                {
                    _assetPaths.Add(file);
                }

                // Extraction starts only when at least one path has been collected; an empty
                // directory does nothing.
                if (_assetPaths.Count > 0)
                {
                    StartAssetsImport();
                }
            }
            else
            {
                Debug.Log("The directory does not exist: " + directoryPath);
            }
        }

        private void StartAssetsImport()
        {
            foreach (var path in _assetPaths)
            {
                string ext = Path.GetExtension(path);
                AssetExtension assetExtension = GetAssetExtension(ext);

                switch (assetExtension)
                {
                    case AssetExtension.zip:

                        string tempAssetDirectory = Path.Combine(IOUtility.CADDirectory, "Asset Files");
                        ExtractZip(path, tempAssetDirectory);
                        break;

                    case AssetExtension.obb:

                        string tempObbDirectory = Path.Combine(IOUtility.CADDirectory, "OBB Files");
                        ExtractZip(path, tempObbDirectory);
                        break;

                    // Extensions that match no enum member end here and are skipped.
                    case AssetExtension.None:
                        break;
                }
            }
        }

        private void ExtractZip(string path, string name)
        {
            DataExtractionManager.Instance.ExtractZipFileReplace(path, name);
        }

        /// <summary>
        /// Maps a file extension to an AssetExtension member by comparing lower-cased names, so the
        /// check ignores case; null, empty or unknown extensions give None.
        /// </summary>
        private AssetExtension GetAssetExtension(string extension)
        {

            if (string.IsNullOrEmpty(extension))
            {
                return AssetExtension.None;
            }

            // For example ".ZIP" becomes "zip", which equals the lower-cased name of
            // AssetExtension.zip.
            string ext = extension.TrimStart('.').ToLowerInvariant();

            foreach (AssetExtension assetExtension in System.Enum.GetValues(typeof(AssetExtension)))
            {
                if (assetExtension.ToString().ToLowerInvariant() == ext)
                {
                    return assetExtension;
                }
            }

            return AssetExtension.None;
        }

    }
}
