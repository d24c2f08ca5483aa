/*
 * Keeps this object between the user's head and body at a distance taken from the current human
 * model, and switches on hand detection once. Detection starts the first time the ergonomics hand
 * submenu is shown, or when ergonomics is active and a body transform exists.
 */
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class HeartZone : MonoBehaviour
    {
        public Color Color;
        private bool _ergoEnable;
        private Transform _body;
        private Transform _head;
        private HumanModel _model;
        private HeartColorizableHand _heartColorizableHand;

        /// <summary>
        /// _ergoEnable latches after the first enable, so SetBothHandBehaviourActive(true) is sent
        /// only once. Nothing here ever turns detection back off.
        /// </summary>
        protected void Update()
        {
            if (HandMenuManager.Instance == null)
            {
                return;
            }

            // The submenu is looked up twice. The activeSelf check runs only when the lookup
            // returns a menu.
            if (HandMenuManager.Instance.GetSubMenu(MellaRix.UI.HandMenu.HandMenuTypes.Ergo) != null)
                if (HandMenuManager.Instance.GetSubMenu(MellaRix.UI.HandMenu.HandMenuTypes.Ergo).gameObject.activeSelf && !_ergoEnable)
                {
                    _heartColorizableHand.SetBothHandBehaviourActive(true);
                    _ergoEnable = true;
                }

            if (ErgonomicsSystem.Instance.IsErgonomyActive && !_ergoEnable && _body != null)
            {
                _heartColorizableHand.SetBothHandBehaviourActive(true);
                _ergoEnable = true;
            }

            RefreshHeartZone();
        }

        /// <summary>
        /// The model is fetched lazily and cached once it is non-null. For example, with Height
        /// 1.75 and ShoulderHeight 1.45, the zone sits 0.30 from the head along the unit direction
        /// toward the body.
        /// </summary>
        private void RefreshHeartZone()
        {
            if (_head != null && _body != null)
            {
                if (_model == null)
                {
                    _model = ErgonomicsSystem.Instance.CurrentHumanModel;
                }

                if (_model != null)
                {
                    var difference = (_body.position - _head.position).normalized;
                    transform.position = _head.position + difference * (_model.Height - _model.ShoulderHeight);
                }
            }
        }
    }
}
