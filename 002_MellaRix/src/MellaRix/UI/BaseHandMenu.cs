/*
 * Abstract MonoBehaviour base for hand menus, giving the UpdateToggleState hook.
 */
using UnityEngine;
using MellaRix.Interaction.VR;

namespace MellaRix.UI
{
    public abstract class BaseHandMenu : MonoBehaviour
    {
        protected void UpdateToggleState(InteractableVR caller)
        {
        }
    }

}
