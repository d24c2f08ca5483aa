/*
 * Exposes a trigger event, with enabling, disabling and clearing of its listeners.
 */
namespace MellaRix.Interaction
{
    public interface IInteractiveTrigger
    {
        TriggerEvent OnTriggered { get; }
        void Enable();
        void Disable();
        void ClearListeners();
    }
}
