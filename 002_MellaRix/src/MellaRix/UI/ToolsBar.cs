/*
 * Runs the tool bar page: it collects the ToolBarSwitch children, turns their reports into tool
 * actions and tracks the current tool. Each report goes through ValueChanged. ValueChanged first
 * raises OnSelected so that other toggles switch off, then records the chosen tool in
 * CurrentBarButton and calls the matching manager. SelectionToolManager is refreshed after each
 * report and after each selection change. Any selection or deselection resets the bar to None, and
 * leaving the page restores the main menu's left panel and bar.
 */
using System;
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Duplicate;
using MellaRix.Tools.Info;
using MellaRix.Tools.Isolated;
using MellaRix.Tools.Reset;
using MellaRix.Tools.Scaling;
using MellaRix.Tools.SelectionTool;
using MellaRix.Tools.VisibleTool;
using MellaRix.XRMode;
using TMPro;
using UIWidgets;
using UnityEngine;
using static MellaRix.Configuration.ConfigManager;
using static UnityEngine.UI.Image;

namespace MellaRix.UI
{
    public class ToolsBar : ScreenPage
    {
        public TMP_Text _headline;

        /// <summary>
        /// Raised by UpdateLocalization; each registered ToolBarSwitch refreshes its tooltip from
        /// it.
        /// </summary>
        public Action OnUpdateLocalization = () => { };

        /// <summary>
        /// Holds None whenever no tool is on, and is set only inside ValueChanged.
        /// </summary>
        private ToolBarButton _currentBarButton;
        public ToolBarButton CurrentBarButton { get { return _currentBarButton; } }


        /// <summary>
        /// Keyed by tool type, so two registered switches with the same Type make the Add in
        /// InitializeLocal throw.
        /// </summary>
        private Dictionary<ToolBarButton, ToolBarSwitch> buttons = new Dictionary<ToolBarButton, ToolBarSwitch>();

        /// <summary>
        /// Receives the newly chosen tool; ToolBarSwitch uses it to switch off other toggles.
        /// </summary>
        public Action<ToolBarButton> OnSelected = (x) => { };

        void Awake()
        {
            PagesType = ScreenPages.ToolsBar;

            // Both selection events ignore their argument and route through ActivateSelectionMode,
            // so changing the selection clears the active tool.
            SelectionManager.Instance.OnSelect += (x) => ActivateSelectionMode();
            SelectionManager.Instance.OnDeselect += (x) => ActivateSelectionMode();
        }

        private void ActivateSelectionMode()
        {
            // Passing None with true raises OnSelected(None), which turns off every toggle that is
            // on. CurrentBarButton is left at None, and the switch falls to default and returns
            // false.
            ValueChanged(ToolBarButton.None, true);
            SelectionToolManager.Instance.UpdateSelection();
        }

        protected override void PanelEnable(bool isEnable)
        {
            base.PanelEnable(isEnable);
            // The selection refresh runs whether the page is being enabled or disabled.
            SelectionToolManager.Instance.UpdateSelection();

            if (isEnable)
            {
                foreach (KeyValuePair<ToolBarButton, ToolBarSwitch> item in buttons)
                {
                    // Switches are only disabled here. SetInteractable ignores true, so nothing in
                    // this loop re-enables a switch.
                    if (!UserPermissions.WorkToolPermissions(item.Key))
                    {
                        item.Value.SetInteractable(false);
                    }
                }
            }
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            _headline.text = LocalizationManager.Instance.Messages.CONFIRMATION_TOOLS.Msg;
            OnUpdateLocalization();
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            // Inactive children are included. Momentary Button-type switches are not added, so
            // their clicks are not wired to OnValueChanged here.
            ToolBarSwitch[] bt = GetComponentsInChildren<ToolBarSwitch>(true);

            foreach (var item in bt)
            {
                if (item.ButtonType != ToolBarButtonType.Button)
                {
                    buttons.Add(item.Type, item);
                    // Instantiate clears the highlight and subscribes the switch to
                    // OnUpdateLocalization and OnSelected.
                    item.Instantiate(this);
                    item.OnValueChanged += OnValueChanged;
                }
            }
        }

        private void OnValueChanged(ToolBarButton type, bool isOn)
        {
            ValueChanged(type, isOn);
            SelectionToolManager.Instance.UpdateSelection();
        }

