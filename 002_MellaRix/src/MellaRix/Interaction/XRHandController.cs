/*
 * Drives an XR Interaction Toolkit controller from a hand's pinch ray supplied by AnchorManager.
 * Each tracking update turns the ray into a pose relative to the parent and writes its position
 * and rotation into the controller state. Each input update maps that hand's pinch to the UI press
 * state, setting the one-frame activated and deactivated flags when the pinch changes.
 */
using Leap.Unity;
using UnityEngine;
using UnityEngine.SpatialTracking;
using UnityEngine.XR.Interaction.Toolkit;
using MellaRix.VRInput;

namespace MellaRix.Interaction
{
    public class XRHandController : XRBaseController
    {
        /// <summary>
        /// Left selects the left pinch input and any other value the right one, while the hand
        /// lookup receives the value as it is.
        /// </summary>
        [SerializeField, Tooltip("The Chirality of the Hand")]
        private Chirality m_chirality;

        protected override void UpdateTrackingInput(XRControllerState controllerState)
        {
            var flags = GetPose(out var pose);
            if ((flags & PoseDataFlags.Position) != 0)
                controllerState.position = pose.position;
            if ((flags & PoseDataFlags.Rotation) != 0)
                controllerState.rotation = pose.rotation;
        }

        private PoseDataFlags GetPose(out Pose output)
        {
            // Asks AnchorManager for this chirality's hand and its pinch ray on every tracking
            // update.
            var ray = AnchorManager.Instance.GetHand(m_chirality).GetPinchRay();
            if (ray.Equals(null))
            {
                output = default;
                return PoseDataFlags.NoData;
            }

            // Ray origin and direction are in world space; the position becomes parent-local, and
            // the rotation looks along the ray with world up, so its roll does not follow the
            // palm.
            output = new Pose(
                transform.parent.InverseTransformPoint(ray.origin),
                Quaternion.Inverse(transform.parent.rotation) * Quaternion.LookRotation(ray.direction, Vector3.up)
                );
            return PoseDataFlags.Position | PoseDataFlags.Rotation;
        }

        protected override void UpdateInput(XRControllerState controllerState)
        {
            // Clearing the frame flags first makes activation and deactivation flags last one
            // frame.
            controllerState.ResetFrameDependentStates();
            HandleInteractionAction((m_chirality == Chirality.Left) ? VRInputType.LeftPinch : VRInputType.RightPinch, ref controllerState.uiPressInteractionState);
        }
        private void HandleInteractionAction(VRInputType inputType, ref InteractionState interactionState)
        {
            if (VRInputSystem.GetBool(inputType))
            {
                if (!interactionState.active)
                {
                    interactionState.activatedThisFrame = true;
                    interactionState.active = true;
                }
            }
            else if (interactionState.active)
            {
                interactionState.deactivatedThisFrame = true;
                interactionState.active = false;
            }
        }

    }
}
