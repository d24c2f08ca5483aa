/*
 * Toggles the two forearm objects whenever the VR input device changes, showing them only while
 * the current tracked-data provider is a LeapXRServiceProvider.
 */
using UnityEngine;
using Leap.Unity;
using MellaRix.VRInput;

namespace MellaRix.LeapMotionCustomModules
{
    public class HandPartsDeactivation : MonoBehaviour
    {
        HandModelManager handModelManager;

        public GameObject ForearmLeft;
        public GameObject ForearmRight;

        private void Awake()
        {
            VRInputSystem.Instance.OnInputDeviceChanged.AddListener(CheckForearmVisibility);
        }

        void CheckForearmVisibility(InputDeviceType type)
        {
            // The device type passed in is not used; visibility depends only on the provider.
            bool visible = CurrentTrackedDataProvider.CurrentProvider is LeapXRServiceProvider;
            ForearmLeft.SetActive(visible);
            ForearmRight.SetActive(visible);
        }
    }
}
