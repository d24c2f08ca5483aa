/*
 * Declares an empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;

namespace MellaRix.Interaction.VR
{
    public class InteractablePhysic : MonoBehaviour
    {
    }
}
