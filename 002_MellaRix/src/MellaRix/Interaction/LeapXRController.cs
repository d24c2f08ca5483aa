/*
 * Feeds hand-tracking data into an XR Interaction Toolkit controller for one hand.
 * UpdateTrackingInput asks GetPose for a pose built from the tracked hand's predicted pinch point
 * and pointing ray, then copies each part flagged as valid into the controller state. UpdateInput
 * turns the same hand's pinch input into the UI press state, so a pinch acts like a controller
 * press.
 */
using Leap.Unity;
using UnityEngine;
using UnityEngine.SpatialTracking;
using UnityEngine.XR.Interaction.Toolkit;
using MellaRix.VRInput;

namespace MellaRix.Interaction
{
    public class LeapXRController : XRBaseController
    {
        /// <summary>
        /// Selects which tracked hand drives this controller and which pinch input is read; any
        /// value other than Left is treated as the right hand.
        /// </summary>
        [SerializeField, Tooltip("The chirality")]
        private Chirality m_chirality;

        protected override void UpdateTrackingInput(XRControllerState controllerState)
        {
            var flags = GetPose(out var pose);
            // When no hand is tracked the flags are NoData, so both checks fail and the state
            // keeps its previous pose.
            if ((flags & PoseDataFlags.Position) != 0)
                controllerState.position = pose.position;
            if ((flags & PoseDataFlags.Rotation) != 0)
                controllerState.rotation = pose.rotation;
        }

        private PoseDataFlags GetPose(out Pose output)
        {
            var hand = m_chirality == Chirality.Left ? Hands.LeftHand : Hands.RightHand;
            if (hand == null)
            {
                output = default;
                return PoseDataFlags.NoData;
            }

            var handPose = Hands.GetPalmPose(hand);
            var handRay = Hands.HandRay(hand, MainCamera<VRCamera>.Instance.transform);

            // Converts the world-space predicted pinch point into the parent's local space.
            Vector3 position = transform.parent.InverseTransformPoint(Hands.GetPredictedPinchPosition(hand));
            // Faces along the hand ray with the negated palmar axis as up; multiplying by the
            // inverse parent rotation turns that world rotation into one relative to the parent.
            Quaternion rotation = Quaternion.Inverse(transform.parent.rotation) * Quaternion.LookRotation(handRay.direction, -Hands.PalmarAxis(hand));

            output = new Pose(position, rotation);
            return PoseDataFlags.Position | PoseDataFlags.Rotation;
        }

        protected override void UpdateInput(XRControllerState controllerState)
        {
            // Clears last frame's activated and deactivated flags, so each of them stays true for
            // one frame only.
            controllerState.ResetFrameDependentStates();
            HandleInteractionAction(GetInputType(), ref controllerState.uiPressInteractionState);
        }

        private VRInputType GetInputType()
        {
            return m_chirality == Chirality.Left ? VRInputType.LeftPinch : VRInputType.RightPinch;
        }

        /// <summary>
        /// Edge detection: a held pinch while inactive sets active and activatedThisFrame, and a
        /// released pinch while active clears active and sets deactivatedThisFrame. Holding for
        /// several frames changes nothing after the first.
        /// </summary>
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
