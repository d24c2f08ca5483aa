/*
 * Fills a dropdown with a configured-server entry, when the config names a server host, followed
 * by a cloud entry. When the selection changes it disconnects, sets the UserPermissions cloud flag
 * from the chosen index and connects again.
 */
using System.Collections;
using System.Collections.Generic;
using MellaRix.Configuration;
using TMPro;
using UnityEngine;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(TMP_Dropdown))]
    public class SelectServer : MonoBehaviour
    {
        private TMP_Dropdown _dropdown;
        /// <summary>
        /// Static, so the last applied selection is shared by every instance and outlives any one
        /// object. ValueChanged reconnects only when the dropdown differs from this value.
        /// </summary>
        private static int _currentValue = 0;

        private void Awake()
        {
            _dropdown = GetComponent<TMP_Dropdown>();
            _dropdown.onValueChanged.AddListener(ValueChanged);
            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>(2);
            var networkConfig = ConfigManager.Instance.Coop.Network;
            if (networkConfig != null && networkConfig.Server.Length > 0)
            {
                string name = networkConfig.Name;
                // An empty configured name falls back to a fixed label.
                if (name.Length == 0)
                    name = "Company Server";
                options.Add(new TMP_Dropdown.OptionData(name));
            }

            options.Add(new TMP_Dropdown.OptionData("ELVOTO Cloud"));

            _dropdown.ClearOptions();
            _dropdown.AddOptions(options);
            _dropdown.value = 0;
            // The cloud is used when any entry other than the first is chosen, or when the cloud
            // entry is the only one. With a server configured, index 0 is that server and index 1
            // the cloud; without one, index 0 is the cloud.
            UserPermissions.IsELVOTOCloud = _dropdown.value != 0 || _dropdown.options.Count <= 1;
        }

        private void OnEnable()
        {
            // A stored value of -1 makes the current selection apply again when the object is
            // enabled.
            if (_currentValue == -1)
                ValueChanged(_dropdown.value);
        }

        private void ValueChanged(int value)
        {
            if (!HasValueChanged()) return;
            _currentValue = value;
            StartCoroutine(ConnectServer(value));
        }


        private bool HasValueChanged() => _currentValue != _dropdown.value;

        IEnumerator ConnectServer(int value)
        {
            // Disconnect, the flag update and connect all run in this frame before the first
            // yield, so the dropdown is locked only during these calls.
            _dropdown.interactable = false;
            Singleton<NetworkManager>.Instance.Disconnect();
            UserPermissions.IsELVOTOCloud = value != 0 || _dropdown.options.Count <= 1;
            Singleton<NetworkManager>.Instance.Connect();
            _dropdown.interactable = true;

            yield return null;
        }
    }
}
