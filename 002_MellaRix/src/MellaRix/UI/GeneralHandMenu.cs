/*
 * Hand menu holding inspector-assigned measure and section toggles and a back button, with no
 * handlers attached here.
 */
using UnityEngine;
namespace MellaRix.UI
{
    public class GeneralHandMenu : BaseHandMenu
    {
        [Header("Interactables")]
        [SerializeField]
        private ToggleVR _measure;
        [SerializeField]
        private ToggleVR _section;
        [SerializeField]
        private ButtonVR _back;
        private void Awake()
        {
        }
    }
}
