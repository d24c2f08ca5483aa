/*
 * Turns Unity Analytics reporting on or off to follow the general "Analytics" setting, and holds
 * one helper object for each reported topic. Start applies the current setting and then listens
 * for settings changes. When the setting goes from off to on, Unity Analytics is turned on and
 * fresh helpers are built; their constructors either send a one-off event at once or subscribe to
 * app events and send counters later, on disconnect or quit. When the setting goes from on to off,
 * Unity Analytics is turned off and the references are dropped. Helpers with a static _current
 * field compare themselves to it before sending, so only the newest instance of each type reports,
 * even though older instances stay subscribed.
 */
using MellaRix.Configuration;
using UnityEngine;

namespace MellaRix.Analytics
{
    using Analytics = UnityEngine.Analytics.Analytics;

    /// <summary>
    /// Analytics manager. Controls the analytics events and parameters as well as the enablement of the analytics.
    /// </summary>
    public class AnalyticsManager : Singleton<AnalyticsManager>
    {
        #region Values

        /// <summary>
        /// Starts false, so the first UpdateAnalytics only acts when the setting is on; with the
        /// setting off at startup nothing changes and the helper fields stay null.
        /// </summary>
        private bool _analyticsEnabled;
        
        /// <summary>
        /// These fields are null whenever analytics is off, so callers must null-check them before
        /// use.
        /// </summary>
        public ImportAnalytics ImportAnalytics;
        public InstallAnalytics InstallAnalytics;
        public ToolsAnalytics ToolsAnalytics;
        public GrabbedObjectsAnalytics GrabbedObjectsAnalytics;
        public HardwareSpecsAnalytics HardwareSpecsAnalytics;

        #endregion

        #region Unity Functions

        /// <summary>
        /// The setting is applied once before subscribing, so the current value takes effect even
        /// if no settings change ever fires.
        /// </summary>
        private void Start()
        {
            LogCloudProjectID();
            UpdateAnalytics();
            ConfigManager.OnSettingsChanged += UpdateAnalytics;
        }

        #endregion

        #region Methods

        private void LogCloudProjectID()
        {
            // Only the prefix of the cloud project id is compared, and the result is only written
            // to the log; it does not change what is sent.
            CCLogger.LogInfo("Analytics Configuration: " + (Application.cloudProjectId.StartsWith("7d26")
                ? "Release"
                : "Development"));
        }

        private void UpdateAnalytics()
        {
            // Acting only when the stored flag differs from the setting stops repeated settings
            // events from rebuilding the helpers, which would restart their counters and repeat
            // their constructor subscriptions.
            if (_analyticsEnabled != ConfigManager.Instance.General.Data.Analytics)
            {
                if (ConfigManager.Instance.General.Data.Analytics)
                {
                    EnableAnalytics();
                }
                else
                {
                    DisableAnalytics();
                }
            }

            // Stored after the branch so the next call compares against the value that was just
            // applied.
            _analyticsEnabled = ConfigManager.Instance.General.Data.Analytics;
        }

        /// <summary>
        /// Each helper constructor runs right here, and HardwareSpecsAnalytics and InstallAnalytics
        /// may send their event during construction, so Analytics.enabled is set first.
        /// </summary>
        private void EnableAnalytics()
        {
            Analytics.enabled = true;
            GrabbedObjectsAnalytics = new GrabbedObjectsAnalytics();
            ImportAnalytics = new ImportAnalytics();
            InstallAnalytics = new InstallAnalytics();
            ToolsAnalytics = new ToolsAnalytics();
            HardwareSpecsAnalytics = new HardwareSpecsAnalytics();
        }

        private void DisableAnalytics()
        {
            // Dropping the references does not detach the event handlers that the old helpers
            // registered.
            Analytics.enabled = false;
            GrabbedObjectsAnalytics = null;
            ImportAnalytics = null;
            InstallAnalytics = null;
            ToolsAnalytics = null;
            HardwareSpecsAnalytics = null;
        }
        #endregion
    }
    
    
    /// <summary>
    /// Collects data on the number of grasped objects per linking session.
    /// </summary>
    public class GrabbedObjectsAnalytics
    {
        #region Values

        /// <summary>
        /// Created in FinishedAssemblyTree rather than in the constructor, so it stays null until
        /// the assembly tree has finished at least once.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _toolData;

