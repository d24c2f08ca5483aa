using System.Reflection;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.Tests
{
    /// <summary>What the main scene's inspector wires into <see cref="MainMenuManager"/>: its main menus.</summary>
    public static class MainMenus
    {
        /// <summary>
        /// A VR main menu, and a desktop main menu with a bar and a screen that holds the progress page (which a load
        /// opens); the caller adds the screen's other pages.
        /// </summary>
        public static MenuScreen Wire(MainMenuManager manager)
        {
            manager.MainMenuVR = new GameObject("MainMenuVR", typeof(RectTransform)).AddComponent<MainMenu>();
            MainMenu pc = new GameObject("MainMenuPC", typeof(RectTransform)).AddComponent<MainMenu>();
            typeof(MainMenu).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pc, MenuTypes.PC);
            manager.MainMenuPC = pc;
            Child<MenuBar>(pc.transform).MainMenuType = MainMenuType.Bar;
            MenuScreen screen = Child<MenuScreen>(pc.transform);
            screen.MainMenuType = MainMenuType.Screen;
            Child<ScreenBackground>(screen.transform);
            AddProgressPage(screen);
            return screen;
        }

        /// <summary>The progress page with its texts, bar and buttons: made inactive and woken once wired.</summary>
        private static void AddProgressPage(MenuScreen screen)
        {
            var pageObject = new GameObject("DataProgress", typeof(RectTransform));
            pageObject.SetActive(false);
            pageObject.transform.SetParent(screen.transform, false);
            DataProgress page = pageObject.AddComponent<DataProgress>();
            page.PagesType = ScreenPages.DataProgress;
            foreach (string text in new[] { "_headline", "_statusTopline", "_statusSubline", "_statusPercent" })
                Set(page, text, Child<TextMeshProUGUI>(page.transform));
            RawImage bar = Child<RawImage>(page.transform);
            Set(page, "_image", bar);
            Set(page, "_mask", bar.transform);
            Set(page, "_size", page.transform);
            page.ResetButton = Child<Button>(page.transform);
            page.CancelButton = Child<Button>(page.transform);
            page.ButtonParent = page.ResetButton.gameObject;
            pageObject.SetActive(true);
        }

        private static void Set(DataProgress page, string field, object value) =>
            typeof(DataProgress).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);

        /// <summary>A child object holding one UI component.</summary>
        public static T Child<T>(Transform parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }
}
