using System.Reflection;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.Tests
{
    /// <summary>
    /// The progress page that a main menu's screen holds in the main scene (a load opens it): its texts, bar and
    /// buttons, as the inspector wires them. Made inactive and woken once wired.
    /// </summary>
    public static class ProgressPage
    {
        public static DataProgress AddTo(MenuScreen screen)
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
            return page;
        }

        private static void Set(DataProgress page, string field, object value) =>
            typeof(DataProgress).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);

        private static T Child<T>(Transform parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }
}
