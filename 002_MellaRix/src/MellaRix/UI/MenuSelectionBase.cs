/*
 * Keeps at most one child MenuObject open at a time and moves a shared marker object under
 * whichever child is selected. Awake hands each MenuObject this group, then opens the first child
 * when AlwaysOneOpen is set and closes all of them otherwise. MenuObjects call ContentGetsToggled
 * when their selection changes. TogglingAllowed both blocks ContentGetsToggled and sets each
 * child's Interactable. Subclasses supply UpdateLocalization, which runs each time the object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.UI
{
    /// <summary>
    ///     Base implementation for MenuGroups with selectable childs.
    /// </summary>
    public abstract class MenuSelectionBase : MonoBehaviour
    {
        /// <summary>
        /// When set, selecting the child that is already open keeps it open instead of closing it.
        /// </summary>
        public bool AlwaysOneOpen;

        [SerializeField]
        private GameObject activeSelectionPrefab = null;

        /// <summary>
        /// Created from activeSelectionPrefab on the first selection and reused afterwards by
        /// reparenting.
        /// </summary>
        private GameObject activeSelectionMarker = null;

        public List<MenuObject> SelectionObjects = new List<MenuObject>();

        public MenuObject activeSelectionObject { get; private set; }

        private bool _togglingAllowed = true;

        [SerializeField]
        public bool TogglingAllowed
        {
            get
            {
                return _togglingAllowed;
            }
            set
            {
                // Children get the new interactable state before the flag changes; only objects
                // currently in SelectionObjects are updated.
                foreach (MenuObject menuObject in SelectionObjects)
                {
                    menuObject.Interactable = value;
                }
                _togglingAllowed = value;
            }
        }

        void Awake()
        {
            foreach (MenuObject menuObject in SelectionObjects)
            {
                menuObject.Initialize(this);
            }
            // With no child forced open, every child is closed at start, so no content shows until
            // one is selected.
            if (AlwaysOneOpen && SelectionObjects.Count > 0)
            {
                ContentGetsToggled(SelectionObjects[0]);
                activeSelectionObject = SelectionObjects[0];
            }
            else
            {
                ContentGetsToggled();
                activeSelectionObject = null;
            }
        }

        protected virtual void OnEnable()
        {
            UpdateLocalization();
        }

        protected abstract void UpdateLocalization();

        /// <summary>
        /// Gets called by a MenuObject, when the selection state of such an object changes.
        /// </summary>
        /// <param name="caller">the MenuObject that changed its selection state</param>
        public void ContentGetsToggled(MenuObject caller = null)
        {
            if (!_togglingAllowed)
            {
                return;
            }
            if (caller != null)
            {
                // Selecting the same caller twice closes it and hides the marker, unless
                // AlwaysOneOpen keeps it open. A different caller first closes the previously open
                // child.
                if (activeSelectionObject != null)
                {
                    if (activeSelectionObject == caller)
                    {
                        if (AlwaysOneOpen) { return; }
                        if (activeSelectionMarker != null)
                        {
                            activeSelectionMarker.SetActive(false);
                        }
                        activeSelectionObject.SwitchMenuContent(false);
                        activeSelectionObject = null;
                        return;
                    }
                    else
                    {
                        activeSelectionObject.SwitchMenuContent(false);
                    }
                }
                if (activeSelectionMarker == null)
                {
                    // Instantiated under this object with worldPositionStays false, then hidden
                    // until it is placed on the caller.
                    activeSelectionMarker = Instantiate(activeSelectionPrefab, this.gameObject.transform, false);
                    activeSelectionMarker.SetActive(false);
                }
                activeSelectionObject = caller;
                caller.SwitchMenuContent(true);
                activeSelectionMarker.transform.SetParent(caller.transform);
                // Sibling index 0 puts the marker first among the caller's children, so uGUI draws
                // it behind them.
                activeSelectionMarker.transform.SetSiblingIndex(0);
                activeSelectionMarker.transform.localPosition = Vector3.zero;
                activeSelectionMarker.SetActive(true);
            }
            else
            {
                // A null caller closes every child and hides the marker, but leaves
                // activeSelectionObject unchanged.
                foreach (MenuObject otherObject in SelectionObjects)
                {
                    otherObject.SwitchMenuContent(false);
                }

                if (activeSelectionMarker != null)
                {
                    activeSelectionMarker.SetActive(false);
                }
            }
        }
    }

}
