/*
 * Turns each of four buttons into a request to open another hand menu. Awake gives every button's
 * OnPress a handler that calls UpdateToggleState with that button, then invokes HandMenuManager's
 * OnOpenMenu with the matching type: teleport, general tools, object tools or module selection.
 * The world toggle is only exposed through World.
 */
using UnityEngine;
namespace MellaRix.UI
{
    public class EntryHandMenu : BaseHandMenu
    {
        [Header("Interactables")]
        [SerializeField]
        private ButtonVR _teleport;
        [SerializeField]
        private ButtonVR _object;
        [SerializeField]
        private ButtonVR _general;
        [SerializeField]
        private ButtonVR _moduls;
        [SerializeField]
        private ToggleVR _world;
        public ToggleVR World { get { return _world; } }

        /// <summary>
        /// Each button has to be assigned in the inspector; a missing one makes Awake throw before
        /// the later handlers are added.
        /// </summary>
        private void Awake()
        {
            _teleport.OnPress += () =>
            {
                UpdateToggleState(_teleport);
                HandMenuManager.Instance.OnOpenMenu.Invoke(HandMenu.HandMenuTypes.Teleport);
            };
            _general.OnPress += () =>
            {
                UpdateToggleState(_general);
                HandMenuManager.Instance.OnOpenMenu.Invoke(HandMenu.HandMenuTypes.GeneralTools);
            };
            _object.OnPress += () =>
            {
                UpdateToggleState(_object);
                HandMenuManager.Instance.OnOpenMenu.Invoke(HandMenu.HandMenuTypes.ObjectTools);
            };
            _moduls.OnPress += () =>
            {
                UpdateToggleState(_moduls);
                HandMenuManager.Instance.OnOpenMenu.Invoke(HandMenu.HandMenuTypes.ModulSelection);
            };
        }
    }
}
