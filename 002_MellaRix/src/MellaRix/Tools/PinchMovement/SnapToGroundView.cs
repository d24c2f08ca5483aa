using UnityEngine;

namespace MellaRix.Tools.PinchMovement
{
    /// <summary>
    /// Visual feedback to the ground snapping feature of the PinchMovementTool. This is a subordinated class 
    /// and is used by the objects "MovementStateGroundSnapping".
    /// </summary>
    public class SnapToGroundView : MonoBehaviour
    {
        public Transform GroundPlaneTransform;

        /// <summary>
        /// Sets the current position of the ground plane.
        /// Must be given the objects current position while snapping.
        /// </summary>
        /// <param name="position"> Position of the snapped object</param>
        public void SetPosition(Vector3 position)
        {
            // Lifted by 1 mm so that it draws above a floor at y = 0.
            GroundPlaneTransform.position = new Vector3(position.x, 0.001f, position.z);
        }

        /// <summary>
        /// Sets the size of the ground plan.
        /// Must be given the objects current size while snapping.
        /// </summary>
        /// <param name="x"> Width of the snapped object.</param>
        /// <param name="z"> Depth of the snapped object.</param>
        public void SetSize(float x, float z)
        {
            // The divide by 10 assumes a plane mesh that is 10 units wide at scale 1.
            GroundPlaneTransform.localScale = new Vector3(x / 10, 1, z / 10);
        }

        public void Show()
        {
            GroundPlaneTransform.gameObject.SetActive(true);
        }

        public void Hide()
        {
            GroundPlaneTransform.gameObject.SetActive(false);
        }
    }
}
