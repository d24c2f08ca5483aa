/*
 * Collects every child NetworkSettingsButton into a dictionary keyed by its type and switches them
 * so only the chosen one is enabled. Activating a button selects its type, and deactivating any
 * button falls back to the stored default type. InstantiateEvent has to run before
 * SetDefaultButton or SetActiveSettings, because both do nothing while the dictionary is empty.
 */
using System;
using System.Collections.Generic;
using MellaRix.Networking;
using UnityEngine;

namespace MellaRix.UI
{
    /// <summary>
    /// Controls COOP buttons and their active states
    /// </summary>
    public class COOPButtonScript : MonoBehaviour
    {
        public Action<NetworkButtonType> OnSettingsActive = x => { };

        public Action<NetworkButtonType> OnSettingsDeactive = x => { };

        public Dictionary<NetworkButtonType, NetworkSettingsButton> Buttons = new Dictionary<NetworkButtonType, NetworkSettingsButton>();

        private NetworkButtonType _defaultButton;

        /// <summary>
        /// Write all buttons in dictionary. this function must fired before into button script to give effect
        /// </summary>
        public void InstantiateEvent()
        {
            foreach (NetworkSettingsButton coopButton in GetComponentsInChildren<NetworkSettingsButton>())
            {
                // Dictionary.Add throws if two children share a NetworkType, and calling
                // InstantiateEvent a second time throws for the same reason.
                Buttons.Add(coopButton.NetworkType, coopButton);

                coopButton.InstantiateEvent();

                coopButton.OnActive += x => SetActiveSettings(x);
                // Deactivating a button does not leave every button disabled; it re-enables
                // whatever type is stored as the default.
                coopButton.OnDeactive += x => ActiveDefaultButton();
            }
        }

        public void SetDefaultButton(NetworkButtonType defaultButton)
        {
            // Stores the type that any later deactivation returns to, then applies it at once.
            this._defaultButton = defaultButton;
            ActiveDefaultButton();
        }

        private void ActiveDefaultButton()
        {
            SetActiveSettings(_defaultButton);
        }

        public void SetActiveSettings(NetworkButtonType defaultButton)
        {
            if (Buttons.Count > 0)
            {
                OnSettingsActive(defaultButton);
                // OnSettingsActive has already fired at this point, even for a type missing from
                // the dictionary; such a type leaves every button's enabled state unchanged.
                if (Buttons.ContainsKey(defaultButton))
                {
                    foreach (var button in Buttons)
                    {
                        button.Value.SetEnable(button.Key == defaultButton);
                    }
                }
            }
        }
    }
}
