/*
 * Handles desktop mouse picks for general selection through AssemblyTreeDesktop. It applies only
 * when the selection tool is in this component's SelectionType. A single click toggles the
 * component under the first hit. With parent selection on, repeated clicks on the same component
 * within _selectionTime seconds move the selection up the hierarchy, as in the graspable variant.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Tools.Selection
{
    public class DesktopSelection : DesktopSelectionBase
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
            // An already selected component is deselected through the tree. If SelectionManager
            // still reports it selected afterwards, it is also deselected there directly.
            if (Singleton<MellaRix.Selection.SelectionManager>.Instance.SelectedObjects.Contains(selectedComponent))
            {
                AssemblyTreeDesktop.Instance.Deselect(selectedComponent);

                if (Singleton<MellaRix.Selection.SelectionManager>.Instance.IsSelected(selectedComponent))
                    Singleton<MellaRix.Selection.SelectionManager>.Instance.DeselectObject(selectedComponent);

                return false;
            }
            else
            {
                AssemblyTreeDesktop.Instance.Select(selectedComponent);
                return true;
            }
        }

        private void ParentSelection(ComponentScript selectedComponent)
        {
            if (Time.realtimeSinceStartup > _timeMultiSelect)
            {
                // After the window expires, the chain restarts with this click.
                _childSelect = null;
                _parentSelect = null;
            }

            if (_childSelect == null)
            {
                // The chain begins only when this click selected the component, not when it
                // deselected it.
                _childSelect = SelectionBehavior(selectedComponent) ? selectedComponent : null;
                _parentSelect = null;
            }
            else
            {
                // A click on another component cancels the chain. The current top is deselected,
                // the new component stays unselected, and the window is not refreshed.
                if (_childSelect != selectedComponent)
                {
                    AssemblyTreeDesktop.Instance.Deselect(_parentSelect == null ? _childSelect : _parentSelect);
                    _childSelect = null;
                    _parentSelect = null;
                    return;
                }
                else
                {
                    // A repeat click deselects the current level and moves to its parent. Reaching
                    // the AssemblyTreeScript root deselects it and ends the chain.
                    _parentSelect = _parentSelect == null ? selectedComponent : _parentSelect;
                    AssemblyTreeDesktop.Instance.Deselect(_parentSelect);
                    _parentSelect = _parentSelect.ParentComponent;
                    if(_parentSelect is AssemblyTreeScript)
                    {
                        AssemblyTreeDesktop.Instance.Deselect(_parentSelect);
                        _childSelect = null;
                        _parentSelect = null;
                    }
                    else
                    {
                        // The parent is selected with the second argument false, unlike the
                        // single-click path.
                        AssemblyTreeDesktop.Instance.Select(_parentSelect, false);
                    }
                }
            }

            // Every handled click in parent mode renews the window from now.
            _timeMultiSelect = Time.realtimeSinceStartup + _selectionTime;
        }
    }
}
