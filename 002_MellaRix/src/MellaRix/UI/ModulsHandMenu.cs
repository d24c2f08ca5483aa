/*
 * Hand menu variant holding a toggle and a back button, both assigned in the inspector.
 */
using UnityEngine;

namespace MellaRix.UI
{
    public class ModulsHandMenu : BaseHandMenu
    {
        [Header("Interactables")]
        [SerializeField]
        private ToggleVR _ergo;
        [SerializeField]
        private ButtonVR _back;
    }
}
