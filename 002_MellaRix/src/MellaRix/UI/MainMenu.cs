/*
 * Coordinates the parts of one menu (bar, screen, left, right, tablet), which it finds among its
 * children and keys by MainMenuType. Page and button change events do not toggle parts directly.
 * They record the wanted active state of each part in a pending map and raise a dirty flag. The
 * next FixedUpdate applies every recorded state to its part and then raises OnUpdataUIElement, so
 * all visibility changes land together on one physics tick. The part properties return null until
 * Initialize has filled the lookup map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class MainMenu : MonoBehaviour
    {
        /// <summary>
        /// Raised after FixedUpdate has applied the pending visibility states; the empty starting
        /// lambda lets it be invoked with no subscribers.
        /// </summary>
        public Action OnUpdataUIElement = () => { };
        /// <summary>
        /// Both change events start with an empty handler so they can be invoked without a null
        /// check; Awake adds this menu's own handlers to them.
        /// </summary>
        public Action<MainMenuType, ScreenPages, bool> OnScreenPageChanged = (type, page, isEnable) => { };
        public Action<MainMenuType, MenuBarType, bool> OnScreenPageByButtonChanged = (type, button, isEnable) => { };

        [SerializeField]
        private MenuTypes _type = MenuTypes.Both;
        public MenuTypes Type { get { return _type; } }

        /// <summary>
        /// Last requested active state per part. Entries are overwritten but never removed, so each
        /// applying tick re-sends every state recorded so far, not only the newest one.
        /// </summary>
        private Dictionary<MainMenuType, bool> _screenUpdate = new Dictionary<MainMenuType, bool>();

        /// <summary>
        /// Filled only by Initialize; when two children share a type, the first one found keeps the
        /// slot.
        /// </summary>
        private Dictionary<MainMenuType, MenuComponent> _menuComponents = new Dictionary<MainMenuType, MenuComponent>();

        private bool _isScreenChanged;

        /// <summary>
        /// Indicates whether the main menu is active.
        /// </summary>
        public bool IsActive
        {
            // True as soon as any registered part is active in the hierarchy; parts that were
            // never registered are skipped.
            get
            {
                if (Bar != null && Bar.IsActive) return true;
                if (Screen != null && Screen.IsActive) return true;
                if (Left != null && Left.IsActive) return true;
                if (Right != null && Right.IsActive) return true;
                if (Tablet != null && Tablet.IsActive) return true;

                return false;
            }
        }

        #region MenuBars
        /// <summary>
        /// Each property returns null when no part of that type was registered or the registered
        /// part is not of the expected subclass, because of the as cast.
        /// </summary>
        public MenuBar Bar { get { return GetMenuComponent(MainMenuType.Bar) as MenuBar; } }
        public MenuTablet Tablet { get { return GetMenuComponent(MainMenuType.Tablet) as MenuTablet; } }
        public MenuScreen Screen { get { return GetMenuComponent(MainMenuType.Screen) as MenuScreen; } }
        public MenuLeft Left { get { return GetMenuComponent(MainMenuType.Left) as MenuLeft; } }
        public MenuRight Right { get { return GetMenuComponent(MainMenuType.Right) as MenuRight; } }
        #endregion

        private void Awake()
        {
            OnScreenPageChanged += ScreenPageChanged;
            OnScreenPageByButtonChanged += ScreenPageByButtonChanged;
            _isScreenChanged = false;
        }

        private void FixedUpdate()
        {
            if (_isScreenChanged)
            {
                // The flag is cleared before applying, so a change requested from an
                // OnUpdataUIElement handler sets it again and is applied on the next tick.
                _isScreenChanged = false;

                //do ui change
                if (_screenUpdate.Count > 0)
                {
                    // Iterates over a copy so that changes to _screenUpdate made while parts are
                    // being toggled cannot break the enumeration.
                    foreach (var item in new Dictionary<MainMenuType, bool>(_screenUpdate))
                    {
                        var component = GetMenuComponent(item.Key);
                        if (component == null) continue;
                        component.SetActive(item.Value);
                    }
                }

                OnUpdataUIElement();
            }
        }

        /// <summary>
        /// Records the part's state. For the left part of an active menu it also mirrors that state
        /// onto the screen. Example: enabling the Data button while no page is open first opens
        /// DataImport, then queues the screen as shown.
        /// </summary>
        private void ScreenPageByButtonChanged(MainMenuType type, MenuBarType typeButton, bool isEnable)
        {
            ScreenChanged(type, isEnable);
            // IsActive reflects the parts as they are now, because ScreenChanged has only queued
            // the new state.
            if (type == MainMenuType.Left && IsActive)
            {
                //data ordner pruefung ist der button data geklickt wurde
                if (isEnable && typeButton == MenuBarType.Data && Screen.CurrentPage == ScreenPages.None)
                {
                    Screen.OpenPage(ScreenPages.DataImport);
                }

                ScreenChanged(MainMenuType.Screen, isEnable);
            }
        }



        //controlls the opening and closing of the left and right menu parts when the screen closes or opens again
        private void ScreenPageChanged(MainMenuType type, ScreenPages typePage, bool isEnable)
        {
            // Closing to no page always counts as a disable, whatever flag was passed.
            if (typePage == ScreenPages.None) isEnable = false;
            ScreenChanged(type, isEnable);
            if (type == MainMenuType.Screen)
            {
                if (isEnable)
                {
                    // Only the tool-related pages also open the left part; any other page leaves
                    // it unchanged. Closing the screen always closes the left part.
                    switch (typePage)
                    {
                        case ScreenPages.Tools:
                        case ScreenPages.ToolSelection:
                        case ScreenPages.GraspableSelection:
                        case ScreenPages.ToolsPanel:
                            ScreenChanged(MainMenuType.Left, isEnable);
                            break;
                    }
                }
                else
                {
                    ScreenChanged(MainMenuType.Left, isEnable);
                }
            }
        }

        private void ScreenChanged(MainMenuType type, bool isEnable)
        {
            // Only queues the state; nothing is shown or hidden until FixedUpdate runs.
            _isScreenChanged = true;
            if (!_screenUpdate.ContainsKey(type))
            {
                _screenUpdate.Add(type, isEnable);
            }
            _screenUpdate[type] = isEnable;
        }

        private MenuComponent GetMenuComponent(MainMenuType type)
        {
            if (_menuComponents.ContainsKey(type))
            {
                return _menuComponents[type];
            }
            return null;
        }

        /// <summary>
        /// Activates the menu object, then registers every MenuComponent below it, inactive ones
        /// included, and hands each one this menu. Duplicate types are logged and skipped.
        /// </summary>
        public void Initialize()
        {
            gameObject.SetActive(true);


            foreach (var item in GetComponentsInChildren<MenuComponent>(true))
            {
                if (_menuComponents.ContainsKey(item.MainMenuType))
                {
                    CCLogger.LogError("The menu type already exists.");
                    continue;
                }
                else
                {
                    _menuComponents.Add(item.MainMenuType, item);
                    item.Initialize(this);
                }
            }

            // On PC menus, every image loses its assigned material and falls back to the default
            // UI material.
            if (Type == MenuTypes.PC)
                foreach (Image image in GetComponentsInChildren<Image>(true))
                    image.material = null;
        }
    }
}
