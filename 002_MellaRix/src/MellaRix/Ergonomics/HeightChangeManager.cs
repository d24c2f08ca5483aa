/*
 * Applies one of six preset human models to the user's height offset, based on a model type. The
 * selection reaches the manager either through SwitchTo or by invoking OnHumanModelChange, to
 * which Start subscribes the handler. A type of None, or one with no matching preset, resets the
 * height instead. SaveHeight reapplies the type most recently stored by SwitchTo.
 */
using System;
using MellaRix.User;
using MellaRix.UI.HandMenu;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class HeightChangeManager : Singleton<HeightChangeManager>
    {
        /// <summary>
        /// Preset models the inspector assigns, one for each non-None HumanModelType. An unassigned
        /// preset is treated the same as an unknown type, and the height is reset.
        /// </summary>
        public HumanModel Female5;
        public HumanModel Female50;
        public HumanModel Female95;
        public HumanModel Male5;
        public HumanModel Male50;
        public HumanModel Male95;

        private HumanModelType _currentType;

        /// <summary>
        /// Starts as an empty lambda, so invoking it never hits a null delegate even before Start
        /// has added the handler.
        /// </summary>
        public Action<HumanModelType, bool> OnHumanModelChange = (x, y) => { };

        private void Start()
        {
            OnHumanModelChange += HumanModelChange;
        }

        /// <summary>
        /// Returns null for any type outside the six presets, including None.
        /// </summary>
        private HumanModel FoundHumanModel(HumanModelType type)
        {
            HumanModel humanModel;

            switch (type)
            {
                case HumanModelType.Female5:
                    humanModel = Female5;
                    break;
                case HumanModelType.Female50:
                    humanModel = Female50;
                    break;
                case HumanModelType.Female95:
                    humanModel = Female95;
                    break;
                case HumanModelType.Male5:
                    humanModel = Male5;
                    break;
                case HumanModelType.Male50:
                    humanModel = Male50;
                    break;
                case HumanModelType.Male95:
                    humanModel = Male95;
                    break;
                default:
                    humanModel = null;
                    break;
            }

            return humanModel;
        }

        /// <summary>
        /// The isToggle argument does not affect the result. Only the type decides between applying
        /// a model and resetting the height.
        /// </summary>
        private void HumanModelChange(HumanModelType type, bool isToggle)
        {
            if (type == HumanModelType.None)
            {
                ResetHeight();
                return;
            }

            var humanModel = FoundHumanModel(type);

            if (humanModel == null)
            {
                ResetHeight();
                return;
            }

            SetHumanModel(humanModel);
        }

        private void SetHumanModel(HumanModel humanModel)
        {
            UserOffsetManager.Instance.SetHumanModel(humanModel);
        }

        public void ResetHeight()
        {
            UserOffsetManager.Instance.ResetHeight();
        }

        /// <summary>
        /// Reapplies the last type that SwitchTo stored. Before any SwitchTo call, _currentType
        /// holds the enum's default value.
        /// </summary>
        public void SaveHeight()
        {
            HumanModelChange(_currentType, true);
        }

        /// <summary>
        /// Only calls with isToggle set to true have any effect. Those calls record the type for
        /// SaveHeight and apply it at once.
        /// </summary>
        public void SwitchTo(HandMenuTypes curentMenu, HumanModelType type, bool isToggle)
        {
            if (isToggle)
            {
                _currentType = type;
                HumanModelChange(type, isToggle);
            }
        }
    }
}
