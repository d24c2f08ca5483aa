/*
 * Coordinates hand menu buttons. AddMenuButtons hooks every button and toggle of a menu. Each
 * press briefly suppresses menu buttons through the HandMenuManager and switches off the other
 * active toggles of the same menu. Initialize must supply the manager before any press. The MTM
 * menu has its own rules and a guard against the re-entrant calls that switching toggles off can
 * cause, and Update ends suppression once SuppressTime of real time has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using MellaRix.UI.HandMenu;

namespace MellaRix.UI
{
    public class HandMenuButtonPermission : MonoBehaviour
    {
        public float SuppressTime = 0.5f;
        private HandMenuManager _handMenuManager;
        private float _timeSuppress;
        private bool _isSuppress;
        private bool _isClearingMTM;

        public void Initialize(HandMenuManager handMenuManager)
        {
            _handMenuManager = handMenuManager;
        }

        public void AddMenuButtons(HandMenuTypes parentMenuType, Dictionary<HandMenuButtonTypes, HandMenuButtonBase> buttonsBase)
        {
            foreach (KeyValuePair<HandMenuButtonTypes, HandMenuButtonBase> button in buttonsBase)
            {
                if (button.Value.ButtonType == ButtonType.Button)
                {
                    // Each lambda captures the key, the menu type and the whole dictionary so a
                    // press can reach its sibling buttons; plain buttons report as switched on.
                    button.Value.OnClick += () => { OnBaseClick(button.Key, parentMenuType, buttonsBase, true); };

                }
                else if (button.Value.ButtonType == ButtonType.Toggle)
                {
                    button.Value.OnToggle += (isOn) => { OnBaseClick(button.Key, parentMenuType, buttonsBase, isOn); };
                }
            }
        }

        private void OnBaseClick(HandMenuButtonTypes buttonType, HandMenuTypes parentMenuType, Dictionary<HandMenuButtonTypes, HandMenuButtonBase> buttonsBase, bool isToggle)
        {
            StartButtonSuppress();
            if (parentMenuType == HandMenuTypes.MTM)
            {
                MTMMenu(buttonType,parentMenuType,buttonsBase,isToggle);
                return;
            }
            DefaultMenu(buttonsBase,buttonType,isToggle);
        }

        private void DefaultMenu(Dictionary<HandMenuButtonTypes, HandMenuButtonBase> buttonsBase,HandMenuButtonTypes buttonType, bool isToggle)
        {
            // Only a switch-on acts, so outside the MTM menu toggles behave like radio buttons.
            // Calling OnToggle runs every handler on that delegate, including the one added here,
            // which comes back with false and stops at this check.
            if (!isToggle) return;
            foreach (KeyValuePair<HandMenuButtonTypes, HandMenuButtonBase> button in buttonsBase)
            {
                if (buttonType != button.Key)
                {
                    if (button.Value.ButtonType == ButtonType.Toggle && button.Value.IsToggled)
                    {
                        button.Value.OnToggle(false);
                    }
                }
            }
        }

        private void MTMMenu(HandMenuButtonTypes buttonType, HandMenuTypes parentMenuType, Dictionary<HandMenuButtonTypes, HandMenuButtonBase> buttonsBase, bool isToggle)
        {
            // Switching a toggle off below re-enters OnBaseClick and this method; the flag makes
            // those nested calls return at once, and finally clears it even if a handler throws.
            // Here both switch-on and switch-off events clear the others.
            if (_isClearingMTM) return;
            _isClearingMTM = true;
            try
            {
            foreach (KeyValuePair<HandMenuButtonTypes, HandMenuButtonBase> button in buttonsBase)
            {
                if (buttonType != button.Key)
                {
                    // MTMGrab and MTMFree leave MTMReport switched on.
                    if ((buttonType == HandMenuButtonTypes.MTMGrab || buttonType == HandMenuButtonTypes.MTMFree) && button.Key == HandMenuButtonTypes.MTMReport)
                        continue;

                    if (button.Value.ButtonType == ButtonType.Toggle && button.Value.IsToggled)
                    {
                        button.Value.OnToggle(false);

                    }
                }
            }
            }
            finally
            {
                _isClearingMTM = false;
            }
        }

        private void StartButtonSuppress()
        {
            _isSuppress = true;
            _handMenuManager.OnButtonSuppress();
            // Each press moves the deadline, so clicks at 10.0 s and 10.3 s keep suppression until
            // the first frame after 10.8 s. realtimeSinceStartup ignores time scale.
            _timeSuppress = Time.realtimeSinceStartup + SuppressTime;
        }

        private void StopButtonSuppress()
        {
            _isSuppress = false;
            _handMenuManager.OnButtonSuppressReleased();
        }

        private void Update()
        {
            if (_isSuppress)
            {
                if (Time.realtimeSinceStartup > _timeSuppress)
                {
                    StopButtonSuppress();
                }
            }
            
        }

    }

}
