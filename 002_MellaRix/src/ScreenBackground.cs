/*
 * Sizes and places a background rect behind the current menu page. SetBackground fits it around
 * four page types, matching each page's anchors, pivot and position with a margin. For any other
 * page it returns to a centered 1920 by 1200 rect. Initialize must run first to cache the
 * RectTransform.
 */
using MellaRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class ScreenBackground : MonoBehaviour
{
    private MenuScreen _menuScreen;
    private RectTransform _rect;
    public void Initialize(MenuScreen menuScreen)
    {
        _menuScreen = menuScreen;
        _rect = GetComponent<RectTransform>();
    }

    public void SetBackground(ScreenPage page)
    {
        var rectPage = page.GetComponent<RectTransform>();
        // Each of the four fitted types returns right after fitting, so only other page types
        // reach the default.
        if (page.PagesType == ScreenPages.GeneralToolsWorkPanel)
        {
            SetBackgroundSize(rectPage);
            return;
        }

        if (page.PagesType == ScreenPages.ScalingToolPanel)
        {
            SetBackgroundSize(rectPage);
            return;
        }

        if (page.PagesType == ScreenPages.ToolsBar)
        {
            SetBackgroundSize(rectPage);
            return;
        }

        if (page.PagesType == ScreenPages.TeleportPointsSelection)
        {
            SetBackgroundSize(rectPage);
            return;
        }
        SetDefaultBackgroundSize();
    }

    /// <summary>
    /// The size grows by 50 on each axis. For example, a 400 by 300 page gives a 450 by 350
    /// background, which is 25 per side when the pivot is centered.
    /// </summary>
    private void SetBackgroundSize(RectTransform rectPage)
    {
        // Anchors and pivot follow the page before the position is copied in world space, so both
        // rects share one layout frame and a later anchor or pivot change cannot move the rect.
        _rect.sizeDelta = rectPage.sizeDelta + new Vector2(50, 50);
        _rect.anchorMax = rectPage.anchorMax;
        _rect.anchorMin = rectPage.anchorMin;
        _rect.pivot = rectPage.pivot;
        _rect.position = rectPage.position;
    }

    private void SetDefaultBackgroundSize()
    {
        // Position is zeroed in local space, so the default rect sits on its parent's origin
        // whatever page was shown before.
        _rect.localPosition = Vector3.zero;
        _rect.sizeDelta = new Vector2(1920, 1200);
        _rect.anchorMax = new Vector2(0.5f, 0.5f);
        _rect.anchorMin = new Vector2(0.5f, 0.5f);
        _rect.pivot = new Vector2(0.5f, 0.5f);
    }
}
