/*
 * Configures and opens a file browser for choosing files to import. VR menus use the
 * SimpleFileBrowser dialog and all other menus use FileBrowserCC, and only the widgets of the
 * matching set are localized. OpenRuntimeFileBrowser adds quick links on its first call and
 * rebuilds the filters on every call. It picks a start folder from the last folder chosen during
 * this component's lifetime, then from the folder saved in PlayerPrefs, then from the CAD
 * directory. On success it forwards the paths to the caller and remembers the first file's folder;
 * on cancel it forwards a single empty string.
 */
using System;
using System.Collections.Generic;
using MellaRix.Data;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.UI.SimpleFileBrowser;
using SimpleFileBrowser;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class RuntimeBrowser : ScreenPage
    {
        /// <summary>
        /// Refreshed from UserPermissions on each filter setup; it chooses the filter set and also
        /// allows multi-selection in the dialog.
        /// </summary>
        private bool _multiSelectionAllowed;

        /// <summary>
        /// Ensures quick links are added once per component rather than on every opening.
        /// </summary>
        private bool _isInitialized;

        [Header("Localization Elements Independent")]
        public Button Submit;

        public Button Cancel;

        public Button Delete;

        public Button Extract;

        [Header("Localization Elements PC")]
        public TMP_Text TitlebarPC;

        public TMP_InputField SearchingPC;

        public TMP_InputField FilenamePC;

        [Header("Localization Elements VR")]
        public Text TitlebarVR;

        public InputField SearchingVR;

        public InputField FilenameVR;

        private void Awake()
        {
            PagesType = ScreenPages.RuntimeBrowser;

            if (MyMainMenu.Type == MenuTypes.VR)
            {
                // Extraction requested from the browser is wired up only for VR menus.
                global::SimpleFileBrowser.FileBrowser.Extract += OnExtract;
            }
        }

        private void OnExtract(string path)
        {
            if (MyMainMenu.Type == MenuTypes.VR)
            {
                // Unpacks the archive into its own directory; the VR check repeats the one made
                // when the handler was attached.
                Singleton<DataExtractionManager>.Instance.ExtractZipFileToSameDirectory(path);
            }
        }

        private void SetFilters()
        {
            _multiSelectionAllowed = UserPermissions.AllowedMultiFileFilter;

            // The multi-file permission switches between the full per-format filter list and the
            // fixed single-format filter.
            if (_multiSelectionAllowed)
            {
                SetSupportedFilters(MyMainMenu.Type);
            }
            else
            {
                SetFilters(MyMainMenu.Type);
            }
        }

        private void SetSupportedFilters(MenuTypes type)
        {
            if (type == MenuTypes.VR)
            {
                SetSupportedFiltersVR();
            }
            else
            {
                SetSupportedFiltersPC();
            }
        }

        private void SetFilters(MenuTypes type)
        {
            if (type == MenuTypes.VR)
            {
                // A single filter named after the XVR format's first extension group, limited to
                // .xvr and .cc; for SimpleFileBrowser, false means the library adds no all-files
                // entry of its own.
                global::SimpleFileBrowser.FileBrowser.SetFilters(false,
                    new global::SimpleFileBrowser.FileBrowser.Filter(FileFormat.XVR.ExtensionGroups[0].Name, ".xvr", ".cc"));
            }
            else
            {
                FileBrowserCC.SetFilters(false,
                    new FileBrowserCC.Filter(FileFormat.XVR.ExtensionGroups[0].Name, ".xvr", ".cc"));
            }
        }

        public override void UpdateLocalization()
        {
            // Only the widget set of the active menu type is written; the other set's fields are
            // not touched.
            if (MyMainMenu.Type == MenuTypes.VR)
            {
                TitlebarVR.text = Singleton<LocalizationManager>.Instance.Messages.BROWSER_TITLEBAR.Msg;
                SearchingVR.placeholder.GetComponent<Text>().text = Singleton<LocalizationManager>.Instance.Messages.BROWSER_SEARCHING.Msg;
                FilenameVR.placeholder.GetComponent<Text>().text = Singleton<LocalizationManager>.Instance.Messages.BROWSER_FILENAME.Msg;
                Submit.GetComponentInChildren<Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_SELECT.Msg;
                Cancel.GetComponentInChildren<Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_BACK.Msg;
                Delete.GetComponentInChildren<Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_DELETE.Msg;
                Extract.GetComponentInChildren<Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_EXTRACT.Msg;

            }
            else
            {
                TitlebarPC.text = Singleton<LocalizationManager>.Instance.Messages.BROWSER_TITLEBAR.Msg;
                SearchingPC.placeholder.GetComponent<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.BROWSER_SEARCHING.Msg;
                FilenamePC.placeholder.GetComponent<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.BROWSER_FILENAME.Msg;
                Submit.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_SELECT.Msg;
                Cancel.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_BACK.Msg;
                Delete.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_DELETE.Msg;
                Extract.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_EXTRACT.Msg;
            }
        }

        public string GetDownloadFolder()
        {
            // Example: "/storage/emulated/0/Android/data/pkg/files" loses "Android" to become
            // "/storage/emulated/0//data/pkg/files", splitting at "//" keeps
            // "/storage/emulated/0", and the result is "/storage/emulated/0/Download". If there is
            // no "//", the whole string is kept.
            return Application.persistentDataPath.Replace("Android", "").Split(new[] { "//" }, StringSplitOptions.None)[0] + "/Download";
        }

        private void SetQuickLinks()
        {
            if (MyMainMenu.Type == MenuTypes.VR)
            {
                // Quick link labels are fixed English text, unlike the rest of the page, which is
                // localized.
                global::SimpleFileBrowser.FileBrowser.AddQuickLink("3D Models", IOUtility.CADDirectory);
                global::SimpleFileBrowser.FileBrowser.AddQuickLink("MyComputer", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer));
                global::SimpleFileBrowser.FileBrowser.AddQuickLink("Desktop", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
                global::SimpleFileBrowser.FileBrowser.AddQuickLink("MyDocuments", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
            }
            else
            {
                FileBrowserCC.AddQuickLink("3D Models", IOUtility.CADDirectory);
                FileBrowserCC.AddQuickLink("MyComputer", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer));
                FileBrowserCC.AddQuickLink("Desktop", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
                FileBrowserCC.AddQuickLink("MyDocuments", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
            }
        }

        private void SetSupportedFiltersPC()
        {
            List<FileBrowserCC.Filter> supportedFilters = new();
            List<string> extensionsOfAllFormats = new();

            foreach (FileFormat format in FileFormatUtility.SupportedFileFormats)
            {
                // A copy is made so that prefixing dots does not change the format's own extension
                // list.
                List<string> formattedExtensions = new(format.Extensions);
                // A format without extensions gets neither its own filter nor any entries in the
                // combined list.
                if (formattedExtensions.Count == 0)
                {
                    continue;
                }

                for (int i = 0; i < formattedExtensions.Count; i++)
                {
                    // add "."
                    formattedExtensions[i] = formattedExtensions[i].Insert(0, ".");
                }

                extensionsOfAllFormats.AddRange(formattedExtensions);

                // XVR is labelled with its first extension group's name, and every other format
                // with the name of its ID.
                supportedFilters.Add(new FileBrowserCC.Filter(format.ID == FileFormat.FormatID.XVR ? format.ExtensionGroups[0].Name : format.ID.ToString(), formattedExtensions.ToArray()));
            }

            // add extra formats
            extensionsOfAllFormats.Add(".obb");
            // .obb and .zip appear only in the combined all-formats entry, never as separate
            // filters.
            extensionsOfAllFormats.Add(".zip");

            AddFormatsToBrowser(extensionsOfAllFormats, supportedFilters);
        }

        private void SetSupportedFiltersVR()
        {
            // Mirrors the PC version line for line, using SimpleFileBrowser's own Filter type,
            // which also selects the matching AddFormatsToBrowser overload.
            List<global::SimpleFileBrowser.FileBrowser.Filter> supportedFilters = new();
            List<string> extensionsOfAllFormats = new();

            foreach (FileFormat format in FileFormatUtility.SupportedFileFormats)
            {
                List<string> formattedExtensions = new(format.Extensions);
                if (formattedExtensions.Count == 0)
                {
                    continue;
                }

                for (int i = 0; i < formattedExtensions.Count; i++)
                {
                    // add "."
                    formattedExtensions[i] = formattedExtensions[i].Insert(0, ".");
                }

                extensionsOfAllFormats.AddRange(formattedExtensions);

                supportedFilters.Add(new global::SimpleFileBrowser.FileBrowser.Filter(format.ID == FileFormat.FormatID.XVR ? format.ExtensionGroups[0].Name : format.ID.ToString(), formattedExtensions.ToArray()));
            }

            // add extra formats
            extensionsOfAllFormats.Add(".obb");
            extensionsOfAllFormats.Add(".zip");

            AddFormatsToBrowser(extensionsOfAllFormats, supportedFilters);
        }

        private void AddFormatsToBrowser(List<string> extensionsOfAllFormats, List<FileBrowserCC.Filter> supportedFilters)
        {
            // add list of all as standard filter
            string allFormatsName = Singleton<LocalizationManager>.Instance.Messages.BROWSER_FORMATS_ALL.Msg;
            // Inserted at index 0 so the combined entry comes first in the list.
            supportedFilters.Insert(0, new FileBrowserCC.Filter(allFormatsName, extensionsOfAllFormats.ToArray()));

            FileBrowserCC.SetFilters(false, supportedFilters);
            // The default is found by the same localized text used as the filter's name, so both
            // have to come from the one variable.
            FileBrowserCC.SetDefaultFilter(allFormatsName);
        }

        private void AddFormatsToBrowser(List<string> extensionsOfAllFormats, List<global::SimpleFileBrowser.FileBrowser.Filter> supportedFilters)
        {
            // add list of all as standard filter
            string allFormatsName = Singleton<LocalizationManager>.Instance.Messages.BROWSER_FORMATS_ALL.Msg;
            supportedFilters.Insert(0, new global::SimpleFileBrowser.FileBrowser.Filter(allFormatsName, extensionsOfAllFormats.ToArray()));

            // The false argument keeps SimpleFileBrowser from adding its own all-files filter
            // beside the combined one.
            global::SimpleFileBrowser.FileBrowser.SetFilters(false, supportedFilters);
            global::SimpleFileBrowser.FileBrowser.SetDefaultFilter(allFormatsName);
        }

        public void OpenRuntimeFileBrowser(Action<string[]> onFilesSelected)
        {
            // Quick links are added only on the first opening, so repeated openings do not add
            // them again.
            if (!_isInitialized)
            {
                SetQuickLinks();
                _isInitialized = true;
            }

            // Filters are rebuilt on every opening, so a change in the multi-file permission takes
            // effect the next time.
            SetFilters();
            string path = IOUtility.CADDirectory;
            // _lastDirectory starts empty, so the first opening uses the saved preference if there
            // is one and otherwise the CAD directory.
            if (_lastDirectory != "")
            {
                path = _lastDirectory;
            }
            else if (GetPreferredImportDirectory(out string localPath))
            {
                path = localPath;
            }

            if (MyMainMenu.Type == MenuTypes.VR)
            {
                global::SimpleFileBrowser.FileBrowser.ShowLoadDialog(
               onSuccess: delegate (string[] x)
               {
                   // The caller receives the paths before the folder is remembered.
                   onFilesSelected(x);
                   SaveLocalPreferences(x);
               },
               onCancel: delegate ()
               {
                   // A cancel is reported as one empty path, which CoopHostSelection.FilesSelected
                   // treats as a cancelled choice.
                   onFilesSelected(new string[] { "" });
               },
               global::SimpleFileBrowser.FileBrowser.PickMode.Files, _multiSelectionAllowed,
               path,
               null, "Load", "Select"
               );
            }
            else
            {
                // The same dialog setup for the non-VR browser, with identical callbacks and start
                // path.
                FileBrowserCC.ShowLoadDialog(
               onSuccess: delegate (string[] x)
               {
                   onFilesSelected(x);
                   SaveLocalPreferences(x);
               },
               onCancel: delegate ()
               {
                   onFilesSelected(new string[] { "" });
               },
               FileBrowserCC.PickMode.Files, _multiSelectionAllowed,
               path,
               null, "Load", "Select"
               );
            }


        }

        /// <summary>
        /// Sets paths to default path for next try and saves path in local preferences
        /// </summary>
        private void SaveLocalPreferences(string[] files)
        {
            // Only the first file's folder is kept; an empty array would make files[0] throw.
            _lastDirectory = IOUtility.GetDirectoryName(files[0]);
            SavePreferredImportDirectory(_lastDirectory);
        }

        /// <summary>
        /// Saves path to local preferences
        /// </summary>
        private void SavePreferredImportDirectory(string path)
        {
            // PlayerPrefs keeps the value across sessions, which is why
            // GetPreferredImportDirectory can use it after a restart.
            PlayerPrefs.SetString(BrowserPathKey, path);
        }

        /// <summary>
        /// Get path from local preferences
        /// </summary>
        /// <returns>false if no path exists</returns>
        private bool GetPreferredImportDirectory(out string path)
        {
            // Returns true whenever the key exists, whatever string is stored under it.
            if (PlayerPrefs.HasKey(BrowserPathKey))
            {
                path = PlayerPrefs.GetString(BrowserPathKey);
                return true;
            }
            else
            {
                path = "";
                return false;
            }
        }

        /// <summary>
        /// The one key used both to save and to read the preferred import folder.
        /// </summary>
        private const string BrowserPathKey = "BrowserPath";

        /// <summary>
        /// Empty until the first successful pick and held only in memory; the persisted copy lives
        /// in PlayerPrefs.
        /// </summary>
        private string _lastDirectory = "";
    }
}
