using System;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine.Events;

namespace MellaRix.Tools.PinchMovement
{
    /// <summary>
    /// Wrapper class to serialize the <see cref="UnityEvent"/> in the inspector.
    /// </summary>
    [Serializable]
    public class TargetChangedEvent : UnityEvent<ComponentScript[]>
    {
    }
}
