/*
 * Handles desktop mouse picks for graspable objects. When the selection tool is in this
 * component's SelectionType, the component under the first raycast hit is toggled in
 * GraspableManager. With parent selection on, repeated clicks on the same component within
 * _selectionTime seconds move the selection up the component hierarchy one level per click.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools.Graspable;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Tools.Selection
{
    public class DesktopGraspableSelection : DesktopSelectionBase
    {
        protected override void HandleSelection(List<RaycastHit> mouseSelections)
        {
            base.HandleSelection(mouseSelections);

            if (Singleton<SelectionTool.SelectionToolManager>.Instance.CurrentSelectionType != SelectionType)
                return;

            // Only the first hit is used, so the list is expected to be non-empty.
            var hit = mouseSelections[0];
            var selectedComponent = hit.collider.gameObject.GetComponentScript();
            if (selectedComponent == null)
                return;

            if (IsParentSelectionActive)
                ParentSelection(selectedComponent);
            else
                SelectionBehavior(selectedComponent);
        }

        private bool SelectionBehavior(ComponentScript selectedComponent)
        {
            // Picks count only while the general tools panel is showing. Otherwise nothing changes
            // and false is returned.
            if (!MainMenuManager.Instance.IsCurrentPage(ScreenPages.GeneralToolsWorkPanel))
                return false;

            if (GraspableManager.Instance.GraspableObjects.Contains(selectedComponent))
            {
                GraspableManager.Instance.DeselectGraspableObject(selectedComponent);
                return false;
            }
            else
            {
                GraspableManager.Instance.SelectGraspableObject(selectedComponent);
                return true;
            }
        }

        private void ParentSelection(ComponentScript selectedComponent)
        {
            // Once the time window has passed, the parent chain is reset and the click is treated
            // as a fresh first click.
            if (Time.realtimeSinceStartup > _timeMultiSelect)
            {
                _childSelect = null;
                _parentSelect = null;
            }

            if (_childSelect == null)
            {
                // The chain starts only if this click newly selected the component. A click that
                // deselected it starts nothing.
                _childSelect = SelectionBehavior(selectedComponent) ? selectedComponent : null;
                _parentSelect = null;
            }
            else
            {
                // Clicking a different component deselects the current top of the chain and
                // resets. The new component is not selected, and the early return leaves the
                // window unrefreshed.
                if (_childSelect != selectedComponent)
                {
                    GraspableManager.Instance.DeselectGraspableObject(_parentSelect == null ? _childSelect : _parentSelect);
                    _childSelect = null;
                    _parentSelect = null;
                    return;
                }
                else
                {
                    // Each repeat click deselects the current level and selects its parent. For
                    // example, part to assembly to sub-root. When the parent is the
                    // AssemblyTreeScript root, it is deselected instead and the chain ends with
                    // nothing selected.
                    _parentSelect = _parentSelect == null ? selectedComponent : _parentSelect;
                    GraspableManager.Instance.DeselectGraspableObject(_parentSelect);
                    _parentSelect = _parentSelect.ParentComponent;
                    if(_parentSelect is AssemblyTreeScript)
                    {
                        GraspableManager.Instance.DeselectGraspableObject(_parentSelect);
                        _childSelect = null;
                        _parentSelect = null;
                    }
                    else
                    {
                        GraspableManager.Instance.SelectGraspableObject(_parentSelect);
                    }
                }
            }

            // Each handled click in parent mode extends the window, which is 20 seconds by
            // default.
            _timeMultiSelect = Time.realtimeSinceStartup + _selectionTime;
        }
    }
}
