// Stand-in for the Simple File Browser asset (namespace SimpleFileBrowser; a UI asset, not rebuilt):
// no dialog opens here; a load dialog reports cancel at once (onCancel is invoked, Success false,
// Result null). Filters and quick links are kept as plain state.
using System;
using System.Collections.Generic;

namespace SimpleFileBrowser
{
    /// <summary>The file browser dialog.</summary>
    public class FileBrowser : UnityEngine.MonoBehaviour
    {
        /// <summary>Called with the chosen paths.</summary>
        public delegate void OnSuccess(string[] paths);

        /// <summary>Called when the dialog is cancelled.</summary>
        public delegate void OnCancel();

        /// <summary>What the dialog may pick.</summary>
        public enum PickMode
        {
            Files = 0,
            Folders = 1,
            FilesAndFolders = 2,
        }

        /// <summary>A named set of file extensions.</summary>
        public class Filter
        {
            public readonly string name;
            public readonly HashSet<string> extensions;
            public readonly string defaultExtension;

            public Filter(string name, params string[] extensions)
            {
                this.name = name;
                this.extensions = new HashSet<string>(extensions ?? new string[0], StringComparer.OrdinalIgnoreCase);
                defaultExtension = extensions != null && extensions.Length > 0 ? extensions[0] : null;
            }
        }

        private static readonly List<Filter> _filters = new List<Filter>();
        private static readonly Dictionary<string, string> _quickLinks = new Dictionary<string, string>();
        private static bool _showAllFilesFilter = true;
        private static string _defaultFilter;

        /// <summary>Raised with the path of an archive the browser was asked to extract (never here).</summary>
        public static event Action<string> Extract;

        /// <summary>True when the last dialog ended with a selection (never here).</summary>
        public static bool Success { get; private set; }

        /// <summary>Paths of the last selection (null: cancelled).</summary>
        public static string[] Result { get; private set; }

        /// <summary>Replaces the filters.</summary>
        public static void SetFilters(bool showAllFilesFilter, IEnumerable<Filter> filters)
        {
            _showAllFilesFilter = showAllFilesFilter;
            _filters.Clear();
            if (filters != null)
            {
                _filters.AddRange(filters);
            }
        }

        /// <summary>Replaces the filters.</summary>
        public static void SetFilters(bool showAllFilesFilter, params Filter[] filters)
        {
            SetFilters(showAllFilesFilter, (IEnumerable<Filter>)filters);
        }

        /// <summary>Selects the filter that has this name or extension; false when none has.</summary>
        public static bool SetDefaultFilter(string defaultFilter)
        {
            foreach (Filter filter in _filters)
            {
                if (filter.name == defaultFilter || filter.extensions.Contains(defaultFilter ?? ""))
                {
                    _defaultFilter = defaultFilter;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Adds a quick link; false when the name is taken or the folder is missing.</summary>
        public static bool AddQuickLink(string name, string path, UnityEngine.Sprite icon = null)
        {
            if (string.IsNullOrEmpty(path) || _quickLinks.ContainsKey(name) || !System.IO.Directory.Exists(path))
            {
                return false;
            }
            _quickLinks[name] = path;
            return true;
        }

        /// <summary>Opens no dialog: reports cancel (onCancel is invoked, Success false, Result null).</summary>
        public static bool ShowLoadDialog(OnSuccess onSuccess, OnCancel onCancel,
            PickMode pickMode = PickMode.Files, bool allowMultiSelection = false, string initialPath = null,
            string initialFilename = null, string title = "Load", string loadButtonText = "Select")
        {
            Success = false;
            Result = null;
            onCancel?.Invoke();
            return false;
        }
    }
}
