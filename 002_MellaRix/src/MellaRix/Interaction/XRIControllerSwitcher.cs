/*
 * Switches which pair of XR controllers is active when the input system reports a change of input
 * device. Awake registers a listener on VRInputSystem's device-changed event. Each event then
 * enables either the controller pair, the hand-tracking pair or neither, and disables the rest.
 */
using MellaRix;
using MellaRix.VRInput;
using Leap.Unity;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.Interaction
{
    public class XRIControllerSwitcher : MonoBehaviour
    {
        /// <summary>
        /// All four references must be assigned, since each handled device type toggles every one
        /// of them.
        /// </summary>
        public XRBaseController LeftXRController;
        public XRBaseController RightXRController;

        public XRBaseController LeftLeapXRController;
        public XRBaseController RightLeapXRController;

        private void Awake()
        {
            // VRInputSystem.Instance must exist when this Awake runs; until the first event,
            // activation stays as set in the scene.
            VRInputSystem.Instance.OnInputDeviceChanged.AddListener((deviceType) => { OnInputDeviceChanged(deviceType); });
        }

        private void OnInputDeviceChanged(InputDeviceType deviceType)
        {
            if (deviceType.Equals(InputDeviceType.XRController))
            {
                LeftXRController.gameObject.SetActive(true);
                RightXRController.gameObject.SetActive(true);
                LeftLeapXRController.gameObject.SetActive(false);
                RightLeapXRController.gameObject.SetActive(false);
            }
            else if (deviceType.Equals(InputDeviceType.HandTracking))
            {
                LeftXRController.gameObject.SetActive(false);
                RightXRController.gameObject.SetActive(false);
                LeftLeapXRController.gameObject.SetActive(true);
                RightLeapXRController.gameObject.SetActive(true);
            }
            else if (deviceType.Equals(InputDeviceType.None))
            {
                // Device type None turns all four off; a value not handled by any branch leaves
                // the current activation untouched.
                LeftXRController.gameObject.SetActive(false);
                RightXRController.gameObject.SetActive(false);
                LeftLeapXRController.gameObject.SetActive(false);
                RightLeapXRController.gameObject.SetActive(false);
            }
        }
    }
}
