using System;
using MellaRix.Networking;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MellaRix.Tools.CrossSection
{
    /// <summary>
    ///     Manages the cross sectional tool used to hide portions of the model.
    /// </summary>
    public class CrossSectionManager : Singleton<CrossSectionManager>
    {
        /// <summary>
        ///     The prefab containing the cross section tool functionality.
        /// </summary>
        public GameObject CrossSectionPrefab;

        /// <summary>
        ///     Invoked to inform other classes about the current state of the tool.
        /// </summary>
        public Action<bool> OnToolEnable = x => { };

        /// <summary>
        ///     The tool currently controlling the cross sectional tool.
        /// </summary>
        private CrossSectionTool _crossSectionTool;

        /// <summary>
        /// The tool is created through the network and only registered once the callback fires.
        /// Until then IsActive is false and the activate and deactivate calls do nothing.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            
            NetworkManager.Instance.Instantiate(go =>
            {
                _crossSectionTool = go.GetComponent<CrossSectionTool>();
                ToolsManager.Instance.AddTool(ToolType.CrossSection, _crossSectionTool);
            }, CrossSectionPrefab.name, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// Returns whether or not the tool is currently active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (_crossSectionTool == null)
                {
                    return false;
                }
                return _crossSectionTool.IsActive;
            }
        }

        /// <summary>
        ///     Activates the cross sectional tool.
        /// </summary>
        public void ActiveCrossSection()
        {
            if (IsActive || _crossSectionTool == null)
            {
                return;
            }
            // Listeners are told before the tool itself changes state.
            OnToolEnable(true);
            _crossSectionTool.Activate();
        }

        /// <summary>
        ///     Deactivates the cross sectional tool.
        /// </summary>
        public void DeactiveCrossSection()
        {
            if (!IsActive)
            {
                return;
            }
            OnToolEnable(false);
            _crossSectionTool.Deactivate();
        }
    }
}
