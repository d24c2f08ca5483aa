/*
 * Turns hand-menu button kinds and three fixed prompts into display text taken from the shared
 * localization messages. Each method reads LocalizationManager.Instance.Messages again on every
 * call and keeps nothing. A language change therefore shows up on the next call with no refresh
 * step here. GetButtonName is the one place that maps button kinds to captions: it has one switch
 * case per listed kind and returns an empty string for any kind it does not list. The component
 * holds no fields and uses no Unity lifecycle callbacks, so it can be called whenever the
 * localization singleton and its messages exist.
 */
using MellaRix.Localization;


namespace MellaRix.UI.HandMenu
{
    public class HandMenuLocalization: UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Returns the current text of the HandMenuTextCalibrationHeight message. Nothing is
        /// cached, so each call reflects whatever Messages holds at that moment.
        /// </summary>
        public string GetErgoCalibrationHeightText()
        {
            return LocalizationManager.Instance.Messages.HandMenuTextCalibrationHeight.Msg;
        }
        /// <summary>
        /// Same pattern as the getter above, reading HandMenuTextErgoCalibration. The three text
        /// getters differ only in which message they read.
        /// </summary>
        public string GetErgoCalibrationText()
        {
            return LocalizationManager.Instance.Messages.HandMenuTextErgoCalibration.Msg;
        }
        /// <summary>
        /// Returns the HandMenuTextTeleportPoint message text, read fresh from the singleton on
        /// each call.
        /// </summary>
        public string GetTeleportText()
        {
            return LocalizationManager.Instance.Messages.HandMenuTextTeleportPoint.Msg;
        }
        /// <summary>
        /// Finds the caption for one button kind with a switch over HandMenuButtonTypes, where each
        /// case reads one message's Msg. Some kinds that HandMenuModulContainer puts into its menu
        /// lists have no case here, such as TextPanel, Reset, Undo, Redo and ColorWhite through
        /// ColorRed. Those fall to the default and return an empty string, not an exception, so
        /// their label is blank.
        /// </summary>
        public string GetButtonName(HandMenuButtonTypes menuButtonType)
        {
            // Every path through the switch assigns this, the default included, so the compiler
            // accepts its use at the return without an initializer.
            string nameBUtton;
            switch (menuButtonType)
            {
                case HandMenuButtonTypes.Teleport:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonTeleport.Msg;
                    break;
                case HandMenuButtonTypes.Object:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonObject.Msg;
                    break;
                case HandMenuButtonTypes.General:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonGeneral.Msg;
                    break;
                case HandMenuButtonTypes.Modul:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonModul.Msg;
                    break;
                case HandMenuButtonTypes.World:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonWorld.Msg;
                    break;
                case HandMenuButtonTypes.Ergonomics:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonErgonomics.Msg;
                    break;
                case HandMenuButtonTypes.Free:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonFree.Msg;
                    break;
                case HandMenuButtonTypes.Next:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonNext.Msg;
                    break;
                case HandMenuButtonTypes.Prev:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonPrev.Msg;
                    break;
                case HandMenuButtonTypes.Back:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonBack.Msg;
                    break;
                case HandMenuButtonTypes.Reach:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonReach.Msg;
                    break;
                case HandMenuButtonTypes.View:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonView.Msg;
                    break;
                case HandMenuButtonTypes.Height:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonHeight.Msg;
                    break;
                // The six F and M kinds each read their own message. ErgonomyHeightMenu in
                // HandMenuModulContainer lists all six, so every button in that submenu gets a
                // separate caption.
                case HandMenuButtonTypes.F95:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonF95.Msg;
                    break;
                case HandMenuButtonTypes.F50:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonF50.Msg;
                    break;
                case HandMenuButtonTypes.F5:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonF5.Msg;
                    break;
                case HandMenuButtonTypes.M95:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonM95.Msg;
                    break;
                case HandMenuButtonTypes.M50:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonM50.Msg;
                    break;
                case HandMenuButtonTypes.M5:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonM5.Msg;
                    break;
                case HandMenuButtonTypes.Measure:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonMeasure.Msg;
                    break;
                case HandMenuButtonTypes.Section:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonSection.Msg;
                    break;
                case HandMenuButtonTypes.Pinch:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonPinch.Msg;
                    break;
                case HandMenuButtonTypes.Color:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonColor.Msg;
                    break;
                case HandMenuButtonTypes.Visible:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonVisible.Msg;
                    break;
                case HandMenuButtonTypes.Duplicate:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonDuplicate.Msg;
                    break;
                case HandMenuButtonTypes.VisiblePanel:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonVisiblePanel.Msg;
                    break;
                case HandMenuButtonTypes.Add:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonAdd.Msg;
                    break;
                case HandMenuButtonTypes.Delete:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonDelete.Msg;
                    break;
                case HandMenuButtonTypes.Main:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonMain.Msg;
                    break;
                // ColorTransparent and ColorReset have captions here, while the five single-color
                // kinds that ColorToolMenu also lists do not.
                case HandMenuButtonTypes.ColorTransparent:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonColorTransparent.Msg;
                    break;
                case HandMenuButtonTypes.ColorReset:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonColorReset.Msg;
                    break;
                case HandMenuButtonTypes.OnVisible:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonOnVisible.Msg;
                    break;
                case HandMenuButtonTypes.OffVisible:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonOffVisible.Msg;
                    break;
                case HandMenuButtonTypes.Grab:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonGrab.Msg;
                    break;
                case HandMenuButtonTypes.Calibration:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonCalibration.Msg;
                    break;
                // Isolation has its own message, separate from the OnIsolation and OffIsolation
                // captions further down that VisibleToolMenu uses.
                case HandMenuButtonTypes.Isolation:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonIsolation.Msg;
                    break;
                case HandMenuButtonTypes.AllVisible:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonAllVisible.Msg;
                    break;
                case HandMenuButtonTypes.MyHeight:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonMyHeight.Msg;
                    break;
                case HandMenuButtonTypes.ScreenShot:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonScreenShot.Msg;
                    break;
                case HandMenuButtonTypes.COOP:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonCOOP.Msg;
                    break;
                case HandMenuButtonTypes.Exit:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonExit.Msg;
                    break;
                case HandMenuButtonTypes.Import:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonImport.Msg;
                    break;
                case HandMenuButtonTypes.Settings:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonSettings.Msg;
                    break;
                case HandMenuButtonTypes.WorkVR:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonWorkVR.Msg;
                    break;
                case HandMenuButtonTypes.Scaling:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonScaling.Msg;
                    break;
                case HandMenuButtonTypes.InfoBounds:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonInfoBounds.Msg;
                    break;
                case HandMenuButtonTypes.MoveAll:
                    nameBUtton = LocalizationManager.Instance.Messages.HandMenuButtonMoveAll.Msg;
                    break;
                // From here on the message names use upper-case underscore form while the enum
                // members keep the mixed-case style. Each new case must therefore be matched to
                // its message by hand rather than by copying the enum name.
                case HandMenuButtonTypes.OnIsolation:
                    nameBUtton = LocalizationManager.Instance.Messages.HAND_MENU_BUTTON_ON_ISOLATION.Msg;
                    break;
                case HandMenuButtonTypes.OffIsolation:
                    nameBUtton = LocalizationManager.Instance.Messages.HAND_MENU_BUTTON_OFF_ISOLATION.Msg;
                    break;
                case HandMenuButtonTypes.MTMFree:
                    nameBUtton = LocalizationManager.Instance.Messages.HAND_MENU_BUTTON_MTM_FREE.Msg;
                    break;
                case HandMenuButtonTypes.MTMGrab:
                    nameBUtton = LocalizationManager.Instance.Messages.HAND_MENU_BUTTON_MTM_GRAB.Msg;
                    break;
                case HandMenuButtonTypes.MTMModul:
                    nameBUtton = LocalizationManager.Instance.Messages.HAND_MENU_BUTTON_MTM_MODUL.Msg;
                    break;
                case HandMenuButtonTypes.MTMReport:
                    nameBUtton = LocalizationManager.Instance.Messages.HAND_MENU_BUTTON_MTM_REPORT.Msg;
                    break;
                // Any value without a case ends here, including integers cast to the enum. A newly
                // added HandMenuButtonTypes member shows an empty label until it gets a case
                // above.
                default:
                    nameBUtton = "";
                    break;
            }
            // Single return point. The result is never null unless the chosen message's Msg is
            // itself null.
            return nameBUtton;
        }
    }
}