        /// <summary>
        /// The result is false when nothing ran: an unknown type, a refused scaling request or an
        /// ignored turn-off report.
        /// </summary>
        private bool ValueChanged(ToolBarButton type, bool isOn)
        {
            // Reset first, so that a turn-off report leaves no current tool.
            _currentBarButton = ToolBarButton.None;
            if (isOn)
            {
                // OnSelected runs before the assignment below because switching other toggles off
                // re-enters this method with their type and false, which resets _currentBarButton
                // to None. Example: Motion is on and Rotation is clicked. The Motion switch
                // reports (Motion, false), which disables position mode and sets None. The outer
                // call then stores Rotation and enables rotation mode.
                OnSelected(type);
                _currentBarButton = type;
            }

            // Off reports are acted on only for Motion, Rotation and InfoBounds, which have a mode
            // to disable. For every other tool an off report does nothing and returns false.
            if (!isOn && type != ToolBarButton.Motion && type != ToolBarButton.Rotation && type != ToolBarButton.InfoBounds)
                return false;
            switch (type)
            {
                case ToolBarButton.Motion:
                    return OnMotion(isOn);
                case ToolBarButton.Rotation:
                    return OnRotation(isOn);
                case ToolBarButton.OnVisible:
                    return OnOnVisible();
                case ToolBarButton.OffVisible:
                    return OffVisible();
                case ToolBarButton.OnIsolation:
                    return OnIsolation(); 
                case ToolBarButton.OffIsolation:
                    return OffIsolation(); 
                case ToolBarButton.Groupirung:
                    return OnGroupirung();
                case ToolBarButton.Delete:
                    return OnDelete();
                case ToolBarButton.Duplicate:
                    return OnDuplicate();
                case ToolBarButton.Scaling:
                    return OnScaling();
                case ToolBarButton.InfoBounds:
                    return OnInfoBounds(isOn);
                case ToolBarButton.Reset:
                    return OnReset();
                case ToolBarButton.Undo:
                    return OnUndo();
                case ToolBarButton.Redo:
                    return OnRedo();
                case ToolBarButton.Finished:
                    return OnFinished();
                default:
                    break;
            }
            return false;
        }

        private bool OffIsolation()
        {
            IsolatedManager.Instance.DeactiveIsolatedTool();
            return true;
        }

        private bool OnIsolation()
        {
            IsolatedManager.Instance.ActiveIsolatedTool();
            return true;
        }

        private bool OnInfoBounds(bool isOn)
        {
            if (isOn)
            {
                ComponentInfoManager.Instance.DimensionsToolActive();
            }
            else
            {
                ComponentInfoManager.Instance.DimensionsToolDeactive();
            }

            return true;
        }

        private bool OnScaling()
        {
            // When scaling is not possible, no page changes and the method returns false.
            if (!ScalingManager.Instance.CanScale())
                return false;


            // Exactly one selected object opens the scaling panel and starts the tool. Any other
            // count reopens the tool bar page with the left tools submenu hidden and the bar
            // locked.
            if (SelectionManager.Instance.SelectedObjects.Count == 1)
            {
                MenuSwitcher.Instance.DisableEditMode(MyMainMenu, ScreenPages.ScalingToolPanel);
                MyMainMenu.Left.ToolsSubMenu.SetActive(false);
                MyMainMenu.Bar.Interactible = false;
                MyMainMenu.Screen.OpenPage(ScreenPages.ScalingToolPanel);
                ScalingManager.Instance.ScalingToolActive();
            }
            else
            {
                MyMainMenu.Left.ToolsSubMenu.SetActive(false);
                MyMainMenu.Bar.Interactible = false;
                MyMainMenu.Screen.OpenPage(ScreenPages.ToolsBar);
            }

            return true;
        }

        private bool OnFinished()
        {
            // Finishing leaves edit mode, returns to the tools panel and restores the menus
            // through DeactiveMenu.
            MenuSwitcher.Instance.DisableEditMode(MyMainMenu, PagesType);
            MyMainMenu.Screen.OpenPage(ScreenPages.ToolsPanel);
            DeactiveMenu();
            return true;
        }

        private bool OnRedo()
        {
            ICommandManager.Instance.Redo();
            return true;
        }

        private bool OnUndo()
        {
            ICommandManager.Instance.Undo();
            return true;
        }

        private bool OnReset()
        {
            ResetToolManager.Instance.ResetActive();

            return true;
        }

        private bool OnDuplicate()
        {
            DuplicateManager.Instance.Duplicate();
            return true;
        }

        private bool OnDelete()
        {
            DeleteComponentManager.Instance.DeleteComponents();
            return true;
        }

        private bool OnGroupirung()
        {
            GroupComponentsManager.Instance.GroupComponents();
            return true;
        }

        private bool OffVisible()
        {
            VisibleToolManager.Instance.Hide();
            return true;
        }

        private bool OnOnVisible()
        {
            VisibleToolManager.Instance.Show();
            return true;
        }

        private bool OnRotation(bool isOn)
        {
            DesktopMovementManager.Instance.EnableRotationMode(isOn);
            return true;
        }

        private bool OnMotion(bool isOn)
        {
            DesktopMovementManager.Instance.EnablePositionMode(isOn);
            return true;
        }

        public override void DeactivePage()
        {
            base.DeactivePage();
            // Leaving the page restores the left panel, its tools submenu and the bar, undoing the
            // lockout set by ToolsPanel.ActivateEditing and OnScaling.
            DeactiveMenu();
        }

        private void DeactiveMenu()
        {
            MyMainMenu.Left.SetActive(true);
            MyMainMenu.Bar.SetActive(true);
            MyMainMenu.Left.ToolsSubMenu.SetActive(true);
            MyMainMenu.Bar.SwitchAllowed = true;
            MyMainMenu.Bar.Interactible = true;
        }
    }
}
