/*
 * Holds the local user's controller hands as public fields and resolves the left and right Leap
 * interaction controllers on demand. A controller not assigned in the inspector is searched for by
 * its isLeft flag among all scene InteractionControllers, inactive ones included, and the result
 * is cached.
 */
using Leap.Unity.Interaction;
using MellaRix.VRInput.HandData;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// Where the local user's hands are: the controller hands register themselves here, the Leap
    /// interaction controllers are set in the scene or looked up by side.
    /// </summary>
    public class HandReference : Singleton<HandReference>
    {
        public ControllerHand LeftControllerHand;
        public ControllerHand RightControllerHand;

        [SerializeField]
        private InteractionController _leftInteractionController;
        [SerializeField]
        private InteractionController _rightInteractionController;

        public InteractionController LeftInteractionController
        {
            get
            {
                // A failed search stays null, so the search runs again on every read until a
                // controller is found.
                if (_leftInteractionController == null)
                {
                    _leftInteractionController = FindInteractionController(true);
                }
                return _leftInteractionController;
            }
        }

        public InteractionController RightInteractionController
        {
            get
            {
                if (_rightInteractionController == null)
                {
                    _rightInteractionController = FindInteractionController(false);
                }
                return _rightInteractionController;
            }
        }

        private static InteractionController FindInteractionController(bool isLeft)
        {
            // The first controller on the matching side is returned; with several, which one
            // depends on the order the search returns.
            foreach (InteractionController controller in FindObjectsOfType<InteractionController>(true))
            {
                if (controller.isLeft == isLeft)
                {
                    return controller;
                }
            }
            return null;
        }
    }
}
