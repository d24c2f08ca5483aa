using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MellaRix.UI.SimpleFileBrowser
{
    /// <summary>
    /// The desktop file browser: filters (with an optional "all files" choice, ActiveFilter null),
    /// quick links and the load dialog's state. ShowLoadDialog
    /// opens the dialog in the initial folder; the dialog's view lists GetEntries() and ends the
    /// dialog with Submit (the chosen paths) or Cancel, which call the caller's callbacks once.
    /// </summary>
    public static class FileBrowserCC
    {
        public delegate void OnSuccess(string[] paths);

        public delegate void OnCancel();

        public enum PickMode
        {
            Files = 0,
            Folders = 1,
            FilesAndFolders = 2
        }

        /// <summary>
        /// A named set of extensions (".obj"); a file matches when its extension is one of them.
        /// </summary>
        public class Filter
        {
            public readonly string name;
            public readonly HashSet<string> extensions;

            public Filter(string name, params string[] extensions)
            {
                this.name = name;
                this.extensions = new HashSet<string>(
                    (extensions ?? new string[0]).Select(e => e.StartsWith(".") ? e : "." + e),
                    StringComparer.OrdinalIgnoreCase);
            }

            public bool Matches(string path)
            {
                return extensions.Contains(Path.GetExtension(path));
            }
        }

        private static readonly List<Filter> _filters = new List<Filter>();
        private static readonly Dictionary<string, string> _quickLinks = new Dictionary<string, string>();
        private static OnSuccess _onSuccess;
        private static OnCancel _onCancel;
        private static PickMode _pickMode;
        private static bool _allowMultiSelection;

        public static bool IsOpen { get; private set; }
        public static string CurrentPath { get; private set; }
        public static Filter ActiveFilter { get; private set; }
        public static IReadOnlyDictionary<string, string> QuickLinks => _quickLinks;

        public static void SetFilters(bool showAllFilesFilter, IEnumerable<Filter> filters)
        {
            _filters.Clear();
            _filters.AddRange(filters ?? Enumerable.Empty<Filter>());
            ActiveFilter = showAllFilesFilter ? null : _filters.FirstOrDefault();
        }

        public static void SetFilters(bool showAllFilesFilter, params Filter[] filters)
        {
            SetFilters(showAllFilesFilter, (IEnumerable<Filter>)filters);
        }

        /// <summary>
        /// Makes the filter with this name (or extension) the active one; false when there is none.
        /// </summary>
        public static bool SetDefaultFilter(string defaultFilter)
        {
            Filter filter = _filters.FirstOrDefault(f => f.name == defaultFilter || f.extensions.Contains(defaultFilter ?? ""));
            if (filter == null)
            {
                return false;
            }
            ActiveFilter = filter;
            return true;
        }

        /// <summary>
        /// Adds a named folder link; false when the name is taken or the folder does not exist.
        /// </summary>
        public static bool AddQuickLink(string name, string path)
        {
            if (string.IsNullOrEmpty(path) || _quickLinks.ContainsKey(name) || !Directory.Exists(path))
            {
                return false;
            }
            _quickLinks[name] = path;
            return true;
        }

        /// <summary>
        /// Opens the load dialog; false when a dialog is open already.
        /// </summary>
        public static bool ShowLoadDialog(OnSuccess onSuccess, OnCancel onCancel, PickMode pickMode = PickMode.Files,
            bool allowMultiSelection = false, string initialPath = null, string initialFilename = null,
            string title = "Load", string loadButtonText = "Select")
        {
            if (IsOpen)
            {
                return false;
            }
            _onSuccess = onSuccess;
            _onCancel = onCancel;
            _pickMode = pickMode;
            _allowMultiSelection = allowMultiSelection;
            CurrentPath = !string.IsNullOrEmpty(initialPath) && Directory.Exists(initialPath)
                ? initialPath
                : System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            IsOpen = true;
            return true;
        }

        /// <summary>
        /// Changes the shown folder.
        /// </summary>
        public static bool ChangeDirectory(string path)
        {
            if (!IsOpen || !Directory.Exists(path))
            {
                return false;
            }
            CurrentPath = path;
            return true;
        }

        /// <summary>
        /// The sub-folders and the files of the shown folder that the active filter lets through.
        /// </summary>
        public static List<string> GetEntries()
        {
            var entries = new List<string>();
            if (!IsOpen || !Directory.Exists(CurrentPath))
            {
                return entries;
            }
            entries.AddRange(Directory.GetDirectories(CurrentPath).OrderBy(p => p));
            if (_pickMode != PickMode.Folders)
            {
                entries.AddRange(Directory.GetFiles(CurrentPath)
                    .Where(f => ActiveFilter == null || ActiveFilter.Matches(f))
                    .OrderBy(p => p));
            }
            return entries;
        }

        /// <summary>
        /// Ends the dialog with the chosen paths; false (and the dialog stays open) when the choice
        /// does not fit the pick mode or the multi-selection setting.
        /// </summary>
        public static bool Submit(params string[] paths)
        {
            if (!IsOpen || paths == null || paths.Length == 0 || (paths.Length > 1 && !_allowMultiSelection))
            {
                return false;
            }
            foreach (string path in paths)
            {
                bool isFile = File.Exists(path);
                bool isFolder = Directory.Exists(path);
                if ((_pickMode == PickMode.Files && !isFile) || (_pickMode == PickMode.Folders && !isFolder) || (!isFile && !isFolder))
                {
                    return false;
                }
            }
            OnSuccess callback = _onSuccess;
            Close();
            callback?.Invoke(paths);
            return true;
        }

        /// <summary>
        /// Ends the dialog without a choice.
        /// </summary>
        public static void Cancel()
        {
            if (!IsOpen)
            {
                return;
            }
            OnCancel callback = _onCancel;
            Close();
            callback?.Invoke();
        }

        private static void Close()
        {
            IsOpen = false;
            _onSuccess = null;
            _onCancel = null;
        }
    }
}
