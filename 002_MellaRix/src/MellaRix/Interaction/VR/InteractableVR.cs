/*
 * Declares an abstract MonoBehaviour base class with no members of its own.
 */
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Interaction.VR
{
    public abstract class InteractableVR : MonoBehaviour
    {
    }
}
