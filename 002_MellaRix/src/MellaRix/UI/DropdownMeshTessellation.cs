/*
 * Import-settings panel with three dropdowns for the selected file format: two set a rotation
 * order (RotOrder and RotOrderGeometric) and one sets the MeshScalingFactor unit. InitializePanel
 * fills each dropdown with the enum member names and attaches its change handler. UpdatePanel
 * records the current format and moves each dropdown to the index of the stored value. A change
 * handler takes the chosen index, looks up the name in the matching list, turns it back into an
 * enum through the base class's string switches, writes it into that format's import config and
 * saves. Each list and its dropdown options are filled in the same order, so a list index is also
 * a dropdown index.
 */
using System;
using System.Collections.Generic;
using MellaRix.Configuration;
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownMeshTessellation : ImportSettingsPanel
    {
        public TMP_Text MeshTessellation;

        public TMP_Text MeshScalingFactor;

        public TMP_Text OrderRotationMeshTessellation;

        public TMP_Text MeshTessellationLabel;

        public TMP_Text OrderRotationMeshGeometryTessellation;

        public TMP_Text MeshGeometryTessellation;

        public TMP_Dropdown RotationOrderDropdown;

        public TMP_Dropdown RotationOrderGeometryDropdown;

        public TMP_Dropdown MeshScalingFactorDropdown;

        /// <summary>
        /// Option names in enum order. _rotationOrder backs RotationOrderDropdown and
        /// _rotationOrderGeometry backs RotationOrderGeometryDropdown, and both hold the same
        /// names.
        /// </summary>
        private List<string> _rotationOrder;
        private List<string> _rotationOrderGeometry;
        /// <summary>
        /// Format whose import config the handlers write to. It is set in UpdatePanel, so a handler
        /// fired before the first UpdatePanel uses the enum's default value.
        /// </summary>
        private FileFormat.FormatID _curentFile;

        private List<string> _meshScalingFactor;

        /// <summary>
        /// Each call appends the options and adds the listeners again; nothing here checks for an
        /// earlier call.
        /// </summary>
        public override void InitializePanel()

        {
            base.InitializePanel();
            CollectsRotationOrder();
            CollectsMeshScalingFactor();
        }

        private void CollectsMeshScalingFactor()
        {
            // Enum.GetValues lists members sorted by underlying value, so index i in the list and
            // in the dropdown is the i-th member in that order. The ToString name is what
            // GetScalingFactorType later matches.
            int num = Enum.GetValues(typeof(CAD2VR.CADImport.ScaleUnit)).Length;
            _meshScalingFactor = new List<string>(num);
            foreach (CAD2VR.CADImport.ScaleUnit scaleUnit in Enum.GetValues(
                typeof(CAD2VR.CADImport.ScaleUnit)))
            {
                _meshScalingFactor.Add(scaleUnit.ToString());
            }

            MeshScalingFactorDropdown.AddOptions(_meshScalingFactor);
            MeshScalingFactorDropdown.onValueChanged.AddListener(MeshScalingFactorChanged);
        }

        private void MeshScalingFactorChanged(int meshScalingFactor)
        {
           
            // A format ID below zero throws before anything is written, so the config lookup is
            // only reached with a non-negative ID.
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            // Turns the index into a name. For example, picking option 2 passes the third
            // ScaleUnit name, which GetScalingFactorType turns back into that unit; a name that
            // matches no case there becomes Unknown.
            MeshScalingFactorChangedConfig(_meshScalingFactor[meshScalingFactor]);
        }
        private void MeshScalingFactorChangedConfig(string scalingFactorName)
        {
            // Writes MeshScalingFactor, not Unit, for the current format.
            Configuration.Import.Format(_curentFile).MeshScalingFactor = GetScalingFactorType(scalingFactorName);
            SettingsSaveConfig();
        }

        private void CollectsRotationOrder()
        {
            int num = Enum.GetValues(typeof(FormatConfig.RotationOrder)).Length;
            _rotationOrder = new List<string>(num);
            _rotationOrderGeometry = new List<string>(num);
            // Both lists get identical names but stay separate, so each dropdown is backed by its
            // own list.
            foreach (FormatConfig.RotationOrder rotationOrder in Enum.GetValues(
                typeof(FormatConfig.RotationOrder)))
            {
                _rotationOrder.Add(rotationOrder.ToString());
                _rotationOrderGeometry.Add(rotationOrder.ToString());
            }
           
            RotationOrderDropdown.AddOptions(_rotationOrder);
            RotationOrderGeometryDropdown.AddOptions(_rotationOrderGeometry);
            RotationOrderGeometryDropdown.onValueChanged.AddListener(RotationOrderGeometryChanged);
            RotationOrderDropdown.onValueChanged.AddListener(RotationOrderChanged);
        }

        private void RotationOrderChanged(int curentFile)
        {
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            // The parameter is the selected option index. For example, index 5 reads the sixth
            // RotationOrder name, which GetRotationOrderType maps back; any unlisted name falls
            // back to XYZ.
            RotationOrderChangedConfig(_rotationOrder[curentFile]);
        }

        private void RotationOrderGeometryChanged(int curentFile)
        {
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            RotationOrderGeometryChangedConfig(_rotationOrderGeometry[curentFile]);
        }

        private void RotationOrderChangedConfig(string rotationOrderName)
        {
            Configuration.Import.Format(_curentFile).RotOrder = GetRotationOrderType(rotationOrderName);
            SettingsSaveConfig();
        }

        private void RotationOrderGeometryChangedConfig(string rotationOrderName)
        {
            Configuration.Import.Format(_curentFile).RotOrderGeometric = GetRotationOrderType(rotationOrderName);
            SettingsSaveConfig();
        }

        public override void UpdatePanel(FileFormat.FormatID curentFile)
        {
            base.UpdatePanel(curentFile);
            // _curentFile must be set before the dropdowns move. Assigning value fires
            // onValueChanged when the index changes, and the handler then writes that same value
            // back to this format and saves.
            _curentFile = curentFile;
            // IndexOf matches the stored enum's ToString against the list; a name not in the list
            // gives -1.
            RotationOrderDropdown.value = _rotationOrder.IndexOf(Configuration.Import.Format(curentFile).RotOrder.ToString());
            RotationOrderGeometryDropdown.value = _rotationOrderGeometry.IndexOf(Configuration.Import.Format(curentFile).RotOrderGeometric.ToString());
            MeshScalingFactorDropdown.value = _meshScalingFactor.IndexOf(Configuration.Import.Format(curentFile).MeshScalingFactor.ToString());
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            MeshTessellation.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_MESH_TESSELLATION.Msg;
            MeshScalingFactor.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_MESH_SCALING_FACTOR.Msg;
            OrderRotationMeshTessellation.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_ORDER_ROTATION_MESH_TESSELLATION.Msg;
            MeshTessellationLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_MESH_TESSELLATION_LABEL.Msg;
            OrderRotationMeshGeometryTessellation.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_ORDER_ROTATION_MESH_GEOMETRY_TESSELLATION.Msg;
            MeshGeometryTessellation.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_MESH_GEOMETRY_TESSELLATION.Msg;
        }
    }
}
