using MellaRix.Tools.PinchMovement;
using UnityEngine;

namespace MellaRix.ObjectHandling.GizmoScripts
{
    /// <summary>
    /// Base of the gizmos that the pinch movement tool shows while it moves or turns parts: they
    /// read the tool's targets and centre.
    /// </summary>
    public abstract class BasePinchGizmo : MonoBehaviour
    {
        /// <summary>The tool whose movement the gizmo shows.</summary>
        protected PinchMovementTool _tool;

        /// <summary>Hands the tool to the gizmo.</summary>
        public virtual void Instantiate(PinchMovementTool tool)
        {
            _tool = tool;
        }
    }
}