        /// <summary>
        /// Grows by one for each graspable selection and is not reset by sending, so each
        /// GrabbedObjects event reports the running total for this instance.
        /// </summary>
        private int _grabObject = 0;

        /// <summary>
        /// Holds the last constructed instance; handlers of earlier instances are still attached,
        /// but their send returns early because they no longer match.
        /// </summary>
        private static GrabbedObjectsAnalytics _current;
        
        
        #endregion

        #region Unity Functions

        public GrabbedObjectsAnalytics()
        {
            _current = this;
            // Counting and sending only begin once the assembly tree has finished building.
            MellaRix.UI.AssemblyTreeDesktop.Instance.OnFinishedAssemblyTree += FinishedAssemblyTree;
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Each call adds another set of subscriptions and replaces _toolData with a new empty
        /// dictionary.
        /// </summary>
        private void FinishedAssemblyTree()
        {
            MellaRix.Networking.NetworkManager.Instance.OnDisconnect += SendToolsAnalytics;

            UnityEngine.Application.quitting += SendToolsAnalytics;
            
            _toolData = new System.Collections.Generic.Dictionary<string, object>();
            
            // The selected component is ignored, so every selection counts as one grasp.
            MellaRix.Tools.Graspable.GraspableManager.Instance.OnSelectGraspable += 
                (CAD2VR.UnityExport.ObjectScripts.ComponentScript component) =>
            {
                ObjectGrasping();
            };
        }

        /// <summary>
        /// Adapter that matches the disconnect event's signature; the cause is discarded.
        /// </summary>
        private void SendToolsAnalytics(Photon.Realtime.DisconnectCause arg0)
        {
            SendToolsAnalytics();
        }

        /// <summary>
        /// Sending analytics to the event.
        /// </summary>
        private void SendToolsAnalytics()
        {
            if (_current != this) return;
            Analytics.CustomEvent("GrabbedObjects", CollectingInformation());
        }
        
        /// <summary>
        /// Aggregation of analytical information and reset of analytical data.
        /// </summary>
        /// <returns>Parameters with information.</returns>
        private System.Collections.Generic.Dictionary<string, object> CollectingInformation()
        {
            // Example: after three selections the returned dictionary holds GrabbedObjectsCount =
            // 3, and a later send after two more selections holds 5.
            if (_toolData.ContainsKey("GrabbedObjectsCount"))
            {
                _toolData["GrabbedObjectsCount"] = _grabObject;
            }
            else
            {
                _toolData.Add("GrabbedObjectsCount", _grabObject);
            }
            
            return _toolData;
        }

        /// <summary>
        /// Save grab-motion cycle detection information.
        /// </summary>
        private void ObjectGrasping()
        {
            _grabObject++;
        }
        #endregion
    }

    /// <summary>
    /// Collect information about hardware configuration.
    /// </summary>
    public class HardwareSpecsAnalytics
    {
        #region Values

        /// <summary>
        /// Static so that rebuilding the helpers when analytics is turned on again never sends a
        /// second Specs event in the same run.
        /// </summary>
        private static bool _initialized;

        #endregion

        #region Unity Functions

        public HardwareSpecsAnalytics()
        {
            // Only send analytics on the very first launch.
            if (!Singleton<PlayerPrefsManager>.Instance.IsFirstLaunch || _initialized)
            {
                // Set on the early-return path too, so once any instance has been built, no later
                // instance sends.
                _initialized = true;
                return;
            }

            // SystemInfo.systemMemorySize is Unity's value in megabytes.
            System.Collections.Generic.Dictionary<string, object> analyticsData = new System.Collections.Generic.Dictionary<string, object>
            {
                { "GPU", UnityEngine.SystemInfo.graphicsDeviceName },
                { "CPU", UnityEngine.SystemInfo.processorType },
                { "RAM", UnityEngine.SystemInfo.systemMemorySize },
            };

            Analytics.CustomEvent("Specs", analyticsData);
            _initialized = true;
        }

        #endregion
    }

    /// <summary>
    /// Sends events related to importing different file formats.
    /// </summary>
    public class ImportAnalytics
    {
        #region Unity Functions

        /// <summary>
        /// Only the newest instance reports; earlier instances stay subscribed to OnImportSucceed
        /// but return at the guard.
        /// </summary>
        private static ImportAnalytics _current;

