/*
 * Keeps application-wide state for the program: it reacts to failed network joins and co-op
 * disconnects, resizes the window, shuts the app down and wipes the loaded scene. Start subscribes
 * JoinFailed and DisconnectCoop to NetworkManager events. Those handlers close the menus and,
 * depending on the user's role, call ClearEnvironment. ClearEnvironment resets the selection,
 * graspable, scene, file, import, assembly, data, collider, command and height managers one after
 * another, then raises OnEnvironmentCleared. On Android the desktop window handling in Start and
 * Update is skipped.
 */
using CAD2VR;
using CAD2VR.DataModel;
using CAD2VR.UnityExport;
using MellaRix.ColliderGeneration;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using MellaRix.Environment;
using MellaRix.Ergonomics;
using MellaRix.Localization;
using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using MellaRix.ProcessDocumentation;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.Graspable;
using MellaRix.UI;
using Microsoft.Win32;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace MellaRix
{
    /// <summary>
    /// Manages the entire application
    /// </summary>
    public class ApplicationManager : Singleton<ApplicationManager>
    {
        /// <summary>
        /// When this is true on Android, DisconnectCoop ignores disconnect events entirely, so a
        /// paused device keeps its co-op scene.
        /// </summary>
        public static bool InCOOPPause { get; set; }

        /// <summary>
        /// The event subscriptions happen before the Android check, so disconnect and join-failure
        /// handling applies on every platform. Only desktop builds switch to fullscreen at the
        /// display's native resolution.
        /// </summary>
        private void Start()
        {
            NetworkManager.Instance.OnJoinFailed += JoinFailed;
            NetworkManager.Instance.OnDisconnect += DisconnectCoop;
            if (UserPermissions.IsAndroid)
            {
                return;
            }
            Screen.SetResolution(Display.main.systemWidth, Display.main.systemHeight, true);
        }

        /// <summary>
        /// Both arguments are ignored. After a failed join the user always returns to an empty
        /// offline state: panels closed, hand menu reset, scene cleared and Online set to false.
        /// </summary>
        private void JoinFailed(short arg1, string arg2)
        {
            MenuSwitcher.Instance.CloseAllPanel();
            HandMenuManager.Instance.ResetHandMenu();
            ClearEnvironment();
            NetworkManager.Instance.Online = false;
        }

        /// <summary>
        /// Aborts any running model import so it does not continue after this manager is disabled.
        /// </summary>
        private void OnDisable()
        {
            ModelImportBase.Instance.Abort();
        }

        private void Update()
        {
            if (UserPermissions.IsAndroid)
            {
                return;
            }
            // Escape toggles the display mode. From fullscreen it drops to a 1280x720 window; from
            // windowed it returns to fullscreen at the system resolution.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (Screen.fullScreen)
                    Screen.SetResolution(1280, 720, false);
                else
                    Screen.SetResolution(Display.main.systemWidth, Display.main.systemHeight, true);
            }
        }

        public void ExitMellaRix()
        {
            // The analysis is stopped before quitting so it is not left running when the
            // application exits.
            ProcessManager.Instance.StopAnalysis();
            Application.Quit();
        }

        /// <summary>
        /// Both actions start with an empty delegate, so they can be invoked with no subscribers
        /// without a null check.
        /// </summary>
        public System.Action OnEnvironmentCleared = delegate { };
        public System.Action OnApplicationRefresh = delegate { };

        /// <summary>
        /// Clears the complete Environment of all imported CAD Files and all changes made to them.
        /// Only clears the environment if this user has imported a file.
        /// </summary>
        public void ClearEnvironment()
        {
            CCLogger.LogInfo("Clear Environment");
            // If no file is in the environment, the method returns at once: nothing is reset and
            // OnEnvironmentCleared is not raised.
            if (UserPermissions.IsFileInEnvironment == false)
            {
                CCLogger.LogInfo("ClearEnvironment = false");
                return;
            }

            UserMenuSuppress.ClearSuppressedMenus();

            MellaRix.Selection.SelectionManager.Instance.ClearAllSelections(false);
            GraspableManager.Instance.ClearAllGraspable();
            UnityObjectManager.Instance.ClearScene();
            FileManager.Instance.ClearSceneFile();
            ModelImportBase.Instance.PostImporter.Clear();
            AssemblyTreeDesktop.Instance.CleanAssemblyData();
            DataManager.Instance.Clear();
            ColliderManager.Instance.ClearAllColliders();
            // The undo and redo history is cleared together with the scene, so no recorded command
            // remains for objects that no longer exist.
            ICommandManager.Instance.Clear();
            DataManager.Instance.RecalculateFactory();
            HeightChangeManager.Instance.ResetHeight();

            // Raised only after every manager above has been reset, so listeners see the fully
            // cleared state.
            OnEnvironmentCleared();
        }

        /// <summary>
        /// The checks run in order: a paused Android co-op user is ignored, then a user who is not
        /// online only gets the menus reset, and only a joiner loses the scene. A joiner is moved
        /// to an offline room, and network connecting is enabled again. Any other online user (the
        /// host) only gets a log entry.
        /// </summary>
        public void DisconnectCoop(DisconnectCause cause)
        {
            if (UserPermissions.IsAndroid && InCOOPPause)
            {
                Debug.Log("The user is in sleep mode in a COOP session.");
                return;
            }
            if (UserPermissions.IsOnline == false)
            {
                Debug.Log("The user is not online.");
                MenuSwitcher.Instance.CloseAllPanel();
                HandMenuManager.Instance.ResetHandMenu();
                return;
            }
            if (CoopUIManager.IsJoiner || UserPermissions.IsJoiner)
            {
                Debug.Log("The user is Disconnect Coop.");
                MenuSwitcher.Instance.CloseAllPanel();
                HandMenuManager.Instance.ResetHandMenu();
                ClearEnvironment();
                CoopManager.Instance.EnterOfflineRoom();
                CoopManager.Instance.EnableNetworkConnecting();
            }
            else
            {
                Debug.Log("The user is Offline.");
            }
        }

        /// <summary>
        /// The host-quit message is the default. Only the two server-side causes,
        /// DisconnectByServerReasonUnknown and DisconnectByServerLogic, are reported as a timeout.
        /// </summary>
        private Message GetMessage(DisconnectCause cause)
        {
            Message msg = LocalizationManager.Instance.Messages.COOP_DISCONNECT_HOSTQUIT;
            if (cause == DisconnectCause.DisconnectByServerReasonUnknown || cause == DisconnectCause.DisconnectByServerLogic)
            {
                msg = LocalizationManager.Instance.Messages.COOP_DISCONNECT_TIMEOUT;
            }
            return msg;
        }
    }
}
