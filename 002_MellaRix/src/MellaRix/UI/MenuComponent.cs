/*
 * Base class for the parts of a main menu. Each part declares its MainMenuType, which MainMenu
 * uses as its lookup key. It gets its owning menu from Initialize, or on first access from the
 * nearest parent MainMenu. Parts of VR menus register with RaycastManager while enabled. SetActive
 * gives subclasses a chance to shut active tools before the part is hidden.
 */
using System;
using UnityEngine;

namespace MellaRix.UI
{
    public abstract class MenuComponent : MonoBehaviour
    {
        public MainMenuType MainMenuType;

        private MainMenu _myMainMenu;
        protected MainMenu MyMainMenu
        {
            get
            {
                // Lazy fallback, because OnEnable can run before Initialize has assigned the menu.
                if (_myMainMenu == null)
                    _myMainMenu = GetComponentInParent<MainMenu>();

                return _myMainMenu;
            }
            set
            {
                _myMainMenu = value;
            }
        }

        public virtual void Initialize(MainMenu myMainMenu)
        {
            _myMainMenu = myMainMenu;
        }

        protected virtual void OnEnable()
        {
            if (MyMainMenu.Type == MenuTypes.VR)
            {
                RaycastManager.Instance.AllowRaycasts(this);
            }
        }

        protected virtual void OnDisable()
        {
            if (MyMainMenu.Type == MenuTypes.VR)
            {
                //needed because of race condition
                if (RaycastManager.Instance == null) return;
                // Unity's overloaded equality makes this true for a component that has already
                // been destroyed.
                if (this == null) return;
                RaycastManager.Instance.AvoidRaycasts(this);
            }
        }

        public bool IsActive
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // Acts only on a real change, so DisableActiveTools runs only on an active-to-inactive
            // transition.
            if (this.gameObject.activeSelf != value)
            {
                if (!value)
                {
                    DisableActiveTools();
                }
                this.gameObject.SetActive(value);
            }
        }

        protected virtual void DisableActiveTools()
        {
        }
    }
}