        public ImportAnalytics()
        {
            _current = this;
            Data.Import.ModelImportBase.Instance.OnImportSucceed += OnImport;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds one Import event for each successful import, using the scene and the import state
        /// held by ModelImportBase.
        /// </summary>
        private void OnImport(ISceneScript scene)
        {
            if (_current != this) return;
            System.Collections.Generic.Dictionary<string, object> data = new System.Collections.Generic.Dictionary<string, object>
            {
                { "Meshes", GetNumMeshes(scene) },
                { "Size", GetFileSize() },
                { "Count", GetNumberOfFiles() },
                { "Format", GetFileFormat() }
            };
            Analytics.CustomEvent("Import", data);
        }

        /// <summary>
        /// Calculates the number of meshes.
        /// </summary>
        /// <param name="scene">Scene.</param>
        /// <returns>Number of meshes.</returns>
        private int GetNumMeshes(ISceneScript scene)
        {
            int numMeshes = 0;
            foreach (IAssemblyTreeScript assembly in scene.Assemblies)
            {
                // The cast requires every assembly to be an AssemblyTreeScript; any other
                // implementation throws InvalidCastException here.
                numMeshes += ((CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)assembly).MeshRenderers.Count;
            }

            return numMeshes;
        }

        /// <summary>
        /// Calculation of the file size.
        /// </summary>
        /// <returns>File size.</returns>
        private long GetFileSize()
        {
            // Files that no longer exist add nothing; for example, existing files of 1000 and 2500
            // bytes plus one missing file give 3500.
            long fileSize = 0;

            System.Collections.Generic.List<string> files = Data.Import.ModelImportBase.Instance.ImportedFiles;
            if (files != null)
            {
                foreach (string file in files)
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                    if (fileInfo.Exists)
                    {
                        fileSize += fileInfo.Length;
                    }
                }
            }

            return fileSize;
        }

        /// <summary>
        /// Gets the number of files.
        /// </summary>
        /// <returns>Number of files.</returns>
        private int GetNumberOfFiles()
        {
            return Data.Import.ModelImportBase.Instance.NumberOfFiles;
        }

        /// <summary>
        /// Gets the file format.
        /// </summary>
        /// <returns>File format.</returns>
        private string GetFileFormat()
        {
            System.Collections.Generic.List<string> files = Data.Import.ModelImportBase.Instance.ImportedFiles;

            // No files gives "Undefined"; a single file reports its format ID.
            if (files == null || files.Count == 0)
                return "Undefined";

            if (files.Count == 1)
            {
                FileFormat fileFormat = FileFormatUtility.GetFormat(files[0]);
                // If the format is not recognized, fileFormat is null and the result falls back to
                // "Undefined".
                return fileFormat?.ID.ToString() ?? "Undefined";
            }

            // Two or more files report "Mixed", even when they share one format.
            return "Mixed";
        }
        #endregion
    }

    /// <summary>
    /// Sends an event after installation.
    /// </summary>
    public class InstallAnalytics
    {
        #region Values
        /// <summary>
        /// Static so that turning analytics on again later in the same run does not send Install a
        /// second time.
        /// </summary>
        private static bool _initialized;

        #endregion

        public InstallAnalytics()
        {
            if (Singleton<PlayerPrefsManager>.Instance.IsFirstLaunch && !_initialized)
            {
                Analytics.CustomEvent("Install", new System.Collections.Generic.Dictionary<string, object>
                {
                    { "Version", Application.version }
                });
            }

            // Set whether or not the event was sent, so only the first construction in a process
            // can ever send it.
            _initialized = true;
        }
    }

    /// <summary>
    /// Collecting information about the number of sessions and the numbers of hosts and joined rooms.
    /// </summary>
    public class NetworkAnalytics
    {
        #region Values
        
        /// <summary>
        /// Incremented for each successful join and never reset after a send, so each Session event
        /// carries totals since construction.
        /// </summary>
        private int _countJoinSession;
        
        private int _countSession;
        
        private System.Collections.Generic.Dictionary<string, object> _toolData;

        #endregion

        #region Unity Functions

        public NetworkAnalytics()
        {
            ResetParameters();
            RegisterEvents();
        }

        #endregion

        #region Methods

