/*
 * Declares TriggerEvent, a parameterless UnityEvent subclass with no added members.
 */
using UnityEngine.Events;

namespace MellaRix.Interaction
{
    public class TriggerEvent : UnityEvent
    {

    }
}
