/*
 * Hand menu type that adds nothing to BaseHandMenu.
 */
namespace MellaRix.UI
{
    public class ObjectHandMenu : BaseHandMenu
    {
    }
}
