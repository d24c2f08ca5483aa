/*
 * Chooses between the Selection and Graspable interaction modes and applies the choice.
 * Assembly-tree completion, XR/desktop mode switches, the static reset hook and UpdateSelection
 * all lead to SetSelectionType. That method checks permissions and then CheckCurrentMenu, which
 * reads the active hand menu, the assembly tree or the tools bar to pick a mode. SwitchTo first
 * tears down the other mode and then enables the chosen one. Enabling either mode updates the
 * graspable tool, the outline effect and a suspension held on DesktopSelectionManager, and then
 * raises OnChangeSelection.
 */
using System;
using MellaRix.ColliderGeneration;
using MellaRix.DesktopMode;
using MellaRix.Outline;
using MellaRix.Tools.Graspable;
using MellaRix.UI;
using MellaRix.UI.AssemblyTree;
using MellaRix.UI.HandMenu;
using MellaRix.XRMode;
using UnityEngine;

namespace MellaRix.Tools.SelectionTool
{
    [RequireComponent(typeof(SelectionToolNetwork))]
    public class SelectionToolManager : Singleton<SelectionToolManager>
    {
        /// <summary>
        /// Fetched from the required component in Start, and Initialize gives it this manager.
        /// </summary>
        public SelectionToolNetwork SelectionToolNetwork;
        /// <summary>
        /// Raised after each switch into Selection or Graspable, with the mode now current.
        /// </summary>
        public Action<SelectionType> OnChangeSelection = (x) => { };
        public SelectionType CurrentSelectionType => _currentSelection;
        /// <summary>
        /// Static, so any code can request a reset. Start subscribes ResetSelection to it.
        /// </summary>
        public static Action OnResetSelection = () => { };

        /// <summary>
        /// Every enable or clean step writes this field. After cleaning either mode it holds
        /// Graspable.
        /// </summary>
        [SerializeField] private SelectionType _currentSelection = SelectionType.Graspable;

        /// <summary>
        /// Subscribing here assumes the AssemblyTreeDesktop and XRManager singletons already exist.
        /// </summary>
        void Start()
        {
            this.SelectionToolNetwork = GetComponent<SelectionToolNetwork>();
            this.SelectionToolNetwork.Initialize(this);

            Singleton<AssemblyTreeDesktop>.Instance.OnFinishedAssemblyTree += SetSelectionType;
            OnResetSelection += ResetSelection;
            Singleton<XRManager>.Instance.OnSwitchToDesktopMode += SetSelectionType;
            Singleton<XRManager>.Instance.OnSwitchToXRMode += SetSelectionType;
        }

        /// <summary>
        /// Drops both modes, clears every collider through ColliderManager, and then picks a mode
        /// again from the current menus.
        /// </summary>
        private void ResetSelection()
        {
            SwitchToNone();
            Singleton<ColliderManager>.Instance.ClearAllColliders();
            SetSelectionType();
            
        }

        /// <summary>
        /// Only offline or admin users get an automatic mode. For everyone else, calls that reach
        /// this method change nothing.
        /// </summary>
        private void SetSelectionType()
        {
            if (!UserPermissions.IsOffline && !UserPermissions.IsAdmin)
                return;

            if (CheckCurrentMenu())
            {
                SwitchTo(SelectionType.Selection);
                OutlineEffectActive(SelectionType.Selection);
            }
            else
            {
                SwitchTo(SelectionType.Graspable);
                OutlineEffectActive(SelectionType.Graspable);
            }
        }

