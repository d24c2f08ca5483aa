using CAD2VR.UnityExport.Colliders;
using UnityEngine.Events;

namespace CAD2VR.UnityExport
{
    /// <summary>
    /// Defines a collider creation event.
    /// </summary>
    public class ColliderCreationEvent : UnityEvent<ColliderController>
    {
    }
}
