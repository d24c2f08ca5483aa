/*
 * Builds the file-system paths the application uses, rooted at the folder above Unity's data
 * folder, and converts between CAD scale units and metre factors. The folder getters combine that
 * root with the folder constants. The StreamingAssets, model, MTM and Halle getters create their
 * folder on access, while the Config, Screenshots, Reports, license and security getters only
 * compose the path. The path helpers parse names and extensions with plain string searches, so
 * they also work on files that do not exist yet. The dated variants stamp names with the current
 * local time before adding the xvr extension, and mapped Windows drives are resolved to UNC form
 * through WNetGetConnection.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.IO;
using Newtonsoft.Json;
using CAD2VR.CADImport;

namespace MellaRix
{
    public static class IOUtility
    {
        /// <summary>
        /// Folder names are relative. The getters combine them with ApplicationDirectory, except
        /// StreamingAssets, which is combined with Application.dataPath; the build folders contain
        /// a forward slash that Path.Combine keeps as it is.
        /// </summary>
        public const string _3D_MODEL_FOLDER = "3D Models";
        public const string _3D_HALLE_FOLDER = "3D Halle";
        public const string _MTM_FOLDER = "MTM";
        public const string _3D_MODEL_PC_FOLDER = "3D Models Build/PC";
        public const string _3D_MODEL_ANDROID_FOLDER = "3D Models Build/Android";
        public const string _3D_MODEL_ANDROID_VR_VIEWER_FOLDER = "3D Models Build/Android VR Viewer";
        public const string _3D_MODEL_ANDROID_VR_MTM_FOLDER = "3D Models Build/Android VR MTM";
        public const string _STREAMING_ASSETS = "StreamingAssets";
        public const string CONFIG_FOLDER = "Config";
        public const string CONFIG_FILE = "config.json";
        public const string SCREENSHOT_FOLDER = "Screenshots";
        public const string REPORTS_FOLDER = "Reports";
        public const string LICENSE_FOLDER = "license";
        public const string SECURITY_FOLDER = "security";

        /// <summary>
        /// Extensions are stored without the leading dot; the helpers either add the dot themselves
        /// or pass the value to Path.ChangeExtension, which accepts both forms.
        /// </summary>
        public const string FILE_EXTENSION = "xvr";
        public const string FILE_ZIP_EXTENSION = "zip";
        public static string FILE_GLB_EXTENSION = "glb";
        public static string FILE_GLTF_EXTENSION = "gltf";
        public static string FILE_OBJ_EXTENSION = "obj";

        /// <summary>
        /// Win32 call that fills remoteName with the network path behind a local drive name such as
        /// "Z:". length is the buffer size in characters and is passed by reference. The call
        /// exists only on Windows.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int WNetGetConnection(
                [MarshalAs(UnmanagedType.LPTStr)] string localName,
                [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder remoteName,
                ref int length);

        /// <summary>
        /// Opens the directory where the file is located
        /// and selcts the file
        /// </summary>
        public static void OpenDirectory(string configPath)
        {
            // Explorer's /select switch opens the containing folder with the item highlighted.
            // Forward slashes, as in Unity's dataPath-based paths, are turned into backslashes
            // first.
            System.Diagnostics.Process.Start("explorer.exe", "/select," + configPath.Replace(@"/", @"\"));
        }

        /// <summary>
        /// The place where the main application is located
        /// </summary>
        public static string ApplicationDirectory
        {
            get
            {
                // Application.dataPath is the player's data folder (the Assets folder in the
                // editor), so its parent is the folder that holds it. Every getter except
                // StreamingAssetsDirectory builds on this.
                return Directory.GetParent(Application.dataPath).FullName;
            }
        }
        public static string StreamingAssetsDirectory
        {
            get
            {
                //The place where the data folder for the application is located.  
                string path = Path.Combine(Application.dataPath, _STREAMING_ASSETS);
                // Created on demand so callers can write into the returned folder without checking
                // first.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string AssetDirectory
        {
            get
            {
                // Keeps only the last name of the folder two levels above dataPath and puts it
                // under the fixed Android obb root. For example, a dataPath of /a/b/c/Data gives
                // /storage/emulated/0/Android/obb/b. Nothing is created.
                string app = Path.GetFileName(Directory.GetParent(ApplicationDirectory).FullName);
                return Path.Combine("/storage/emulated/0/Android/obb", app);
            }
        }

        /// <summary>
        /// The place where the added .CAD files are located.
        /// </summary>
        public static string CADDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _3D_MODEL_FOLDER);
                // GetLocalFilePath and GetLocalFilePathWithDate read this getter, so they also
                // create the folder.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// .MTM material directory
        /// </summary>

        public static string MTMDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _MTM_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                    return path;
            }
        }

        /// <summary>
        /// The place where the 3D .CAD files are located that are sent to the device (PC Apps).
        /// </summary>
        public static string CADBuildPCDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _3D_MODEL_PC_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    // The warning is logged after the folder was created, so it appears only on
                    // the first access and the returned path exists either way. The other three
                    // build-folder getters behave the same.
                    Debug.LogWarning("Source directory does not exist: " + path);
                }
                return path;
            }
        }

        /// <summary>
        /// The place where the 3D .CAD files are located that are sent to the device (Quest).
        /// </summary>
        public static string CADBuildAndroidDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _3D_MODEL_ANDROID_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    Debug.LogWarning("Source directory does not exist: " + path);
                }
                return path;
            }
        }
        public static string CADBuildAndroidVRMTMDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _3D_MODEL_ANDROID_VR_MTM_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    Debug.LogWarning("Source directory does not exist: " + path);
                }
                return path;
            }
        }
        public static string CADBuildAndroidVRViewerDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _3D_MODEL_ANDROID_VR_VIEWER_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    Debug.LogWarning("Source directory does not exist: " + path);
                }
                return path;
            }
        }

        /// <summary>
        /// The place where the added .CAD files are located.
        /// </summary>
        public static string CADHalleDirectory
        {
            get
            {
                string path = Path.Combine(ApplicationDirectory, _3D_HALLE_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// The place where the added .OBJ files are located.
        /// </summary>
        public static string CADOBJ1Directory
        {
            get
            {
                // Resolves to the same folder as CADDirectory, since both use _3D_MODEL_FOLDER.
                string path = Path.Combine(ApplicationDirectory, _3D_MODEL_FOLDER);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string GetCopy(string path)
        {
            return FileUtility.ModifyFilePath(path);
        }

        public static string ConfigDirectory
        {
            get
            {
                // This getter and the ones below only compose the path; callers must create the
                // folder before writing into it.
                return Path.Combine(ApplicationDirectory, CONFIG_FOLDER);
            }
        }
        public static string ConfigFilePath
        {
            get
            {
                return Path.Combine(ConfigDirectory, CONFIG_FILE);
            }
        }

        public static string ScreenshotDirectory
        {
            get
            {
                return Path.Combine(ApplicationDirectory, SCREENSHOT_FOLDER);
            }
        }

        public static string ReportsDirectory
        {
            get
            {
                return Path.Combine(ApplicationDirectory, REPORTS_FOLDER);
            }
        }

        public static string LicenseDirectory
        {
            get
            {
                return Path.Combine(ApplicationDirectory, LICENSE_FOLDER);
            }
        }

        public static string SecurityDirectory
        {
            get
            {
                return Path.Combine(ApplicationDirectory, SECURITY_FOLDER);
            }
        }

        public static string LicenseDateTrackerPath
        {
            get
            {
                // The three-part Path.Combine puts the tracker file inside SecurityDirectory;
                // nothing is created here.
                return Path.Combine(ApplicationDirectory, SECURITY_FOLDER, "license_date_tracker");
            }
        }

        // Deletes a directory with all its files and subdirectories
        public static void DeleteDirectory(string target_dir)
        {
            // Deletes the files first, then each subfolder recursively, and only then the folder
            // itself. The final Directory.Delete uses recursive false, so it succeeds only once
            // the folder is empty, which is why this order is needed.
            string[] files = Directory.GetFiles(target_dir);
            string[] dirs = Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                // Resetting the attributes to Normal clears the read-only flag; File.Delete would
                // throw on a read-only file.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            Directory.Delete(target_dir, false);
        }

        public static string GetDirectoryName(string filePath)
        {
            // An existing file goes through Path.GetDirectoryName, which returns the folder
            // without a trailing separator. Any other string is handled as text, and that branch
            // keeps the trailing separator.
            if (File.Exists(filePath))
            {
                return Path.GetDirectoryName(filePath);
            }
            // path to directory?
            else if (filePath.Contains(Path.DirectorySeparatorChar.ToString()) || filePath.Contains("\\") || filePath.Contains("/"))
            {
                // Takes whichever separator occurs last, the platform one or '/'. For a
                // nonexistent "C:/data/file.xvr", index1 is 7, giving "C:/data/". If neither
                // search finds a character, Max is -1 and an empty string results.
                int index0 = filePath.LastIndexOf(Path.DirectorySeparatorChar);
                int index1 = filePath.LastIndexOf("/");
                return filePath.Substring(0, Mathf.Max(index0, index1) + 1);
            }
            // invalid path
            else
            {
                // A bare name without any separator has no directory part.
                return "";
            }
        }

        public static string GetPathWithOurExtension(string filePath)
        {
            // Path.ChangeExtension replaces the last extension or appends one, so
            // "models/part.step" becomes "models/part.xvr". GetPathForSingleFile returns the same
            // result.
            return Path.ChangeExtension(filePath, FILE_EXTENSION);
        }

        public static string GetPathWithDate(string filePath)
        {
            // The stamp starts with '_' and H has no padding, so the stamp is 19 or 20 characters
            // long.
            string app_time = DateTime.Now.ToString("_dd.MM.yyyy_H-mm-ss");
            string fileName = GetFileNameWithoutExtension(filePath);
            if (fileName.Length >= app_time.Length)
            {
                // A trailing stamp of the same length is recognised by comparing only the
                // characters at 0, 6, 11 and 16 with the current stamp. It is then removed, so
                // re-saving a dated file replaces its stamp instead of adding a second one.
                string lasttext = fileName.Substring(fileName.Length - app_time.Length);
                if (  lasttext[0] == app_time[0]
                   && lasttext[6] == app_time[6]
                   && lasttext[11] == app_time[11]
                   && lasttext[16] == app_time[16])
                    fileName = fileName.Substring(0, fileName.Length - app_time.Length);
            }

            // The directory part comes from GetDirectoryName, so its trailing separator depends on
            // whether the file exists.
            return GetDirectoryName(filePath) + Path.DirectorySeparatorChar + fileName + app_time + "." + FILE_EXTENSION;
        }

        public static string GetLocalFilePathWithDate(string filePath)
        {
            string localPath = CADDirectory;
            // This stamp has no leading underscore, so one is added here. The file goes into
            // CADDirectory, not next to the source.
            string app_time = DateTime.Now.ToString("dd.MM.yyyy_H-mm-ss");
            return localPath + Path.DirectorySeparatorChar + GetFileNameWithoutExtension(filePath) + "_" + app_time + "." + FILE_EXTENSION;
        }

        public static string GetPathForSingleFile(string filePath)
        {
            return Path.ChangeExtension(filePath, FILE_EXTENSION);
        }

        public static string GetPathForMultipleFiles(string filePath)
        {
            string app_time = DateTime.Now.ToString("dd.MM.yyyy_H-mm-ss");
            // The file is named only by the timestamp and sits in the given file's folder. Two
            // calls within the same second produce the same path.
            return Path.Combine(Path.GetDirectoryName(filePath), app_time + "." + FILE_EXTENSION);
        }

        public static string GetLocalFilePath(string filePath)
        {
            // Keeps the file name and extension unchanged and moves it into CADDirectory.
            return CADDirectory + Path.DirectorySeparatorChar + GetFileName(filePath);
        }

        public static string GetFilePathWithoutExtension(string filePath)
        {
            // The cut is at the last dot anywhere in the string, so "v1.2/readme" becomes "v1".
            if (filePath.Contains("."))
            {
                return filePath.Remove(filePath.LastIndexOf("."));
            }
            else
            {
                return filePath;
            }
        }

        public static string GetFileName(string filePath)
        {
            // Only one separator kind is used: the first one present, checked in the order
            // platform separator, backslash, slash. On Windows, "a\b/c.txt" therefore yields
            // "b/c.txt".
            if (filePath.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                return filePath.Substring(filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }
            else if (filePath.Contains("\\"))
            {
                return filePath.Substring(filePath.LastIndexOf('\\') + 1);
            }
            else if (filePath.Contains("/"))
            {
                return filePath.Substring(filePath.LastIndexOf("/") + 1);
            }
            else
            {
                return filePath;
            }
        }

        public static string GetFileNameWithoutExtension(string filePath)
        {
            string fileName = GetFileName(filePath);
            // Searches only the file name, so "dir.v2/model" yields "model".
            int index = fileName.LastIndexOf(".");
            return index >= 0 ? fileName.Remove(index) : fileName;
        }

        public static string GetFileExtension(string filePath)
        {
            // Without a dot, LastIndexOf gives -1 and the whole path is returned.
            return filePath.Substring(filePath.LastIndexOf('.') + 1);
        }

        public static string GetScreenshotFileName(int index)
        {
            // The index suffix tells apart screenshots taken within the same second.
            // ScreenshotDirectory is not created here.
            return Path.Combine(ScreenshotDirectory, "Screenshot_" + DateTime.Now.ToString("yyyy-M-dd--HH-mm-ss") + "_" + index.ToString() + ".png");
        }

        /// <summary>
        /// Checks if a path is a valid UNC path
        /// </summary>
        /// <param name="path">The path to check</param>
        /// <returns>True if the path is a UNC path</returns>
        public static bool IsUncPath(string path)
        {
            Uri uri;

            // Mapped drives are first translated by UNCPath, so a drive path counts as UNC when
            // the drive maps to a network share. A string that is not an absolute URI yields
            // false.
            if (Uri.TryCreate(UNCPath(path), UriKind.Absolute, out uri) == false)
            {
                return false;
            }
            else
            {
                return uri.IsUnc;
            }
        }

        /// <summary>
        /// Returns the UNC path of a Windows mapped drive
        /// </summary>
        /// <param name="path">The current path, mapped drive</param>
        /// <returns>The UNC UNC path of a Windows mapped drive</returns>
        /// INFO - https://stackoverflow.com/questions/3935889/convert-mapped-drive-to-unc-path
        public static string UNCPath(string path)
        {
            // Paths that already start with two backslashes are returned unchanged. Otherwise the
            // first two characters are looked up as a drive, so the path must have at least two
            // characters or Remove throws.
            if (!path.StartsWith(@"\\"))
            {
                // A 512-character buffer; size passes its capacity in by reference.
                System.Text.StringBuilder builder = new System.Text.StringBuilder(512);
                int size = builder.Capacity;

                // look for the {LETTER}: combination ...
                int result = WNetGetConnection(path.Remove(2), builder, ref size);

                // Codes 0 and 2250 are not logged and every other code is logged as info; only 0
                // counts as success below.
                switch (result)
                {
                    case 0:
                    case 2250: break;
                    default: CCLogger.LogInfo($"WNET Get Connection for {path} failed. Error Code: {result}"); break;
                }

                if (result == 0)
                {
                    // Swaps the drive prefix for the remote name, so "Z:\proj\a.xvr" on a drive
                    // mapped to "\\host\share" becomes "\\host\share\proj\a.xvr". Any other result
                    // returns the input unchanged.
                    return builder.ToString() + path.Remove(0, 2);
                }
            }
            return path;
        }

        public static float ConvertToMeters(ScaleUnit unit)
        {
            // Returns the factor that turns one unit into metres. Unknown is treated like Meter,
            // and any other unlisted value throws NotImplementedException.
            switch (unit)
            {
                case ScaleUnit.Unknown: return 1f;
                case ScaleUnit.Millimeter: return 0.001f;
                case ScaleUnit.Centimeter: return 0.01f;
                case ScaleUnit.Decimeter: return 0.1f;
                case ScaleUnit.Meter: return 1f;
                case ScaleUnit.Decameter: return 10f;
                case ScaleUnit.Hectometer: return 100f;
                case ScaleUnit.Kilometer: return 1000f;
                case ScaleUnit.Foot: return 0.3048f;
                case ScaleUnit.Yard: return 0.9144f;
                case ScaleUnit.Mile: return 1609.344f;
                case ScaleUnit.Inch: return 0.0254f;
                default: throw new NotImplementedException("Conversion for unit " + unit.ToString() + " not implemented yet.");
            }
        }

        public static ScaleUnit ConvertToUnit(float[] scale)
        {
            // Arrays whose length is not three, or whose components differ, fall back to Meter; a
            // null array throws on Length.
            if (scale.Length != 3) { return ScaleUnit.Meter; }
            if (scale[0] != scale[1] || scale[1] != scale[2]) { return ScaleUnit.Meter; }

            // Equality is exact, so {0.001f, 0.001f, 0.001f} gives Millimeter while 0.0010001f
            // throws. Unknown is never returned, because a factor of 1 maps to Meter.
            if (scale[0] == 0.001f) { return ScaleUnit.Millimeter; }
            else if (scale[0] == 0.01f) { return ScaleUnit.Centimeter; }
            else if (scale[0] == 0.1f) { return ScaleUnit.Decimeter; }
            else if (scale[0] == 1f) { return ScaleUnit.Meter; }
            else if (scale[0] == 10f) { return ScaleUnit.Decameter; }
            else if (scale[0] == 100f) { return ScaleUnit.Hectometer; }
            else if (scale[0] == 1000f) { return ScaleUnit.Kilometer; }
            else if (scale[0] == 0.3048f) { return ScaleUnit.Foot; }
            else if (scale[0] == 0.9144f) { return ScaleUnit.Yard; }
            else if (scale[0] == 1609.344f) { return ScaleUnit.Mile; }
            else if (scale[0] == 0.0254f) { return ScaleUnit.Inch; }
            else throw new NotImplementedException("Conversion for unit " + scale[0].ToString() + " not implemented yet.");
        }
    }
}
