/*
 * Says whether a rigidbody is to be added or removed.
 */
namespace MellaRix.ColliderGeneration
{
    public enum RigidbodyActionType
    {
        Add = 0,
        Remove = 1
    }
}
