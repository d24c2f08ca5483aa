using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    /// <summary>
    /// This class represents the extended target element which is attached to the pinchcenter whenever our pinchmovement tool is active.
    /// This allows us do any positioning of the real target manually
    /// </summary>
    public class TargetPinchObject : MonoBehaviour
    {

        /// <summary>
        /// The component this dummy mirrors; the dummy itself is parented under the pinch center.
        /// </summary>
        public ComponentScript Target { get; protected set; }

        public static TargetPinchObject Create(ComponentScript target, Transform center)
        {
            // Only position and rotation are copied; scale is left at the default under the new
            // parent.
            GameObject go = new GameObject("TargetDummy " + target.name);
            TargetPinchObject pinchTarget = go.AddComponent<TargetPinchObject>();
            pinchTarget.Target = target;
            go.transform.SetParent(center);
            go.transform.position = target.transform.position;
            go.transform.rotation = target.transform.rotation;
            return pinchTarget;
        }


        /// <summary>
        /// If anything about the object was changed, this method should be used to update the pinchdummy to reflect those changes
        /// </summary>
        public void RefreshTransformation()
        {
            transform.position = Target.transform.position;
            transform.rotation = Target.transform.rotation;
        }
    }
}
