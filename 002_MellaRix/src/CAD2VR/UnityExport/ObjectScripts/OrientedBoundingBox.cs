using UnityEngine;

namespace CAD2VR.UnityExport.ObjectScripts
{
    /// <summary>
    /// A box in the local space of a component, so it turns with the component; the face and edge
    /// helpers are in MellaRix.Utilities.BoundsExtensions.
    /// </summary>
    public class OrientedBoundingBox
    {
        public OrientedBoundingBox(ComponentScript component, Bounds bounds)
        {
            Component = component;
            Bounds = bounds;
        }

        /// <summary>The component whose local space the box is in.</summary>
        public ComponentScript Component { get; }

        /// <summary>The box in the component's local space.</summary>
        public Bounds Bounds { get; }

        /// <summary>The box size in world units (local size times the component's lossy scale).</summary>
        public Vector3 ScaledSize
        {
            get { return Component == null ? Bounds.size : Vector3.Scale(Bounds.size, Component.transform.lossyScale); }
        }
    }
}
