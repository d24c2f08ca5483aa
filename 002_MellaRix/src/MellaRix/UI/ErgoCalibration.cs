/*
 * Page for ergonomic calibration that hands all work to ErgoCalibrationTool: showing the page
 * starts calibration, hiding it stops the task, and the button triggers the calibration task.
 */
using MellaRix.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI {
    public class ErgoCalibration : ScreenPage {
        [Header("Localization")]
        [SerializeField]
        private TMP_Text _headline;

        [SerializeField]
        private TMP_Text _calibration;

        [SerializeField]
        private Button _button; 

        private void Awake() {
            PagesType = ScreenPages.ErgoCalibration;
            // The listener is bound once per instance, in Awake, directly to the tool singleton's
            // method.
            _button.onClick.AddListener(Singleton<ErgoCalibrationTool>.Instance.CalibrationTask);
        }
        private void OnEnable() {
            Singleton<ErgoCalibrationTool>.Instance.StartCalibration();
        }

        private void OnDisable() {
            Singleton<ErgoCalibrationTool>.Instance.StopErgonomyTask();
        }

        public override void UpdateLocalization() {
            base.UpdateLocalization();
            _headline.text = Singleton<LocalizationManager>.Instance.Messages.H_TOOLS.Msg;
            // The button text goes into its first TextMeshProUGUI child.
            _button.GetComponentInChildren<TextMeshProUGUI>().text = Singleton<LocalizationManager>.Instance.Messages.B_START.Msg;
        }
    }
}