        private void RegisterEvents()
        {
            MellaRix.Networking.NetworkManager.Instance.OnDisconnect += SendToolsAnalytics;

            // Both quitting and disconnecting send a Session event, so a disconnect followed by a
            // quit reports twice, with the same or larger totals.
            UnityEngine.Application.quitting += SendSessionAnalytics;

            MellaRix.Networking.NetworkManager.Instance.OnRoomCreationSuccessful += RoomCreation;
            
            MellaRix.Networking.NetworkManager.Instance.OnJoinSuccessful += JoinRoom;
        }
        
        private void ResetParameters()
        {
            _countJoinSession = 0;
            _countSession = 0;
            _toolData = new System.Collections.Generic.Dictionary<string, object>();
        }
        
        private void JoinRoom()
        {
            _countJoinSession++;
        }
        
        private void RoomCreation()
        {
            _countSession++;
        }
        
        /// <summary>
        /// Sending analytics when leaving the room.
        /// </summary>
        private void SendToolsAnalytics(Photon.Realtime.DisconnectCause arg)
        {
            SendSessionAnalytics();
        }

        /// <summary>
        /// Send information about the analytical event. Initiated after leaving the room and exiting the menu.
        /// </summary>
        private void SendSessionAnalytics()
        {
            UnityEngine.Debug.Log("network analytics");
            Analytics.CustomEvent("Session", CollectingInformation());
        }
        
        /// <summary>
        /// Aggregation of analytical information.
        /// </summary>
        /// <returns>Parameters with information.</returns>
        private System.Collections.Generic.Dictionary<string, object> CollectingInformation()
        {
            // Example: two rooms created and one joined give CreateSessionCount = 2 and
            // JoinSessionCount = 1; the same dictionary object is overwritten on every send.
            _toolData["CreateSessionCount"] = _countSession;
            _toolData["JoinSessionCount"] = _countJoinSession;
            
            return _toolData;
        }
        #endregion
    }
    
    /// <summary>
    /// Used tools analytics. Gathers information on how much time has been spent using a tool.
    /// </summary>
    public class ToolsAnalytics
    {
        #region Values
        
        /// <summary>
        /// Each of these four category dictionaries is sent as its own event, and only when it is
        /// not empty.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _primaryToolbarToolsData = new System.Collections.Generic.Dictionary<string, object>();
        
        private System.Collections.Generic.Dictionary<string, object> _secondaryToolbarToolsData = new System.Collections.Generic.Dictionary<string, object>();
        
        private System.Collections.Generic.Dictionary<string, object> _handMenuData = new System.Collections.Generic.Dictionary<string, object>();

        private System.Collections.Generic.Dictionary<string, object> _ergoModulData = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// Same newest-instance guard as the other helpers, so stale instances skip sending.
        /// </summary>
        private static ToolsAnalytics _current;

        #endregion

        #region Unity Functions

        public ToolsAnalytics()
        {
            _current = this;
            ResetParameters();
            RegisterEvents();
        }

        #endregion

        #region Methods

        private void ResetParameters()
        {
            _primaryToolbarToolsData.Clear();
            _secondaryToolbarToolsData.Clear();
            _handMenuData.Clear();
            _ergoModulData.Clear();
        }

        private void RegisterEvents()
        {
            MellaRix.Networking.NetworkManager.Instance.OnDisconnect += SendToolsAnalytics;

            UnityEngine.Application.quitting += SendToolsAnalytics;
        }
        
        /// <summary>
        /// Sending analytics when leaving the room.
        /// </summary>
        private void SendToolsAnalytics(Photon.Realtime.DisconnectCause arg)
        {
            // On disconnect the dictionaries are cleared after sending, so the next room starts
            // empty; on quit they are sent but not cleared.
            SendToolsAnalytics();
            
            ResetParameters();
        }

        /// <summary>
        /// Send information about the analytical event. Initiated after leaving the room and exiting the menu.
        /// </summary>
        private void SendToolsAnalytics()
        {
            if (_current != this) return;
            // Empty categories are skipped, so a session with no recorded tool use sends no event
            // at all.
            if (_primaryToolbarToolsData.Count != 0)
                Analytics.CustomEvent("Toolbar1", _primaryToolbarToolsData);
            
            if (_secondaryToolbarToolsData.Count != 0)
                Analytics.CustomEvent("Toolbar2", _secondaryToolbarToolsData);
            
            if (_handMenuData.Count != 0)
                Analytics.CustomEvent("HandUI", _handMenuData);

            if (_ergoModulData.Count != 0)
                Analytics.CustomEvent("Ergo", _ergoModulData);
        }
        #endregion
    }
}
