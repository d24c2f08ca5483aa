/*
 * Scene-wide entry point for the scene movement tool: Start spawns the tool prefab through the
 * network manager by the prefab's name, and the callback keeps its SceneMovementTool. Until that
 * callback runs, activate and deactivate requests do nothing, and a request for the state the tool
 * already has is ignored.
 */
using System;
using UnityEngine;
using MellaRix.Networking;

namespace MellaRix.Tools.SceneMovement
{
    public class SceneMovementManager : Singleton<SceneMovementManager>
    {
        public GameObject ToolPrefabs;

        private SceneMovementTool _tool;

        public SceneMovementTool SceneMovementTool
        {
            get
            {
                return _tool;
            }
        }

        private void Start()
        {
            Singleton<NetworkManager>.Instance.Instantiate(go =>
            {
                _tool = go.GetComponent<SceneMovementTool>();
            }, ToolPrefabs.name, Vector3.zero, Quaternion.identity, 0, null);
        }

        public void ActiveSceneMovementTool()
        {
            if(_tool == null)
                return;
            if (_tool.IsActive)
                return;
            _tool.Activate();
        }
        public void DeactiveSceneMovementTool()
        {
            if (_tool == null)
                return;
            if (!_tool.IsActive)
                return;
            _tool.Deactivate();
        }

        /// <summary>
        /// Starts with an empty handler so the tool can invoke it with no subscribers.
        /// </summary>
        public Action<bool> OnSceneMovement = x => { };
    }
}
