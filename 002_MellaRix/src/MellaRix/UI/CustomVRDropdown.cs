/*
 * While its dropdown is expanded, makes sure each active Scrollbar beneath this object carries a
 * ScrollVR component. Instantiate must be called first with the dropdown, because FixedUpdate
 * reads Dropdown on every physics step.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class CustomVRDropdown : MonoBehaviour
    {
        public TMP_Dropdown Dropdown;
        public List<Scrollbar> Scrollbars = new();
        public void Instantiate(TMP_Dropdown dropdown)
        {
            Dropdown = dropdown;
        }

        private void FixedUpdate()
        {
            if (Dropdown.IsExpanded)
            {
                GetScrollbars();
            }
        }

        private void GetScrollbars()
        {
            bool edited = false;

            // Inactive children are included. A scrollbar already in the list is skipped, so
            // edited becomes true only when a new one appears.
            foreach (Scrollbar scrollbar in gameObject.GetComponentsInChildren<Scrollbar>(true))
            {
                if (Scrollbars.Contains(scrollbar))
                    continue;

                Scrollbars.Add(scrollbar);
                edited = true;
            }

            if (!edited) return;

            // The list is rebuilt only after a new scrollbar is found. Entries whose objects were
            // destroyed compare equal to null and are dropped, and ScrollVR is added to active
            // survivors that lack one.
            List<Scrollbar> tmp = Scrollbars;
            Scrollbars = new();

            foreach (Scrollbar scrollbar in tmp)
            {
                if (scrollbar == null)
                    continue;

                Scrollbars.Add(scrollbar);

                if (!scrollbar.IsActive() || scrollbar.TryGetComponent(out ScrollVR _)) continue;

                scrollbar.gameObject.AddComponent<ScrollVR>();
            }
        }
    }
}
