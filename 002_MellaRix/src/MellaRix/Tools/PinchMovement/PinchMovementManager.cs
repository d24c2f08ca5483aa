/*
 * Spawns the pinch movement tool through the network layer on Start, registers it with the tools
 * manager, and relays its activation changes through OnToolEnable. Clearing the environment,
 * switching to desktop mode, disconnecting or changing module all deactivate the tool if it is
 * active. The Pinch action hooks default to empty delegates, so they can be invoked without a null
 * check.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Moduls;
using MellaRix.Networking;
using MellaRix.XRMode;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    public class PinchMovementManager : Singleton<PinchMovementManager>
    {
        public Action<bool> OnToolEnable = (x) => { };

        private PinchMovementTool _tool;
        public GameObject PinchMovementToolPrefab;
        
        /// <summary>
        /// Reads false and ignores writes until the spawn callback has set _tool.
        /// </summary>
        public bool Active
        {
            get
            {
                return _tool != null && _tool.IsActive;
            }
            set
            {
                if (_tool == null) return;
                if (value)
                {
                    _tool.Activate();
                }
                else
                {
                    _tool.Deactivate();
                }
            }
        }
        private void Start()
        {
            NetworkManager.Instance.Instantiate(
                (go) =>
                {
                    _tool = go.GetComponent<PinchMovementTool>();
                    ToolsManager.Instance.AddTool(ToolType.PinchMovement, _tool);
                    _tool.OnActivated += () => { OnToolEnable(true); };
                    _tool.OnDeactivated += () => { OnToolEnable(false); };
                    _tool.Instantiate();
                },
                PinchMovementToolPrefab.name,
                Vector3.zero,
                Quaternion.identity,
                0,
                null);
            // These handlers are attached before the spawn callback may have run, so DeactiveTool
            // checks for a null tool.
            ApplicationManager.Instance.OnEnvironmentCleared += () => { DeactiveTool(); };
            XRManager.Instance.OnSwitchToDesktopMode += () => { DeactiveTool(); };
            NetworkManager.Instance.OnDisconnect += (x) => { DeactiveTool(); };
            ModulManager.Instance.OnModuleChanged += (x) => { DeactiveTool(); };
        }

        private void DeactiveTool()
        {
            if (_tool == null) return;
            if (!_tool.IsActive) return;

            _tool.Deactivate();
        }

        public Action<List<ComponentScript>, Chirality> PinchMoveBegin = (x, y) => { };
        public Action<List<ComponentScript>, Chirality> PinchMoveEnd = (x, y) => { };
        public Action<List<ComponentScript>> PinchRotateBegin = (x) => { };
        public Action<List<ComponentScript>> PinchRotateEnd = (x) => { };
    }
}
