/*
 * In VR menus, gives each TMP_Dropdown under this object a CustomVRDropdown helper and hides open
 * dropdowns whenever the parent scrollbar moves. Start reads the menu type from the nearest parent
 * MainMenu. Setup runs once, and only when that type is VR.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MellaRix.XRMode;

namespace MellaRix.UI
{
    public class CustomDropdown : MonoBehaviour 
    {
        public TMP_Dropdown[] Dropdowns;
        public Scrollbar ParentScrollbar;
        private MainMenu _myMainMenu;
        private void Start()
        {
            _myMainMenu = GetComponentInParent<MainMenu>();
            if (_myMainMenu.Type == MenuTypes.VR)
            {
                GetDropdown();
                ParentScrollbar.onValueChanged.AddListener(ValueChanged);
            }
        }

        private void GetDropdown()
        {
            // The true argument includes inactive children, so dropdowns on hidden pages also get
            // the helper. The result replaces whatever was assigned in the inspector.
            Dropdowns = gameObject.GetComponentsInChildren<TMP_Dropdown>(true);

            foreach (TMP_Dropdown dropdown in Dropdowns)
            {
                // Dropdowns that already carry a helper are skipped, so each gets at most one.
                if (dropdown.TryGetComponent(out CustomVRDropdown script)) continue;

                script = dropdown.gameObject.AddComponent<CustomVRDropdown>();
                script.Instantiate(dropdown);
            }
        }

        private void ValueChanged(float arg0)
        {
            if (Dropdowns.Length == 0) return;

            foreach (TMP_Dropdown dropdown in Dropdowns)
            {
                // Any change of the scroll value hides each active dropdown, whatever the amount.
                // Inactive ones are left alone.
                if (!dropdown.IsActive()) continue;

                dropdown.Hide();
            }
        }
    }
}
