/*
 * Scaling tool page that mirrors the ScalingManager's scaling tool in UI controls and pushes user
 * edits back to it. A proportional toggle (ABC) and three mutually exclusive axis toggles (A, B,
 * C) choose what is scaled. The input field shows the value in the unit picked from the dropdown,
 * and the Update and Finished switches apply or end scaling. InitializeLocal wires everything: UI
 * changes recompute _addValue and fire the tool's OnValueChanged. ScalingToolValueChanged also
 * listens to that event and writes the value and toggles back into the controls. Tool values are
 * shown unchanged for mm and divided by 10 or 1000 for cm or m.
 */
using System.Collections;
using MellaRix.Tools.Scaling;
using MellaRix.Tools.SelectionTool;
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace MellaRix.UI
{
    /// <summary>
    /// The Panel for the scaling tool
    /// </summary>
    public class ScalingToolPanel : ScreenPage
    {
        #region Editor Setup

        [Space(5.0f)]
        public TMPro.TMP_Text ABCLabel;
        public TMPro.TMP_Text ABCTooltip;
        public Toggle ABCToggle;

        [Space(5.0f)]
        public TMPro.TMP_Text ALabel;
        public TMPro.TMP_Text ATooltip;
        public Toggle AToggle;

        [Space(5.0f)]
        public TMPro.TMP_Text BLabel;
        public TMPro.TMP_Text BTooltip;
        public Toggle BToggle;

        [Space(5.0f)]
        public TMPro.TMP_Text CLabel;
        public TMPro.TMP_Text CTooltip;
        public Toggle CToggle;

        [Space(5.0f)]
        public TMPro.TMP_InputField Inputfield;
        public TMPro.TMP_Text InputfieldTooltip;

        [Space(5.0f)]
        public ToolBarSwitch Finished;

        [Space(5.0f)]
        public ToolBarSwitch Update;

        [Space(5.0f)]
        public TMPro.TMP_Dropdown MeasurementsDropdown;

        [Space(5.0f)]
        [SerializeField]
        public Color ABCToggleColor = Color.white;

        [SerializeField]
        public Color AToggleColor = Color.red;

        [SerializeField]
        public Color BToggleColor = Color.green;

        [SerializeField]
        public Color CToggleColor = Color.blue;

        [Space(5.0f)]
        public Image ABCToggleImage;

        public Image AToggleImage;

        public Image BToggleImage;

        public Image CToggleImage;

        public Image InputfieldImage;

        [SerializeField]
        public Color ExceedLimitColor = new Color(0.68f, 0.28f, 0.28f);
        #endregion

        /// <summary>
        /// These four flags mirror the toggles' isOn states and are passed to the scaling tool in
        /// the order ABC, A, B, C.
        /// </summary>
        private bool _proportionalScaling;
        private bool _aScaling;
        private bool _bScaling;
        private bool _cScaling;
        /// <summary>
        /// Pending scale value in tool units, not display units; OnUpdate clamps it and rounds it
        /// to two decimals before applying it.
        /// </summary>
        private float _addValue;
        private MeasuringUnitsType _measurement;

        /// <summary>
        /// Override of menu page awake method
        /// </summary>
        private void Awake()
        {
            PagesType = ScreenPages.ScalingToolPanel;
        }

        /// <summary>
        /// Panel open/close
        /// </summary>
        protected override void PanelEnable(bool isEnable)
        {
            base.PanelEnable(isEnable);
            // Every open or close of the panel asks the SelectionToolManager to refresh its
            // selection.
            Singleton<SelectionToolManager>.Instance.UpdateSelection();
        }

        /// <summary>
        /// Initialize start values and subscribe to update-events
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            InputfieldImage.color = Color.white;
            var scalingTool = Singleton<ScalingManager>.Instance.GetScalingTool();
            scalingTool.ExceedLimit += ExceedLimit;
            scalingTool.OnUpdate += OnPanelUpdate;
            // init the dropdown option with enum values
            var enumValues = Enum.GetNames(typeof(MeasuringUnitsType));
            MeasurementsDropdown.options.Clear();

            // The casts below read the dropdown index as the enum's underlying value, so option i
            // must stand for the enum value i.
            for(int i = 0; i < enumValues.Length; i++) {
                MeasurementsDropdown.options.Add(new TMPro.TMP_Dropdown.OptionData(enumValues[i]));
            }

            // set the value to the first enum value
            MeasurementsDropdown.value = 0;
            _measurement = (MeasuringUnitsType)MeasurementsDropdown.value;

            // action when the value ist changed
            MeasurementsDropdown.onValueChanged.AddListener((int x) => {
                _measurement = (MeasuringUnitsType)MeasurementsDropdown.value;

                // Changing the unit reconverts the tool's current value, not the typed text. For
                // example, 12.5 shown in cm becomes 1.25, rounded to four decimals.
                float valueCameraUnit = scalingTool.GetScalingValue(_aScaling, _bScaling, _cScaling) * GetMeasuringUnits();
                valueCameraUnit = Mathf.Round(valueCameraUnit * 10000) / 10000f;

                // Writing the text fires Inputfield.onValueChanged, so InputFieldText then sets
                // _addValue from the new text. The comparison skips this when nothing changed.
                if(Inputfield.text != valueCameraUnit.ToString()) {
                    Inputfield.text = valueCameraUnit.ToString();
                }
            });

            ABCToggleImage.color = ABCToggleColor;
            AToggleImage.color = AToggleColor;
            BToggleImage.color = BToggleColor;
            CToggleImage.color = CToggleColor;

            scalingTool.OnValueChanged += ScalingToolValueChanged;
            Finished.OnValueChanged += OnFinished;
            Update.OnValueChanged += OnUpdate;

            Inputfield.onValueChanged.AddListener(InputFieldText);

            // Turning proportional scaling on with no axis selected picks axis A. A's listener
            // runs UpdataValueChanged before this one does.
            ABCToggle.onValueChanged.AddListener(delegate {
                _proportionalScaling = ABCToggle.isOn;

                if(_proportionalScaling && !_aScaling && !_bScaling && !_cScaling)
                    AToggle.isOn = true;

                UpdataValueChanged();
            });

            // Selecting one axis clears the other two, so at most one of A, B and C is on. Each
            // toggle that actually switches off runs its own listener, including another
            // UpdataValueChanged.
            AToggle.onValueChanged.AddListener(delegate {
                _aScaling = AToggle.isOn;

                if(_aScaling) {
                    BToggle.isOn = false;
                    CToggle.isOn = false;
                }

                UpdataValueChanged();
            });

            BToggle.onValueChanged.AddListener(delegate {
                _bScaling = BToggle.isOn;

                if(_bScaling) {
                    AToggle.isOn = false;
                    CToggle.isOn = false;
                }
                    
                UpdataValueChanged();
            });

            CToggle.onValueChanged.AddListener(delegate {
                _cScaling = CToggle.isOn;

                if(_cScaling) {
                    BToggle.isOn = false;
                    AToggle.isOn = false;
                }

                UpdataValueChanged();
            });
        }

        private void ExceedLimit()
        {
            // Colours the input field with ExceedLimitColor for two seconds of real time, so the
            // reset still happens while Time.timeScale is zero.
            StartCoroutine("OnExceedLimitColor");
        }

        IEnumerator OnExceedLimitColor()
        {
            InputfieldImage.color = ExceedLimitColor;
            yield return new WaitForSecondsRealtime(2f);
            InputfieldImage.color = Color.white;
        }

        /// <summary>
        /// returns the choosen messure type
        /// </summary>
        public float GetMeasuringUnits()
        {
            // Multiplying a tool value by this factor gives the displayed value, and dividing
            // reverses it: 250 shows as 25 in cm and 0.25 in m. Unknown units fall back to 1, like
            // mm.
            float factor;
            switch(_measurement) {
                case MeasuringUnitsType.mm:
                    factor = 1f;
                    break;
                case MeasuringUnitsType.cm:
                    factor = 0.1f;
                    break;
                case MeasuringUnitsType.m:
                    factor = 0.001f;
                    break;
                default:
                    factor = 1;
                    break;
            }
            return factor;
        }

        /// <summary>
        /// Opens the page if ToolType is scaling
        /// </summary>
        private void OnPanelUpdate()
        {
            // Tool-side update requests go through the same path as the Update switch; OnUpdate
            // does not read its two arguments.
            OnUpdate(ToolBarButton.Scaling, true);
        }

        /// <summary>
        /// Update the settings for the scaling-tool
        /// </summary>
        private void OnUpdate(ToolBarButton arg1, bool arg2)
        {
            var scalingManager = Singleton<ScalingManager>.Instance;
            var scalingTool = scalingManager.GetScalingTool();

            // The value is clamped and then rounded to two decimals. With a maximum limit of 10,
            // an input of 12.345 becomes 10, and 0.456 becomes 0.46.
            if(_addValue < scalingManager.MinScalingLimit)
                _addValue = scalingManager.MinScalingLimit;
            else if(_addValue > scalingManager.MaxScalingLimit)
                _addValue = scalingManager.MaxScalingLimit;

            float roundedInput = Mathf.Round(_addValue * 100f);
            _addValue = (roundedInput / 100f);

            // Proportional scaling with no axis is switched off before reaching the tool. The ABC
            // listener then runs UpdataValueChanged, which fires OnValueChanged and replaces
            // _addValue with the tool's current value before the Invoke below.
            if(!_aScaling && !_bScaling && !_cScaling && _proportionalScaling == true) {
                ABCToggle.isOn = false;
                _proportionalScaling = ABCToggle.isOn;
            }

            // Invoking the tool's event also reaches ScalingToolValueChanged, which writes the
            // value and flags back into the input field and toggles.
            scalingTool.OnValueChanged.Invoke(_addValue, _proportionalScaling, _aScaling, _bScaling, _cScaling);
        }

        /// <summary>
        /// On Update values
        /// </summary>
        private void UpdataValueChanged()
        {
            var scalingTool = Singleton<ScalingManager>.Instance.GetScalingTool();
            // Reloads _addValue from the tool for the current axis selection, rounded to two
            // decimals, so any typed but unapplied value is dropped.
            float currentValue = Mathf.Round(scalingTool.GetScalingValue(_aScaling, _bScaling, _cScaling) * 100f);
            _addValue = currentValue / 100f;


            if(!_aScaling && !_bScaling && !_cScaling && _proportionalScaling == true) {
                ABCToggle.isOn = false;
                _proportionalScaling = ABCToggle.isOn;
            }

            scalingTool.OnValueChanged.Invoke(_addValue, _proportionalScaling, _aScaling, _bScaling, _cScaling);
        }

        /// <summary>
        /// select the right Tool, Scaling or Move and set the values fot the the toggle rotation and scaling
        /// </summary>
        private void ScalingToolValueChanged(float value, bool abc, bool a, bool b, bool c)
        {
            // The value arrives in tool units and is converted for display, e.g. 300 becomes 0.3
            // in m. Unlike the dropdown listener, it is not rounded to four decimals.
            value *= (float)GetMeasuringUnits();
            
            
            // Each control is written only when it differs. A toggle that does change still runs
            // its listener, which calls UpdataValueChanged and fires OnValueChanged again.
            if(Inputfield.text != value.ToString()) {
                Inputfield.text = value.ToString();
            }

            if(abc != ABCToggle.isOn)
                ABCToggle.isOn = abc;

            if(a != AToggle.isOn)
                AToggle.isOn = a;

            if(b != BToggle.isOn)
                BToggle.isOn = b;

            if(c != CToggle.isOn)
                CToggle.isOn = c;
        }

        /// <summary>
        /// Check string for number to show
        /// </summary>
        /// <param name="imput"></param>
        private void InputFieldText(string imput)
        {
            float number;
            // Text that does not parse, such as an empty field or a lone minus sign, leaves
            // _addValue unchanged. Parsed numbers are converted back to tool units, so 2.5 typed
            // in cm gives 25.
            if(float.TryParse(imput, out number)) {
                float factor = number / (float)GetMeasuringUnits();
                _addValue = factor;
            }
        }

        /// <summary>
        /// Finish Scaling at the UI-Button
        /// </summary>
        private void OnFinished(ToolBarButton arg1, bool arg2)
        {
            // The tool is deactivated first, then the flags and value are cleared, then the
            // toggles. Toggles that switch off here still run their listeners and
            // UpdataValueChanged.
            Singleton<ScalingManager>.Instance.ScalingToolDeactive();

            _proportionalScaling = false;
            _aScaling = false;
            _bScaling = false;
            _cScaling = false;
            _addValue = 0f;
            
            ABCToggle.isOn = false;
            AToggle.isOn = false;
            BToggle.isOn = false;
            CToggle.isOn = false;

            // Returns to the ToolsBar page with the tools submenu hidden and the menu bar locked.
            MyMainMenu.Left.ToolsSubMenu.SetActive(false);
            MyMainMenu.Bar.Interactible = false;

            MyMainMenu.Screen.OpenPage(ScreenPages.ToolsBar);
        }

        /// <summary>
        /// Update the Localization in this page.
        /// Use only localization manger as data source!
        /// </summary>
        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ABCTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SCALING_ABC.Msg;
            ATooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SCALING_A.Msg;
            BTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SCALING_B.Msg;
            CTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SCALING_C.Msg;
            InputfieldTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SCALING_INPUT_FIELD.Msg;
        }
    }
}
