/*
 * Base for avatar components that set themselves up from a user through Initialize.
 */
using UnityEngine;

namespace MellaRix.Networking
{
    public abstract class AbstractAvatarController : MonoBehaviour
    {
        public abstract void Initialize(IUser user);
    }
}
