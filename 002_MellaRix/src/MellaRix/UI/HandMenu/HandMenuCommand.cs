/*
 * Turns hand-menu button presses into actions across the application's tools. Buttons report
 * through the public OnButtonClick and OnButtonToggle delegates. Both feed OnButtonPress, which
 * drops presses that come too fast, applies permission and availability guards, and records the
 * open menu. SwitchFunction then dispatches on the button type to a small handler that calls the
 * matching tool manager or opens a submenu. Menu-open events from HandMenuManager, the switch into
 * XR mode and permission resets lead back here to keep teleport, selection and active tools in
 * step. Initialize must supply the menu manager before any press or reset is handled.
 */
using MellaRix.Moduls.MTM;
using MellaRix.Tools;
using MellaRix.Tools.Scaling;
using MellaRix.Ergonomics;
using System;
using UnityEngine;
using Photon.Pun;
using MellaRix.Tools.Grab;
using MellaRix.Tools.Selection;
using MellaRix.Moduls;
using TMPro;
using MellaRix.Tools.Duplicate;
using MellaRix.Tools.Reset;
using MellaRix.Tools.Isolated;
using MellaRix.Tools.Screenshot;
using MellaRix.Measurement;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// Used as a Unity component: Unity calls Start, while the public Initialize is called from
    /// outside with the owning menu manager.
    /// </summary>
    public class HandMenuCommand:MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty lambda, so invoking it before anything else subscribes never hits a
        /// null delegate. Start adds this component's own handler. A click is handled as a
        /// toggle-on.
        /// </summary>
        public Action<HandMenuButtonTypes, HandMenuButtonBase> OnButtonClick = (a, b) => { };
        /// <summary>
        /// The bool is the new toggle state: true switches a tool on, false switches it off.
        /// </summary>
        public Action<HandMenuButtonTypes, HandMenuButtonBase, bool> OnButtonToggle = (a, b, c) => { };

        private HandMenuManager _handMenuManager;
        private HandMenuButtonTypes _curentButton;
        /// <summary>
        /// Captured at the start of every accepted press, so handlers that depend on the open menu
        /// (Add, Delete, Back, the height buttons, VisiblePanel) see the menu the press came from.
        /// </summary>
        private HandMenuScript _curentMenu;
        /// <summary>
        /// Stays null when the ergonomics singleton is not an ErgonomicsSystemManager, because the
        /// as cast yields null instead of throwing. In that case Reach and View presses and the
        /// ergonomics steps of a reset are skipped.
        /// </summary>
        private ErgonomicsSystemManager _systemErgo;
        /// <summary>
        /// Real-time timestamp until which further debounced presses are ignored. It starts at 0,
        /// so the first press after startup is accepted.
        /// </summary>
        private float _pause;
        private HandMenuButtonTypes _currentType;

        private void Start()
        {
            // Registered here rather than in Initialize, so presses only reach OnButtonPress once
            // Start has run.
            OnButtonClick += ButtonClick;
            OnButtonToggle += ButtonToggle;

            // OpenMenu runs whenever HandMenuManager.Instance invokes its OnOpenMenu delegate.
            HandMenuManager.Instance.OnOpenMenu += OpenMenu;

            // Entering XR mode takes the same path as the Main button, so the menu starts from the
            // main page with running tools shut down.
            XRMode.XRManager.Instance.OnSwitchToXRMode += SwitchToXRMode;

            // A permission reset returns the menu to Main and stops the active tools.
            WorkPermissionManager.Instance.ResetPermission += ResetHandMenu;
        }

        private void SwitchToXRMode()
        {
            ButtonMain();
        }

        /// <summary>
        /// Must run before any button press or reset, because ResetHandMenu and nearly every
        /// handler use _handMenuManager.
        /// </summary>
        public void Initialize(HandMenuManager handMenuManager)
        {
            _handMenuManager = handMenuManager;

            _systemErgo = ErgonomicsSystem.Instance as ErgonomicsSystemManager;
        }

        private void OpenMenu(HandMenuTypes menuType)
        {
            // Free teleport is enabled only while the Teleport menu is open. Opening any other
            // menu switches it off, which also clears a Free toggle left on in the teleport page.
            MellaRix.Tools.Teleport.TeleportToolManager.Instance.FreeTeleportEnable(menuType == HandMenuTypes.Teleport);
            UpdateSelection();
            // Every branch refreshes the interactive selection. Main and ObjectTools also refresh
            // the selection tool, and ErgoCalibration starts a calibration run; that is how the
            // menu change requested by the Ergonomics button starts calibration.
            switch (menuType)
            {
                case HandMenuTypes.Main:
                case HandMenuTypes.ObjectTools:
                    MellaRix.Tools.SelectionTool.SelectionToolManager.Instance.UpdateSelection();
                    UpdateSelection();
                    break;
                case HandMenuTypes.ErgoCalibration:
                    ErgoCalibrationTool.Instance.StartCalibration();
                    UpdateSelection();
                    break;
                default:
                    UpdateSelection();
                    break;
            }            
        }

        /// <summary>
        /// Reached from the Main button, the XR-mode switch and a permission reset. It opens the
        /// Main menu. Then, only when a file is loaded in the environment, it switches off each
        /// tool that reports itself active, so calling it when nothing is running only changes the
        /// menu.
        /// </summary>
        public void ResetHandMenu()
        {
            UpdateSelection();
            _handMenuManager.OnOpenMenu(HandMenuTypes.Main);

            if (UserPermissions.IsFileInEnvironment)
            {
                if (Tools.Grab.GrabToolManager.Instance.IsToolActive)
                {
                    Tools.Grab.GrabToolManager.Instance.DeactiveGrabTool();
                }

                if (ErgoCalibrationTool.Instance.IsUse)
                {
                    ErgoCalibrationTool.Instance.StopErgonomyTask();
                }

                // The view and reach area tasks are stopped only for the master user and only when
                // the ergonomics manager is available. The running task is matched by its exact
                // name string.
                if (UserPermissions.IsMaster && _systemErgo != null)
                {
                    if (_systemErgo.CurrentTask == "View Area")
                    {
                        _systemErgo.DeactivateViewAreaTask();
                    }

                    if (_systemErgo.CurrentTask == "Reach Area")
                    {
                        _systemErgo.DeactivateReachAreaTask();
                    }
                }

                if (Tools.CrossSection.CrossSectionManager.Instance.IsActive)
                {
                    Tools.CrossSection.CrossSectionManager.Instance.DeactiveCrossSection();
                }

                if (MeasurementManager.Instance.IsToolActive)
                {
                    MeasurementManager.Instance.DeactiveMeasurementTool();
                }
            }
        }
        
        /// <summary>
        /// A toggle passes its new state straight through; in OnButtonPress only a toggle-on is
        /// debounced.
        /// </summary>
        private void ButtonToggle(HandMenuButtonTypes type, HandMenuButtonBase handButton, bool isToggle)
        {
            OnButtonPress(type, handButton, isToggle);
        }

        /// <summary>
        /// A click is treated as a toggle-on, so it is always subject to the double-click filter
        /// and reaches handlers with isToggle true.
        /// </summary>
        private void ButtonClick(HandMenuButtonTypes type, HandMenuButtonBase handButton)
        {
            OnButtonPress(type, handButton, true);
        }

        /// <summary>
        /// Refreshes the interactive selection state; it is called before and after every
        /// dispatched action so the selection reflects what the action changed.
        /// </summary>
        private void UpdateSelection()
        {
            Tools.Selection.InteractiveSelectionLocalEvent.Instance.UpdateSelection();
        }

        /// <summary>
        /// Central path for all presses. The guards run in a fixed order: debounce, ergonomics
        /// availability, then MTM permission. Only after they pass is the current menu captured and
        /// the action run between two selection updates, followed by a final Refresh.
        /// </summary>
        private void OnButtonPress(HandMenuButtonTypes type, HandMenuButtonBase handButton, bool isToggle)
        {
            // Toggling off is never filtered, so a tool can always be switched off, even right
            // after it was switched on.
            if (isToggle && IsDoubleClick(type)) return;
            
            // ButtonReach and ButtonView dereference _systemErgo without a check, so these presses
            // are dropped here when it is null.
            if (type == HandMenuButtonTypes.Reach || type == HandMenuButtonTypes.View)
            {
                if (_systemErgo == null) 
                    return;
            }

            // In the MTM menu, when MTM is not active for the user, the MTMGrab toggle is forced
            // back off and nothing else happens.
            if (_handMenuManager.IsCurrentMenu(HandMenuTypes.MTM) && !UserPermissions.IsMTMActive && type == HandMenuButtonTypes.MTMGrab)
            {
                handButton.SetToggleEnable(false);
                return;
            }

            _curentMenu = _handMenuManager.GetCurentMenu();

            UpdateSelection();

            SwitchFunction(isToggle, type);

            UpdateSelection();

            Tools.Selection.InteractiveSelectionLocalEvent.Instance.Refresh();           
        }

        /// <summary>
        /// Accepts a press only when the current real time is past _pause, then moves _pause 0.2 s
        /// ahead. Example: an accepted press at 10.00 s sets _pause to 10.20; a press at 10.15 is
        /// rejected and leaves _pause unchanged; a press at 10.25 is accepted and sets it to 10.45.
        /// Because one field holds the window, it is shared by all button types.
        /// </summary>
        private bool IsDoubleClick(HandMenuButtonTypes type)
        {
            if(Time.realtimeSinceStartup > _pause)
            {
                _pause = Time.realtimeSinceStartup + 0.2f;
                return false;
            }
            
            return true;            
        }
        
        /// <summary>
        /// Maps each button type to its handler. The result is true when the action was carried out
        /// and false when a guard refused it or the type has no handler. TextPanel is accepted with
        /// no action, and None or any unlisted type logs an error.
        /// </summary>
        private bool SwitchFunction(bool isToggle, HandMenuButtonTypes type)
        {
            bool curentButton;
            
            switch (type)
            {
                case HandMenuButtonTypes.None: curentButton = ButtonDefaultb(type); break;
                case HandMenuButtonTypes.Teleport: curentButton = ButtonTeleport(); break;
                case HandMenuButtonTypes.Object: curentButton = ButtonObject(); break;
                case HandMenuButtonTypes.General: curentButton = ButtonGeneral(); break;
                case HandMenuButtonTypes.Modul: curentButton = ButtonModul(); break;
                case HandMenuButtonTypes.World: curentButton = ButtonWorld(); break;
                case HandMenuButtonTypes.Ergonomics: curentButton = ButtonErgonomics(); break;
                case HandMenuButtonTypes.Free: curentButton = ButtonFree(isToggle); break;
                case HandMenuButtonTypes.Next: curentButton = ButtonNext(); break;
                case HandMenuButtonTypes.Prev: curentButton = ButtonPrev(); break;
                case HandMenuButtonTypes.Back: curentButton = ButtonBack(); break;
                case HandMenuButtonTypes.Reach: curentButton = ButtonReach(isToggle); break;
                case HandMenuButtonTypes.View: curentButton = ButtonView(isToggle); break;
                case HandMenuButtonTypes.Height: curentButton = ButtonHeight(); break;
                case HandMenuButtonTypes.F95: curentButton = ButtonF95(isToggle); break;
                case HandMenuButtonTypes.F50: curentButton = ButtonF50(isToggle); break;
                case HandMenuButtonTypes.F5: curentButton = ButtonF5(isToggle); break;
                case HandMenuButtonTypes.M95: curentButton = ButtonM95(isToggle); break;
                case HandMenuButtonTypes.M50: curentButton = ButtonM50(isToggle); break;
                case HandMenuButtonTypes.M5: curentButton = ButtonM5(isToggle); break;
                case HandMenuButtonTypes.Measure: curentButton = ButtonMeasure(isToggle); break;
                case HandMenuButtonTypes.Section: curentButton = ButtonSection(isToggle); break;
                case HandMenuButtonTypes.Pinch: curentButton = ButtonPinch(isToggle); break;
                case HandMenuButtonTypes.Color: curentButton = ButtonColor(); break;
                case HandMenuButtonTypes.Visible: curentButton = ButtonVisible(); break;
                case HandMenuButtonTypes.Duplicate: curentButton = ButtonDuplicate(); break;   
                case HandMenuButtonTypes.Undo: curentButton = ButtonUndo(); break;
                case HandMenuButtonTypes.Reset: curentButton = ButtonReset(); break;
                case HandMenuButtonTypes.Redo: curentButton = ButtonRedo(); break;
                case HandMenuButtonTypes.VisiblePanel: curentButton = ButtonVisiblePanel(type); break;
                // Add and Delete act only in the Teleport menu, judged by the menu captured in
                // OnButtonPress.
                case HandMenuButtonTypes.Add: curentButton = ButtonAdd(type, _curentMenu.MenuType); break;
                case HandMenuButtonTypes.Delete: curentButton = ButtonDelete(type, _curentMenu.MenuType); break;
                case HandMenuButtonTypes.Main: curentButton = ButtonMain(); break;
                case HandMenuButtonTypes.ColorRed: curentButton = ButtonColorRed(); break;
                case HandMenuButtonTypes.ColorGreen: curentButton = ButtonColorGreen(); break;
                case HandMenuButtonTypes.ColorBlue: curentButton = ButtonColorBlue(); break;
                case HandMenuButtonTypes.ColorTransparent: curentButton = ButtonColorTransparent(); break;
                case HandMenuButtonTypes.ColorReset: curentButton = ButtonColorReset(); break;
                case HandMenuButtonTypes.ColorYellow: curentButton = ButtonColorYellow(); break;
                case HandMenuButtonTypes.ColorWhite: curentButton = ButtonColorWhite(); break;
                case HandMenuButtonTypes.OnVisible: curentButton = ButtonOnVisible(); break;
                case HandMenuButtonTypes.OffVisible: curentButton = ButtonOffVisible(); break;
                case HandMenuButtonTypes.Grab: curentButton = ButtonGrab(isToggle); break;
                case HandMenuButtonTypes.TextPanel: curentButton = true; break;
                case HandMenuButtonTypes.Calibration: curentButton = ButtonCalibrationErgonomics(); break;
                case HandMenuButtonTypes.Isolation: curentButton = ButtonIsolation(); break;
                case HandMenuButtonTypes.AllVisible: curentButton = ButtonAllVisible(); break;
                case HandMenuButtonTypes.MyHeight: curentButton = MyHeightButton(isToggle); break;
                case HandMenuButtonTypes.ScreenShot: curentButton = ScreenShotButton(); break;
                case HandMenuButtonTypes.WorkVR: curentButton = WorkVRButton(isToggle); break;
                case HandMenuButtonTypes.Import: curentButton = ImportButton(isToggle); break;
                case HandMenuButtonTypes.COOP: curentButton = COOPButton(); break;
                case HandMenuButtonTypes.Settings: curentButton = SettingsButton(isToggle); break;
                case HandMenuButtonTypes.Exit: curentButton = ExitButton(isToggle); break;
                case HandMenuButtonTypes.Scaling: curentButton = ScalingButton(isToggle); break;
                case HandMenuButtonTypes.InfoBounds: curentButton = InfoBoundsButton(isToggle); break;
                case HandMenuButtonTypes.MoveAll: curentButton = MoveAllButton(isToggle); break;
                case HandMenuButtonTypes.OnIsolation: curentButton = OnIsolationButton(); break;
                case HandMenuButtonTypes.OffIsolation: curentButton = OffIsolationButton(); break;                
                case HandMenuButtonTypes.MTMModul: curentButton = MTMModulButton(); break;
                case HandMenuButtonTypes.MTMReport: curentButton = MTMReportButton(isToggle); break;
                case HandMenuButtonTypes.MTMGrab: curentButton = MTMGrabButton(isToggle); break;
                case HandMenuButtonTypes.MTMFree: curentButton = MTMFreeButton(isToggle); break;
                default:
                    curentButton = ButtonDefaultb(type);
                    break;
            }
            return curentButton;   
        }

        /// <summary>
        /// Same effect as the Free button, reached from the MTM menu.
        /// </summary>
        private bool MTMFreeButton(bool isToggle)
        {
            ButtonFree(isToggle);
            return true;
        }

        /// <summary>
        /// After toggling grab, both the selection tool and the interactive selection are
        /// refreshed, so the selection reflects the grab state before OnButtonPress updates it
        /// again.
        /// </summary>
        private bool MTMGrabButton(bool isToggle)
        {
            ButtonGrab(isToggle);
            MellaRix.Tools.SelectionTool.SelectionToolManager.Instance.UpdateSelection();
            UpdateSelection();
            return true;
        }

        /// <summary>
        /// Opens the MTM menu, where the MTMGrab permission guard in OnButtonPress applies.
        /// </summary>
        private bool MTMModulButton()
        {
            _handMenuManager.OnOpenMenu(HandMenuTypes.MTM);
            return true;
        }

        /// <summary>
        /// Toggling on starts the MTM module and toggling off saves the report, so each on/off
        /// cycle ends with a save.
        /// </summary>
        private bool MTMReportButton(bool isToggle)
        {
            if (isToggle)
                MTMManager.Instance.StartModul();
            else
                MTMManager.Instance.ReportSave();
            return true;
        }

        /// <summary>
        /// Isolation on and off are separate click buttons rather than one toggle.
        /// </summary>
        private bool OffIsolationButton()
        {
            IsolatedManager.Instance.DeactiveIsolatedTool();         
            return true;
        }

        private bool OnIsolationButton()
        {
            IsolatedManager.Instance.ActiveIsolatedTool();
            return true;
        }

        /// <summary>
        /// The selection is refreshed before scene movement is switched on or off.
        /// </summary>
        private bool MoveAllButton(bool isToggle)
        {
            UpdateSelection();
            if (isToggle)
            {
                MellaRix.Tools.SceneMovement.SceneMovementManager.Instance.ActiveSceneMovementTool();
            }
            else
            {
                MellaRix.Tools.SceneMovement.SceneMovementManager.Instance.DeactiveSceneMovementTool();
            }
            return true;
        }

        /// <summary>
        /// Switches the dimensions display of the component info tool according to the toggle
        /// state.
        /// </summary>
        private bool InfoBoundsButton(bool isToggle)
        {
            if(isToggle)
            {
                Tools.Info.ComponentInfoManager.Instance.DimensionsToolActive();                          
            }
            else
            {
                Tools.Info.ComponentInfoManager.Instance.DimensionsToolDeactive();
            }

            return true;
        }

        /// <summary>
        /// The CanScale check guards both directions: when it fails, neither activation nor
        /// deactivation is called and false is returned.
        /// </summary>
        private bool ScalingButton(bool isToggle)
        {
            if (!ScalingManager.Instance.CanScale()) return false;

            if (isToggle)
            {
                ScalingManager.Instance.ScalingToolActive();
            }
            else
            {
                ScalingManager.Instance.ScalingToolDeactive();
            }

            return true;
        }

        /// <summary>
        /// Exit, Settings and Import each open or close their panel on the VR main menu, depending
        /// on the toggle state.
        /// </summary>
        private bool ExitButton(bool isToggle)
        {
            if (isToggle)
            {
                MenuComands.Instance.ActivateExit(MainMenuManager.Instance.MainMenuVR);
            }
            else
            {
                MenuComands.Instance.DeactivateExit(MainMenuManager.Instance.MainMenuVR);
            }
            
            return true;
        }

        private bool SettingsButton(bool isToggle)
        {
            if (isToggle)
            {
                MenuComands.Instance.ActivateSettings(MainMenuManager.Instance.MainMenuVR);
            }
            else
            {
                MenuComands.Instance.DeactivateSettings(MainMenuManager.Instance.MainMenuVR);
            }

            return true;
        }

        /// <summary>
        /// A plain click action: it only activates, and there is no matching deactivation here.
        /// </summary>
        private bool COOPButton()
        {
            MenuComands.Instance.ActivateCOOPSA();
            return true;
        }

        private bool ImportButton(bool isToggle)
        {
            if (isToggle)
            {
                MenuComands.Instance.ActivateData(MainMenuManager.Instance.MainMenuVR);
            }
            else
            {
                MenuComands.Instance.DeactivateData(MainMenuManager.Instance.MainMenuVR);
            }

            return true;
        }

        /// <summary>
        /// Only toggling on sends a work request; toggling off is accepted without any action.
        /// </summary>
        private bool WorkVRButton(bool isToggle)
        {
            if (isToggle)
            {
                WorkPermissionManager.Instance.SendWorkRequest();
            }
            return true;
        }

        /// <summary>
        /// Flips the screenshot tool's Active flag on each press, whatever the toggle state.
        /// </summary>
        private bool ScreenShotButton()
        {
            ScreenShotToolManager.Instance.Active = !ScreenShotToolManager.Instance.Active;
            return true;
        }

        /// <summary>
        /// Same call as OffIsolationButton: showing all objects ends isolation.
        /// </summary>
        private bool ButtonAllVisible()
        {
            IsolatedManager.Instance.DeactiveIsolatedTool();
            return true;
        }

        /// <summary>
        /// Same call as OnIsolationButton.
        /// </summary>
        private bool ButtonIsolation()
        {
            IsolatedManager.Instance.ActiveIsolatedTool();
            return true;
        }

        /// <summary>
        /// Fallback for None and unhandled types: it logs the type name and reports failure.
        /// </summary>
        private bool ButtonDefaultb(HandMenuButtonTypes type)
        {
            CCLogger.LogError("An unknown button type is attempting to perform an action (" + type.ToString() + ")");
            return false;
        }

        /// <summary>
        /// Requires a file loaded in the environment. Otherwise the toggle is refused and the grab
        /// tool stays as it was.
        /// </summary>
        private bool ButtonGrab(bool isToggle)
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            if (isToggle)
            {
                Tools.Grab.GrabToolManager.Instance.ActiveGrabTool();
            }
            else
            {
                Tools.Grab.GrabToolManager.Instance.DeactiveGrabTool();
            }

            return true;
        }

        /// <summary>
        /// Hide and Show act on the visible tool directly; that manager decides which objects are
        /// affected.
        /// </summary>
        private bool ButtonOffVisible()
        {
            Tools.VisibleTool.VisibleToolManager.Instance.Hide();
            return true;
        }

        private bool ButtonOnVisible()
        {
            Tools.VisibleTool.VisibleToolManager.Instance.Show();
            return true;
        }

        /// <summary>
        /// Each colour handler forwards to the color annotation manager. The colour is chosen by
        /// the button type, not by a parameter.
        /// </summary>
        private bool ButtonColorWhite()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.SetColorWhite();
            return true;
        }

        private bool ButtonColorYellow()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.SetColorYellow();
            return true;
        }

        private bool ButtonColorReset()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.ResetColor();
            return true;
        }

        private bool ButtonColorTransparent()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.SetColorTransparent();
            return true;
        }

        private bool ButtonColorBlue()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.SetColorBlue();
            return true;
        }

        private bool ButtonColorGreen()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.SetColorGreen();
            return true;
        }

        private bool ButtonColorRed()
        {
            Tools.ColorAnnotation.ColorAnnotationToolManager.Instance.SetColorRed();
            return true;
        }

        /// <summary>
        /// Returning to the main menu is a full reset, so it also stops running tools when a file
        /// is loaded.
        /// </summary>
        private bool ButtonMain()
        {
            ResetHandMenu();
            return true;
        }
            
        /// <summary>
        /// Deletes a teleport point only when the Teleport menu is current. In any other menu it
        /// logs an error but still returns true.
        /// </summary>
        private bool ButtonDelete(HandMenuButtonTypes type, HandMenuTypes menuType)
        {
            if (menuType == HandMenuTypes.Teleport)
            {
                MellaRix.Tools.Teleport.TeleportToolManager.Instance.TeleportPointsSwitchер.Delete();
            }
            else
            {
                CCLogger.LogError("An unknown button type is attempting to perform an action (" + menuType.ToString() + ")");
            }
            return true;
        }

        /// <summary>
        /// Adds a teleport point in the Teleport menu. Elsewhere it logs the menu and button and
        /// still returns true.
        /// </summary>
        private bool ButtonAdd(HandMenuButtonTypes type, HandMenuTypes menuType)
        {
            if (menuType == HandMenuTypes.Teleport)
            {
                MellaRix.Tools.Teleport.TeleportToolManager.Instance.TeleportPointsSwitchер.Add();
            }
            else
            {
                CCLogger.LogError("There is no function written for this button ( menu - " + menuType.ToString() + " ; buton-" + type.ToString() + ") ");
            }
            return true;
        }

        /// <summary>
        /// Takes no action; it only logs the current menu and the button type.
        /// </summary>
        private bool ButtonVisiblePanel(HandMenuButtonTypes type)
        {
            CCLogger.LogError("There is no function written for this button ( menu - " + _curentMenu.MenuType.ToString() + " ; buton-" + type.ToString() + ") ");
            return true;
        }

        /// <summary>
        /// Redo and Undo go through the shared command manager singleton, so they replay or revert
        /// whatever commands that manager has recorded.
        /// </summary>
        private bool ButtonRedo()
        {
            Singleton<ICommandManager>.Instance.Redo();
            return true;
        }

        private bool ButtonReset()
        {
            ResetToolManager.Instance.ResetActive();
            return true;
        }


        private bool ButtonUndo()
        {
            Singleton<ICommandManager>.Instance.Undo();
            return true;
        }

        /// <summary>
        /// Duplication requires a file loaded in the environment. Otherwise nothing is duplicated
        /// and false is returned.
        /// </summary>
        private bool ButtonDuplicate()
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            DuplicateManager.Instance.Duplicate();
            return true;
        }

        /// <summary>
        /// Visible and Color only open their submenus; the buttons on those menus carry out the
        /// actual actions.
        /// </summary>
        private bool ButtonVisible()
        {
            _handMenuManager.OnOpenMenu(HandMenuTypes.VisibleTool);
            return true;
        }

        private bool ButtonColor()
        {
            _handMenuManager.OnOpenMenu(HandMenuTypes.ColorTool);
            return true;
        }

        /// <summary>
        /// The toggle state is written straight into the pinch movement flag, so on and off use the
        /// same call.
        /// </summary>
        private bool ButtonPinch(bool isToggle)
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            MellaRix.Tools.PinchMovement.PinchMovementManager.Instance.Active = isToggle;
            return true;
        }

        /// <summary>
        /// Section and Measure switch their tools by toggle state, and ResetHandMenu also switches
        /// off whichever of them is active.
        /// </summary>
        private bool ButtonSection(bool isToggle)
        {
            if (isToggle)
            {
                Tools.CrossSection.CrossSectionManager.Instance.ActiveCrossSection();
            }
            else
            {
                Tools.CrossSection.CrossSectionManager.Instance.DeactiveCrossSection();
            }
            return true;
        }

        private bool ButtonMeasure(bool isToggle)
        {
            if (isToggle)
            {
                MeasurementManager.Instance.ActiveMeasurementTool();
            }
            else
            {
                MeasurementManager.Instance.DeactiveMeasurementTool();
            }
            return true;
        }

        /// <summary>
        /// All height buttons call SwitchTo with the current menu, a human model and the toggle
        /// state. MyHeight uses HumanModelType.None, and each of the other height buttons picks a
        /// fixed model.
        /// </summary>
        private bool MyHeightButton(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.None, isToggle);
            return true;
        }

        private bool ButtonM5(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.Male5, isToggle);
            return true;
        }

        private bool ButtonM50(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.Male50, isToggle);
            return true;
        }

        private bool ButtonM95(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.Male95, isToggle);
            return true;
        }

        private bool ButtonF5(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.Female5, isToggle);
            return true;
        }

        private bool ButtonF50(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.Female50, isToggle);
            return true;
        }

        private bool ButtonF95(bool isToggle)
        {
            HeightChangeManager.Instance.SwitchTo(_curentMenu.MenuType, HumanModelType.Female95, isToggle);
            return true;
        }

        /// <summary>
        /// Opens the height page; leaving it with Back saves the chosen height.
        /// </summary>
        private bool ButtonHeight()
        {
            _handMenuManager.OnOpenMenu(HandMenuTypes.ErgoHeight);
            return true;
        }

        /// <summary>
        /// Only reached when _systemErgo is not null, because OnButtonPress drops View and Reach
        /// presses otherwise.
        /// </summary>
        private bool ButtonView(bool isToggle)
        {
            if (isToggle)
                _systemErgo.ActivateViewAreaTask();
            else
                _systemErgo.DeactivateViewAreaTask();

            return true;
        }

        private bool ButtonReach(bool isToggle)
        {
            if (isToggle)
                _systemErgo.ActivateReachAreaTask();
            else
                _systemErgo.DeactivateReachAreaTask();

            return true;
        }

        /// <summary>
        /// Leaving the height page saves the height, and leaving the Ergo page stops a running
        /// calibration. Both happen before the parent check. So they also run when Back is pressed
        /// on a menu that is its own parent, which then opens nothing and returns false.
        /// </summary>
        private bool ButtonBack()
        {
            var parentMenu = _curentMenu.GetParentMenu();
            
            if (_curentMenu.MenuType == HandMenuTypes.ErgoHeight)
            {
                HeightChangeManager.Instance.SaveHeight();
            }

            if(_curentMenu.MenuType == HandMenuTypes.Ergo && ErgoCalibrationTool.Instance.IsUse)
            {
                ErgoCalibrationTool.Instance.StopErgonomyTask();
            }

            if (parentMenu == _curentMenu.MenuType)
            {
                return false;
            }

            _handMenuManager.OnOpenMenu(parentMenu);

            return true;
        }

        /// <summary>
        /// Prev and Next step through the teleport points held by the teleport tool.
        /// </summary>
        private bool ButtonPrev()
        {
            Tools.Teleport.TeleportToolManager.Instance.TeleportPointsSwitchер.Prev();
            return true;
        }

        private bool ButtonNext()
        {
            Tools.Teleport.TeleportToolManager.Instance.TeleportPointsSwitchер.Next();
            return true;
        }

        /// <summary>
        /// Enables or disables free teleport by toggle state; OpenMenu sets it again, by menu type,
        /// whenever a menu opens.
        /// </summary>
        private bool ButtonFree(bool isToggle)
        {
            Tools.Teleport.TeleportToolManager.Instance.FreeTeleportEnable(isToggle);
            return true;
        }

        /// <summary>
        /// Clears the height, runs the calibration task only if calibration is in use, then opens
        /// the Ergo menu.
        /// </summary>
        private bool ButtonCalibrationErgonomics()
        {
            HeightChangeManager.Instance.ResetHeight();
            if (ErgoCalibrationTool.Instance.IsUse)
            {
                ErgoCalibrationTool.Instance.CalibrationTask();
            }
            _handMenuManager.OnOpenMenu(HandMenuTypes.Ergo);
            return true;
        }

        /// <summary>
        /// Clears the height and opens the ErgoCalibration menu; when that menu change reaches
        /// OpenMenu, calibration starts.
        /// </summary>
        private bool ButtonErgonomics()
        {
            HeightChangeManager.Instance.ResetHeight();
            _handMenuManager.OnOpenMenu(HandMenuTypes.ErgoCalibration);
            return true;
        }

        /// <summary>
        /// Opens the Session menu; unlike the neighbouring menu buttons, it makes no environment
        /// check.
        /// </summary>
        private bool ButtonWorld()
        {
            _handMenuManager.OnOpenMenu(HandMenuTypes.Session);
            return true;
        }

        /// <summary>
        /// Modul, General, Object and Teleport each open a submenu only when a file is loaded in
        /// the environment, and return false otherwise.
        /// </summary>
        private bool ButtonModul()
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            _handMenuManager.OnOpenMenu(HandMenuTypes.ModulSelection);
            return true;
        }

        private bool ButtonGeneral()
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            _handMenuManager.OnOpenMenu(HandMenuTypes.GeneralTools);
            return true;
        }

        private bool ButtonObject()
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            _handMenuManager.OnOpenMenu(HandMenuTypes.ObjectTools);
            return true;
        }

        private bool ButtonTeleport()
        {
            if (!UserPermissions.IsFileInEnvironment) return false;

            _handMenuManager.OnOpenMenu(HandMenuTypes.Teleport);
            return true;
        }
    }
}
