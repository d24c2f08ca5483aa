/*
 * Copies bundled example files out of the Android package into local directories at startup. Each
 * file name in _exampleFiles is mapped to a category that selects the target directory and the
 * copy routine. Start does nothing on other platforms. On Android it skips any file that already
 * exists at its target, so copying happens once per install unless the files are removed. The copy
 * routines read the packaged asset with UnityWebRequest and write the bytes to disk; one overload
 * also unpacks the result as a zip archive.
 */
using MellaRix.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Networking;

namespace MellaRix
{
    public class ExampleFileManager : Singleton<ExampleFileManager>
    {
        /// <summary>
        /// Category of an example file, used by Start to choose the target directory and the copy
        /// routine.
        /// </summary>
        private enum fileType
        {
            None,
            Models,
            ModelsAndroid,
            ModelsAndroidArchive,
            ModelsPC,
            Halle
        }

        /// <summary>
        /// File name to category, filled in Awake. File names must be unique because Dictionary.Add
        /// throws on a duplicate key.
        /// </summary>
        private Dictionary<string, fileType> _exampleFiles = new Dictionary<string, fileType>();

        protected override void Awake()
        {
            base.Awake();
            _exampleFiles.Add("Halle.zip", fileType.Halle);
            _exampleFiles.Add("Example_Hall_ELVOTO new.xvr", fileType.ModelsPC);
            _exampleFiles.Add("Example_Workplace_ELVOTO new.xvr", fileType.Models);
        }

        private void Start()
        {
            // The whole copy pass runs only on Android.
            if (UserPermissions.IsAndroid)
            {
                foreach (KeyValuePair<string, fileType> fileName in _exampleFiles)
                {
                    switch (fileName.Value)
                    {
                        case fileType.ModelsAndroid:
                        case fileType.ModelsPC:
                        case fileType.Models:
                            if (File.Exists(Path.Combine(IOUtility.CADDirectory, fileName.Key)))
                                break;
                            // ModelsPC files are never copied on Android; Models and ModelsAndroid
                            // files are.
                            if (UserPermissions.IsAndroid && fileName.Value == fileType.ModelsPC)
                                break;
                            StartCoroutine(ExtractFromStreamingAssets(fileName.Key));
                            break;
                        case fileType.ModelsAndroidArchive:
                            if (File.Exists(Path.Combine(IOUtility.CADDirectory, fileName.Key)))
                                break;
                            StartCoroutine(ExtractFromStreamingAssets(fileName.Key, IOUtility.CADDirectory));
                            break;
                        // Halle files go to CADHalleDirectory and are only copied; the zip is not
                        // unpacked.
                        case fileType.Halle:
                            if (File.Exists(Path.Combine(IOUtility.CADHalleDirectory, fileName.Key)))
                                break;
                            StartCoroutine(ExtractFromStreamingAssetsHalle(fileName.Key));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the asset into the given directory, then unpacks it with ExtractZipFile. If the
        /// request fails, nothing is written or unpacked.
        /// </summary>
        public IEnumerator ExtractFromStreamingAssets(string fileName, string directory)
        {
            if (UserPermissions.IsAndroid)
            {
                // On Android, streaming assets sit inside the APK, so they are read through a
                // jar:file URL with UnityWebRequest rather than with the File API.
                string filePath = "jar:file://" + Application.dataPath + "!/assets/" + fileName;
                using (UnityWebRequest webRequest = UnityWebRequest.Get(filePath))
                {
                    yield return webRequest.SendWebRequest();
                    if (webRequest.result == UnityWebRequest.Result.Success)
                    {
                        string filePathname = Path.Combine(directory, fileName);
                        File.WriteAllBytes(filePathname, webRequest.downloadHandler.data);
                        ExtractZipFile(filePathname);
                    }
                }
            }
        }

        /// <summary>
        /// The output folder is named after the archive without its extension and is always created
        /// under CADDirectory. For example, Models.zip unpacks into CADDirectory/Models, and the
        /// archive file is deleted afterwards.
        /// </summary>
        private void ExtractZipFile(string zipPath)
        {
            string outputFolderName = IOUtility.GetFileNameWithoutExtension(zipPath);

            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                DirectoryInfo output = Directory.CreateDirectory(Path.Combine(IOUtility.CADDirectory, outputFolderName));
                UI.ZipArchiveExtensions.ExtractToDirectory(zip, output.FullName, true);
                File.Delete(zipPath);
            }
        }

        /// <summary>
        /// Writes the asset unchanged into CADDirectory and logs the request result. On failure, no
        /// file is written.
        /// </summary>
        public IEnumerator ExtractFromStreamingAssets(string fileName)
        {
            if (UserPermissions.IsAndroid)
            {
                string filePath = "jar:file://" + Application.dataPath + "!/assets/" + fileName;
                using (UnityWebRequest webRequest = UnityWebRequest.Get(filePath))
                {
                    yield return webRequest.SendWebRequest();
                    CCLogger.LogInfo($"Extracting {fileName}: {webRequest.result.ToString()}");
                    if (webRequest.result == UnityWebRequest.Result.Success)
                    {
                        File.WriteAllBytes(Path.Combine(IOUtility.CADDirectory, fileName), webRequest.downloadHandler.data);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the single-argument copy, but the target is CADHalleDirectory.
        /// </summary>
        public IEnumerator ExtractFromStreamingAssetsHalle(string fileName)
        {
            if (UserPermissions.IsAndroid)
            {
                string filePath = "jar:file://" + Application.dataPath + "!/assets/" + fileName;
                using (UnityWebRequest webRequest = UnityWebRequest.Get(filePath))
                {
                    yield return webRequest.SendWebRequest();
                    CCLogger.LogInfo($"Extracting {fileName}: {webRequest.result.ToString()}");
                    if (webRequest.result == UnityWebRequest.Result.Success)
                    {
                        File.WriteAllBytes(Path.Combine(IOUtility.CADHalleDirectory, fileName), webRequest.downloadHandler.data);
                    }
                }
            }
        }
    }
}