        /// <summary>
        /// Returns true when the current UI needs Selection and false when it needs Graspable.
        /// </summary>
        private bool CheckCurrentMenu()
        {
            // The hand-menu checks run only outside desktop mode. A hand menu that matches none of
            // them falls through to the checks below.
            if (!UserPermissions.IsDesktopMode)
            {
                if (Singleton<HandMenuManager>.Instance.IsCurrentMenu(HandMenuTypes.ObjectTools))
                    return true;
                if (Singleton<HandMenuManager>.Instance.IsCurrentMenu(HandMenuTypes.ColorTool))
                    return true;
                if (Singleton<HandMenuManager>.Instance.IsCurrentMenu(HandMenuTypes.VisibleTool))
                    return true;

                // With the MTM menu open, the result follows the MTMGrab button: toggled means
                // Selection.
                if (Singleton<HandMenuManager>.Instance.IsCurrentMenu(HandMenuTypes.MTM))
                {
                    var buttonMtm = Singleton<HandMenuManager>.Instance.GetButtonBase(HandMenuTypes.MTM,
                        HandMenuButtonTypes.MTMGrab, out _);

                    return buttonMtm.IsToggled;
                }
            }

            // An assembly tree in use always wants Selection.
            if (Singleton<AssemblyTreeActivation>.Instance.IsUsed)
                return true;


            if (Singleton<MainMenuManager>.Instance.IsCurrentPage(ScreenPages.ToolsBar))
            {
                var toolBar = Singleton<MainMenuManager>.Instance.MainMenuPC.Screen.GetPage(ScreenPages.ToolsBar) as ToolsBar;

                // On the tools bar, Motion and Rotation keep Graspable. Any other bar button
                // selects Selection.
                if (toolBar.CurrentBarButton == ToolBarButton.Motion || toolBar.CurrentBarButton == ToolBarButton.Rotation)
                    return false;
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies a mode received from the network. It skips the permission and menu checks of
        /// SetSelectionType, but SwitchTo still checks IsFileInEnvironment.
        /// </summary>
        public void Synchronize(SelectionType active)
        {
            SwitchTo(active);
        }

        private void SwitchTo(SelectionType selectionType)
        {
            // With no file in the environment, no mode change happens and no event is raised.
            if (!UserPermissions.IsFileInEnvironment)
                return;

            switch (selectionType)
            {
                case SelectionType.Selection:
                    SwitchToSelection();
                    return;
                case SelectionType.Graspable:
                    SwitchToGraspable();
                    return;

                // Any value other than Selection or Graspable clears both modes.
                default:
                    SwitchToNone();
                    return;
            }
        }

        public void UpdateSelection()
        {
            SetSelectionType();
        }

        /// <summary>
        /// Order matters. CleaningSelection ends in EnableSelection(false), which turns the
        /// graspable tool on. CleaningGraspable then turns it off, so the result is Graspable as
        /// the current value, the tool off and no suspension.
        /// </summary>
        private void SwitchToNone()
        {
            CleaningSelection();
            CleaningGraspable();
        }

        /// <summary>
        /// Activation happens only when enable is true on Android or in VR mode. Every other case
        /// deactivates GraspableManager.
        /// </summary>
        public void GraspableToolEnable(bool enable)
        {
            if (enable)
            {
                if (UserPermissions.IsAndroid || UserPermissions.IsVRMode)
                {
                    Singleton<GraspableManager>.Instance.Activate();
                    return;
                }
            }

            Singleton<GraspableManager>.Instance.Deactivate();
        }

        /// <summary>
        /// Selection is torn down only if it was the current mode, which also resets an assembly
        /// tree in use.
        /// </summary>
        private bool SwitchToGraspable()
        {
            if (_currentSelection == SelectionType.Selection)
                CleaningSelection();

            EnableGraspable(true);

            OnChangeSelection.Invoke(_currentSelection);

            return true;
        }

        /// <summary>
        /// Cleaning Graspable first ends the suspension, and EnableSelection(true) then takes it
        /// again.
        /// </summary>
        private bool SwitchToSelection()
        {
            if (_currentSelection == SelectionType.Graspable)
                CleaningGraspable();

            EnableSelection(true);

            OnChangeSelection.Invoke(_currentSelection);

            return true;
        }

        /// <summary>
        /// Selection and the graspable tool are mutually exclusive. The tool gets the inverse of
        /// enable.
        /// </summary>
        private void EnableSelection(bool enable)
        {
            if (enable)
            {
                _currentSelection = SelectionType.Selection;
                BeginSuspension();
            }
            else
            {
                _currentSelection = SelectionType.Graspable;
                EndSuspension();
            }

            GraspableToolEnable(!enable);
            OutlineEffectActive(_currentSelection);
        }

        /// <summary>
        /// Sets Graspable as the current mode whatever enable is, so cleaning also leaves
        /// Graspable.
        /// </summary>
        private void EnableGraspable(bool enable)
        {
            _currentSelection = SelectionType.Graspable;

            if (enable)
            {
                BeginSuspension();
            }
            else
            {
                EndSuspension();
            }

            GraspableToolEnable(enable);
            OutlineEffectActive(_currentSelection);
        }

        /// <summary>
        /// The outline manager always receives _currentSelection.
        /// </summary>
        private void OutlineEffectActive(SelectionType type)
        {
            Singleton<OutlineEffectsManager>.Instance.OutlineEffectActive(_currentSelection);
        }

        private void CleaningSelection()
        {
            if (Singleton<AssemblyTreeActivation>.Instance.IsUsed)
                Singleton<AssemblyTreeActivation>.Instance.ResetAssemblyTree();

            EnableSelection(false);
        }

        private void CleaningGraspable()
        {
            EnableGraspable(false);
        }

        /// <summary>
        /// The IsSuspendedBy guard keeps repeated enables from registering this manager more than
        /// once.
        /// </summary>
        private void BeginSuspension()
        {
            if (!Singleton<DesktopSelectionManager>.Instance.IsSuspendedBy(this))
                Singleton<DesktopSelectionManager>.Instance.BeginSuspension(this);
        }

        /// <summary>
        /// Ends only a suspension this manager holds, so cleaning an inactive mode does nothing
        /// here.
        /// </summary>
        private void EndSuspension()
        {
            if (Singleton<DesktopSelectionManager>.Instance.IsSuspendedBy(this))
                Singleton<DesktopSelectionManager>.Instance.EndSuspension(this);
        }
    }
}
