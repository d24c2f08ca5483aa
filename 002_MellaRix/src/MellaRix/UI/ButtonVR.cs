/*
 * VR interactable whose OnPress starts as a no-op, so handlers are added with +=.
 */
using MellaRix.Interaction.VR;
using UnityEngine;

namespace MellaRix.UI
{
    public class ButtonVR : InteractableVR
    {
        public System.Action OnPress = () => { };
    }
}
