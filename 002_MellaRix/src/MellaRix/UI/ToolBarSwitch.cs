/*
 * Drives one tool bar button and reports its clicks to the owning ToolsBar through OnValueChanged.
 * A Toggle-type switch flips IsOn on each click and shows or hides SelectEffect to match. A
 * Button-type switch lights SelectEffect only while the pointer is held and reports IsOn as true
 * on every click. ToolsBar calls Instantiate to link the switch to its events. OnSelected turns an
 * active toggle off when another tool is chosen, and OnUpdateLocalization refreshes the tooltip
 * text.
 */
using UIWidgets;
using UnityEngine;
using MellaRix.UI;
using static MellaRix.Selection.SelectionManager;
using static CAD2VR.UnityExport.ObjectScripts.ComponentScript;
using MellaRix.Tools.Scaling;
using System;

using MellaRix.Localization;
using MellaRix.Tools;
using MellaRix.Tools.Duplicate;
using MellaRix.Tools.DesktopMovement;
using MellaRix.Tools.Info;
using MellaRix.Tools.VisibleTool;
using MellaRix.Tools.SelectionTool;
using MellaRix.Tools.Reset;
using MellaRix.Networking;
using MellaRix.Tools.Isolated;
using TMPro;

namespace MellaRix.UI
{
    [RequireComponent(typeof(ButtonAdvanced))]
    public class ToolBarSwitch : MonoBehaviour
    {
        /// <summary>
        /// Chooses both the tool reported through OnValueChanged and the localized tooltip message.
        /// </summary>
        public ToolBarButton Type;
        /// <summary>
        /// Decides between toggle and momentary behaviour. ToolsBar only registers switches whose
        /// type is not Button.
        /// </summary>
        public ToolBarButtonType ButtonType;
        public bool IsOn = false;
        /// <summary>
        /// Highlight shown while selected. It may be left unassigned, since Select and Deselect
        /// check it for null.
        /// </summary>
        public GameObject SelectEffect;
        private ButtonAdvanced _buttonSelect;

        private ToolsBar _bar;

        public TMP_Text TooltipText;
        /// <summary>
        /// Hidden by SetInteractable(false). It is separate from SelectEffect, which reflects the
        /// selection state.
        /// </summary>
        public GameObject SelectEffectObject;

        /// <summary>
        /// Fetched on first use, so callers such as SetInteractable work even before Start has run.
        /// </summary>
        public ButtonAdvanced ButtonSelect { 
            get { 
                if (_buttonSelect == null)
                {
                    _buttonSelect = GetComponent<ButtonAdvanced>();
                }

                return _buttonSelect; }

        }

        // Start is called before the first frame update
        void Start()
        {
            // For momentary buttons the highlight follows the pointer: on while pressed, off on
            // release.
            if (ButtonType == ToolBarButtonType.Button)
            {
                ButtonSelect.onPointerDown.AddListener((x) =>
                {
                    Select();
                });

                ButtonSelect.onPointerUp.AddListener((x) =>
                {
                    Deselect();
                });
            }

            UpdateLocalization();

            // Click handling is registered for both button types; OnClick decides how IsOn
            // changes.
            ButtonSelect.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {

            if (ButtonType == ToolBarButtonType.Toggle)
            {
                // Toggle example: with IsOn false, a click sets it true and shows the highlight. A
                // second click sets it false, hides the highlight and reports false to the bar.
                IsOn = !IsOn;

                if (IsOn)
                {
                    Select();
                }
                else
                {
                    Deselect();
                }
            }
            else
            {
                // A momentary button always reports true. IsOn is never reset here, so it reads as
                // on after the first click.
                IsOn = true;
            }

            OnValueChanged(Type, IsOn);
        }

        public void SetInteractable(bool enable)
        {
            // Only a false argument has an effect: it hides SelectEffectObject if assigned and
            // makes the button non-interactable. Passing true changes nothing.
            if (!enable)
            {
                if(SelectEffectObject != null)
                {
                    SelectEffectObject.SetActive(enable);
                }
                ButtonSelect.interactable = enable;
            }
        }

        /// <summary>
        /// Starts as an empty delegate, so invoking it needs no null check. ToolsBar adds its
        /// handler with +=.
        /// </summary>
        public Action<ToolBarButton, bool> OnValueChanged = (x, y) => { };

        public void Instantiate(ToolsBar bar)
        {
            // Clears the highlight before the switch starts listening, so a registered switch
            // begins with its effect hidden.
            Deselect();

            _bar = bar;
            _bar.OnUpdateLocalization += UpdateLocalization;
            _bar.OnSelected += OnSelected;
        }

        private void OnSelected(ToolBarButton type)
        {
            // Another tool was chosen while this toggle is on. OnClick flips it off and reports
            // false, so after a selection only toggles of the chosen type remain on. Selecting
            // this switch's own type leaves it unchanged.
            if(ButtonType == ToolBarButtonType.Toggle)
                if (type != Type && IsOn)
                    OnClick();
        }

        private void Deselect()
        {
            if(SelectEffect != null)
            {
                SelectEffect.SetActive(false);
            }
        }

        private void Select()
        {
            if (SelectEffect != null)
            {
                SelectEffect.SetActive(true);
            }
        }

        private void UpdateLocalization()
        {
            // A switch without a tooltip label skips localization entirely.
            if (TooltipText == null)
                return;
            TooltipText.text = GetLocalizationMessages();
        }

        private string GetLocalizationMessages()
        {
            string var;
            // Maps the tool type to its localized message. Any type without a case, such as None,
            // yields an empty string.
            switch (Type)
            {
                case ToolBarButton.Motion:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_MOTION.Msg;
                    break;
                case ToolBarButton.Rotation:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_ROTATION.Msg;
                    break;
                case ToolBarButton.OnVisible:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_ON_VISIBLE.Msg;
                    break;
                case ToolBarButton.OffVisible:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_OFF_VISIBLE.Msg;
                    break;
                case ToolBarButton.Groupirung:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_GROUPIRUNG.Msg;
                    break;
                case ToolBarButton.Delete:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_DELETE.Msg;
                    break;
                case ToolBarButton.Duplicate:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_DUPLICATE.Msg;
                    break;
                case ToolBarButton.Reset:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_RESET.Msg;
                    break;
                case ToolBarButton.Undo:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_UNDO.Msg;
                    break;
                case ToolBarButton.Redo:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_REDO.Msg;
                    break;
                case ToolBarButton.Finished:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_FINISHED.Msg;
                    break;
                case ToolBarButton.Scaling:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_SCALING.Msg;
                    break;
                case ToolBarButton.Update:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_UPDATE.Msg;
                    break;
                case ToolBarButton.InfoBounds:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_INFO_BOUNDS.Msg;
                    break;
                case ToolBarButton.OnIsolation:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_ON_ISOLATION.Msg;
                    break;
                case ToolBarButton.OffIsolation:
                    var = LocalizationManager.Instance.Messages.T_TOOLS_OFF_ISOLATION.Msg;
                    break;
                default:
                    var = "";
                    break;
            }
            return var;
        }
    }
}
