// Stand-ins for the namespaces of two UI assets that the app imports but whose types it never
// names (Michsky Modern UI Pack: Michsky.UI.ModernUIPack; EnhancedScroller:
// EnhancedUI.EnhancedScroller). Each gets one internal placeholder so that the using directives resolve.
namespace Michsky.UI.ModernUIPack
{
    /// <summary>Placeholder: nothing of Modern UI Pack is called.</summary>
    public static class ModernUIPackPlaceholder
    {
    }
}

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>Placeholder: nothing of EnhancedScroller is called.</summary>
    public static class EnhancedScrollerPlaceholder
    {
    }
}
