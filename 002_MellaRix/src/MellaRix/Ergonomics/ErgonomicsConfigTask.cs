/*
 * Captures the VR camera's head pose as the reference for an ergonomics check, then reports
 * completion through OnTaskCompleted. Height is measured relative to the rig's floor offset
 * object, and yaw is snapped to the nearest multiple of WorldSpaceSnapDirection.
 */
using Unity.XR.PXR;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.Ergonomics
{
    using UnityEngine;

    public class ErgonomicsConfigTask : ErgonomicsTask
    {
        public int WorldSpaceSnapDirection = 45;
        public Vector3 HeadPosition { get; private set; }
        public Vector3 HeadForwardPosition { get; private set; }
        public Quaternion HeadRotation { get; private set; }

        public void PerformTask()
        {
            // position variance of floor in virtual space should be always 0. But we never know.
            var offset = MainCamera<VRCamera>.Instance.GetComponentInParent<XRRig>().cameraFloorOffsetObject.transform;
            var rotation = MainCamera<VRCamera>.Instance.Camera.transform.rotation.eulerAngles;
            HeadRotation = Quaternion.Euler(rotation.x, HumanWorldSpaceSnapRotation(rotation.y), rotation.z);
            HeadForwardPosition = HeadRotation * Vector3.forward;
            // Subtracting the floor offset's world y gives the height above the tracked floor. For
            // example, a camera at 1.9 with an offset at 0.2 gives 1.7.
            HeadPosition = MainCamera<VRCamera>.Instance.Camera.transform.position - new Vector3(0, offset.position.y, 0);
            OnTaskCompleted.Invoke(this);
        }

        /// <summary>
        /// Returns a World Space Snapped Rotation value of an axis
        /// </summary>
        /// <returns>Snapped Rotation value</returns>
        private float HumanWorldSpaceSnapRotation(float axisRotation)
        {
            // A step of 0 forces yaw to 0 instead of dividing by zero.
            if (WorldSpaceSnapDirection == 0)
                return 0;

            // Normalizes the public field in place: -45 becomes 45, and 405 becomes 45.
            if (WorldSpaceSnapDirection < 0) WorldSpaceSnapDirection *= -1;
            WorldSpaceSnapDirection %= 360;
            if (WorldSpaceSnapDirection == 0)
                return 0;

            // Rounds to the nearest step with integer math. With a step of 45, yaw 100 gives
            // (100+22)/45 = 2, then 90. Yaw 350 gives 372/45 = 8, then 360.
            return (((int)axisRotation + WorldSpaceSnapDirection / 2) / WorldSpaceSnapDirection) * WorldSpaceSnapDirection;
        }
    }

}
