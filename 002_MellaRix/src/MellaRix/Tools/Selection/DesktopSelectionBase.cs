/*
 * Shared base for desktop selection modes. It subscribes to the desktop input manager's
 * object-select event and forwards the raycast hits to the overridable HandleSelection. Forwarding
 * happens only while IsActive is true and the assembly tree has not signalled that the pointer is
 * on it. IsActive follows the EnableEvent of the DesktopSelectionManager passed to Initialize, and
 * stays false until that event fires.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools.SelectionTool;
using UnityEngine;

namespace MellaRix.Tools.Selection
{
    public class DesktopSelectionBase : MonoBehaviour
    {
        public SelectionType SelectionType = SelectionType.Graspable;
        public bool IsActive;
        public bool IsParentSelectionActive;
        protected ComponentScript _parentSelect, _childSelect;
        /// <summary>
        /// _selectionTime is the parent-selection window in seconds. _timeMultiSelect starts at 0,
        /// so the first click in parent mode always resets the chain.
        /// </summary>
        protected float _timeMultiSelect, _selectionTime = 20;
        protected DesktopSelectionManager _desktopSelection;
        private bool IsOnAssemblyTree;

        private void Start()
        {
            DesktopMode.DesktopInputManager.Instance.OnObjectSelect += HandleSelectionEnable;
            UI.AssemblyTree.AssemblyTreeSuppress.Instance.OnAssemblyTree += OnAssemblyTree;
        }
		
		/// <summary>
		/// Updated from AssemblyTreeSuppress. While true, mouse picks are ignored.
		/// </summary>
		private void OnAssemblyTree(bool enable)
		{
			IsOnAssemblyTree = enable;
		}
        
        private void HandleSelectionEnable(List<RaycastHit> mouseSelections)
        {
            if(IsActive && !IsOnAssemblyTree)
                HandleSelection(mouseSelections);
        }
        
        public void Initialize(DesktopSelectionManager desktopSelection)
        {
            _desktopSelection = desktopSelection;
            // Initialize should be called once per manager, because each call adds another
            // subscription.
            _desktopSelection.EnableEvent += SetEnable;
        }
        
        private void SetEnable(bool enable)
        {
            IsActive = enable;
        }
        
        /// <summary>
        /// The base does nothing, and subclasses call it before their own handling.
        /// </summary>
        protected virtual void HandleSelection(List<RaycastHit> mouseSelections)
        {
            
        }
    }
}
