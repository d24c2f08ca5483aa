/*
 * Builds the import settings page, with one up-axis dropdown for each listed format and two
 * toggles, one for object preservation and one for origin offset. InitializeLocal creates the
 * dropdowns and sizes their container. Start hides the formats the license does not support and
 * pushes them to the end. LoadSettings copies the stored axes and the origin offset flag into the
 * controls, and SettingsChanged writes them back. The _allCADs dictionary links each format to its
 * dropdown, and both directions iterate over it.
 */
using MellaRix.Configuration;
using MellaRix.Localization;
using static MellaRix.FileFormat;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class SettingsImport : SettingsBase
    {
        #region private SerializedFields

        [SerializeField] private TMP_Text _headline;
        [SerializeField, Space(15)]
        private TMP_Text _environment;
        [SerializeField, Space(5)]
        private TMP_Text _preserveObjectsLabel;
        [SerializeField]
        private TMP_Text _preserveObjectsTooltip;
        [SerializeField]
        private Toggle _preserveObjectsToggle;
        [SerializeField, Space(15)]
        private TMP_Text _placement;
        [SerializeField, Space(5)]
        private TMP_Text _originOffsetLabel;
        [SerializeField]
        private TMP_Text _originOffsetTooltip;
        [SerializeField]
        private Toggle _originOffsetToggle;
        [SerializeField, Space(15)]
        private TMP_Text _alignment;
        [SerializeField, Space(5)]
        private RectTransform _containerCAD;
        [SerializeField]
        private DropdownCAD _dropdownCAD;
        [SerializeField, Space(15)]
        private TMP_Text _importMessage;
        #endregion
        #region private attributes
        /// <summary>
        /// Integer values cast to FormatID, in this order, which is also the order the dropdowns
        /// are created in. A repeated value would make the _allCADs.Add call in InitializeLocal
        /// throw.
        /// </summary>
        private List<int> _adjustableCADs = new List<int>()
        {
            4, 5, 6, 9, 16, 25, 8, 10, 11, 12, 13, 22, 24, 14, 15, 17, 18, 19, 20, 21, 26, 23
        };

        /// <summary>
        /// Filled once in InitializeLocal and read by Start, LoadSettings and SettingsChanged. Its
        /// keys are the only formats this page reads or writes.
        /// </summary>
        private Dictionary<FormatID, DropdownCAD> _allCADs = new Dictionary<FormatID, DropdownCAD>();
        #endregion

        #region SettingsBase
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            // The height is reset to zero so that each dropdown adds exactly 110 units. With the
            // 22 listed formats the container ends at 22 × 110 = 2420.
            _containerCAD.sizeDelta = new Vector2(_containerCAD.sizeDelta.x, 0);
            float offset = 110;
            foreach (int formatIdInt in _adjustableCADs)
            {
                _containerCAD.sizeDelta = new Vector2(_containerCAD.sizeDelta.x, _containerCAD.sizeDelta.y + offset);

                // Each clone is parented under the container, so the sibling order follows the
                // order of _adjustableCADs.
                DropdownCAD dropdown = Instantiate(_dropdownCAD, _containerCAD).GetComponent<DropdownCAD>();
                // The enum name with its underscores removed, for example A_B becomes AB. The same
                // string is used as the visible label.
                dropdown.name = ((FormatID)formatIdInt).ToString().Replace("_", "");
                dropdown.Label = dropdown.name;

                // On PC menus the material is cleared, so the graphic falls back to Unity's
                // default UI material.
                if (MyMainMenu.Type == MenuTypes.PC)
                    dropdown.List.targetGraphic.material = null;

                _allCADs.Add((FormatID)formatIdInt, dropdown);
            }

            // Toggle changes pass a null caller; the override below reads the dropdowns and the
            // origin offset toggle, so the caller does not matter here.
            _preserveObjectsToggle.onValueChanged.AddListener((bool _) => { SettingsChanged(null); });
            _originOffsetToggle.onValueChanged.AddListener((bool _) => { SettingsChanged(null); });
        }
        #endregion
        #region MonoBehaviour
        private void Start()
        {
            foreach (FormatID formatId in _allCADs.Keys)
            {
                DropdownCAD dropdown = _allCADs[formatId];

                // The supported list comes from the license manager and depends on the
                // IsTeldevelLicense flag. It is queried again for every format in the loop.
                if (Singleton<ILicenseManager>.Instance.GetSupportedFileFormats(Singleton<ILicenseManager>.Instance.IsTeldevelLicense).Contains(formatId))
                    dropdown.SetActive(true);
                else
                {
                    dropdown.SetActive(false);
                    // Moves the hidden dropdown to index _allCADs.Count - 1, which is the last
                    // slot when the container holds only these dropdowns. Supported dropdowns
                    // therefore stay on top in their listed order.
                    dropdown.transform.SetSiblingIndex(_allCADs.Count - 1);
                }
            }
        }
        #endregion

        #region Localization0
        /// <summary>
        /// Every label and tooltip is reassigned from the current message set after the base class
        /// updates its own texts.
        /// </summary>
        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            _headline.text = LocalizationManager.Instance.Messages.H_SETTINGS.Msg;
            _environment.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_ENVIRONMENT.Msg;
            _preserveObjectsTooltip.text = LocalizationManager.Instance.Messages.T_PRESERVATION.Msg;
            _preserveObjectsLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_PRESERVE.Msg;
            _placement.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_PLACEMENT.Msg;
            _originOffsetTooltip.text = LocalizationManager.Instance.Messages.T_OFFSET.Msg;
            _originOffsetLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_OFFSET_ORIGIN.Msg;
            _alignment.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_ALIGNMENT.Msg;
            _importMessage.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_MESSAGE.Msg;
        }
        #endregion

        #region Settigns
        /// <summary>
        /// Copies every dropdown index into its format's up-axis; this relies on the dropdown
        /// option order matching the FormatConfig.Axis values. The origin offset toggle goes to the
        /// import offset settings.
        /// </summary>
        public override void SettingsChanged(Object caller = null)
        {
            base.SettingsChanged(caller);
            foreach (FormatID formatId in _allCADs.Keys)
            {
                // Every dropdown is written, not only the one that changed. For example, a
                // selected index of 2 becomes (FormatConfig.Axis)2 for that format.
                Settings.Import.Format(formatId).UpAxis = (FormatConfig.Axis)_allCADs[formatId].List.value;
            }
            Settings.General.OffsetImport.OriginOffset = _originOffsetToggle.isOn;
        }
        protected override void LoadSettings()
        {
            base.LoadSettings();
            foreach (FormatID formatId in _allCADs.Keys)
            {
                FormatConfig formatConfig = Settings.Import.Format(formatId);
                // A format without a config keeps whatever value its dropdown already shows.
                if (formatConfig != null)
                {
                    _allCADs[formatId].List.value = (int)formatConfig.UpAxis;
                }
            }
            // Assigning isOn raises onValueChanged when the value differs, which runs
            // SettingsChanged(null). The dropdowns are loaded first, so that write-back repeats
            // the stored axes instead of overwriting them with stale dropdown values.
            _originOffsetToggle.isOn = Settings.General.OffsetImport.OriginOffset;
        }
        #endregion
    }
}
