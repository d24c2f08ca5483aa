/*
 * Button for one teleport pointer type that shows a selection effect. On every click it asks
 * TeleportToolManager to create a teleportation point in front of the camera and raises
 * OnValueChanged with its type and IsOn. In Button mode the effect follows pointer down and up,
 * and a click sets IsOn to true. In Toggle mode each click flips IsOn and shows or hides the
 * effect. TeleportPointsSelection calls Instantiate to hide the effect and register itself.
 */
using MellaRix.Localization;
using MellaRix.Tools.Teleport;
using System;
using TMPro;
using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MellaRix.UI
{
    [RequireComponent(typeof(ButtonAdvanced))]
    public class TeleportPointPivot : MonoBehaviour
    {
        public PointerType Type;
        public ToolBarButtonType ButtonType;
        public bool IsOn;

        /// <summary>
        /// Starts with an empty handler, so Invoke needs no null check.
        /// </summary>
        public Action<PointerType, bool> OnValueChanged = (x, y) => { };

        public GameObject SelectEffect;


        private ButtonAdvanced _buttonSelect;
        private TeleportPointsSelection _bar;

        public ButtonAdvanced ButtonSelect
        {
            get
            {
                // Fetched lazily and cached, so it works even when called before Start.
                if (_buttonSelect == null) _buttonSelect = GetComponent<ButtonAdvanced>();
                return _buttonSelect;
            }
        }

        public TMP_Text TooltipText;
        public GameObject SelectEffectObject;
        private void Start()
        {
            if (ButtonType == ToolBarButtonType.Button)
            {
                ButtonSelect.onPointerDown.AddListener(x =>
                {
                    Select();
                });
                ButtonSelect.onPointerUp.AddListener(x =>
                {
                    Deselect();
                });
            }

            // Applies the tooltip once at start; the owning page refreshes it later through
            // UpdateLocalization.
            UpdateLocalization();
            ButtonSelect.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            if (ButtonType == ToolBarButtonType.Toggle)
            {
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
                IsOn = true;
            }

            // A point is created on every click in both modes, including when a toggle is switched
            // off.
            TeleportToolManager.Instance.CreateTeleportationPointInFrontOfCamera();
            OnValueChanged.Invoke(Type, IsOn);
        }

        public void SetInteractable(bool enable)
        {
            if (enable == false)
            {
                if (SelectEffectObject != null)
                    SelectEffectObject.SetActive(false);
                ButtonSelect.interactable = enable;
            }
        }

        public void Instantiate(TeleportPointsSelection bar)
        {
            // Only the effect is hidden; IsOn keeps its current value.
            Deselect();
            _bar = bar;
        }

        private void OnSelected(PointerType type)
        {
            if (ButtonType == ToolBarButtonType.Toggle)
                if (type != Type)
                    if (IsOn)
                        OnClick();
        }

        private void Deselect()
        {
            if (SelectEffect != null)
                SelectEffect.SetActive(false);
        }

        private void Select()
        {
            if (SelectEffect != null)
                SelectEffect.SetActive(true);
        }

        public void UpdateLocalization()
        {
            if (TooltipText == null)
                return;

            TooltipText.text = GetLocalizationMessages();
        }

        private string GetLocalizationMessages()
        {
            string messages;
            // Only the Pivot type has a tooltip, and every other type gets an empty string.
            if (Type == PointerType.Pivot)
            {
                 messages = LocalizationManager.Instance.Messages.T_TELEPORT_PIVOT.Msg;
            }
            else
            {
                 messages = "";
            }
            return messages;
        }
    }
}
