/*
 * Each time Tab is released, moves keyboard selection to the next active Selectable under this
 * object and fires that item's ClickHandler OnSingleClick, if it has one. The list is cached and
 * rescanned only when the number of children changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class SelectTAB : MonoBehaviour
    {
        public bool SelectFirstAtStart = false;
        public Selectable ActiveStart;

        private List<Selectable> _selectable = null;
        private int _selectibleCount = 0;

        private int _counter = 0;

        private void Start()
        {
            if (ActiveStart != null)
                ActiveStart.Select();

            // Runs after ActiveStart.Select, so when both are set the first item ends up selected.
            if (SelectFirstAtStart == true)
                SelectableItem();
        }

        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.Tab))
            {
                SelectableItem();
            }
        }

        private void SelectableItem()
        {
            if (_selectable == null)
            {
                UpdateSelectable();
                _counter = 0;
                if (_selectibleCount != 0)
                    SelectItem();
            }
            else
            {
                // Only a change in count triggers a rescan, so a different set of the same size
                // keeps the cached list. After the list shrinks, a counter past the end restarts
                // at 0.
                if (_selectibleCount != this.gameObject.GetComponentsInChildren<Selectable>().Length)
                {
                    UpdateSelectable();
                    if (_counter >= _selectibleCount)
                        _counter = 0;
                }

                if (_selectibleCount != 0)
                    SelectItem();
            }
        }

        private void UpdateSelectable()
        {
            _selectable = new List<Selectable>();
            foreach (var selectable in this.gameObject.GetComponentsInChildren<Selectable>())
            {
                _selectable.Add(selectable);
            }
            _selectibleCount = _selectable.Count;
        }

        private void SelectItem()
        {
            _selectable[_counter].Select();

            var clickHandler = _selectable[_counter].gameObject.GetComponent<ClickHandler>();
            if (clickHandler != null)
                clickHandler.OnSingleClick.Invoke();
            // Advances after selecting and wraps to 0; with three items, successive Tabs select 0,
            // 1, 2, 0.
            _counter++;
            if (_counter >= _selectable.Count)
                _counter = 0;
        }
    }
}
