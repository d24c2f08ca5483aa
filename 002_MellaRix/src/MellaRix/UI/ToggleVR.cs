/*
 * VR interactable that adds no behaviour beyond InteractableVR.
 */
using MellaRix.Interaction.VR;

namespace MellaRix.UI
{
    public class ToggleVR : InteractableVR
    {
    }
}
