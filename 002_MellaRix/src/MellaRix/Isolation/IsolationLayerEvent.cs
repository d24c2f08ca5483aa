/*
 * Declares a UnityEvent type whose listeners receive a ComponentScript argument.
 */
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine.Events;

namespace MellaRix.Isolation
{
    public class IsolationLayerEvent : UnityEvent<ComponentScript>
    {

    }
}
