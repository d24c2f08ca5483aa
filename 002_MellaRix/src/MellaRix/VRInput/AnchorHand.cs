/*
 * Places a hand's palm and pinch anchor points relative to the tracked hand and builds a pointing
 * ray from them. On every input-device change reported by VRInputSystem, the pinch anchor gets a
 * fixed local offset. The offset depends on the XR platform and on whether hand tracking or
 * controllers are active, and it is mirrored on x for the left hand. GetPinchRay then aims from an
 * estimated shoulder point through the pinch anchor.
 */
using MellaRix.EventSystems;
using MellaRix.VRInput.HandData;
using UnityEngine;

namespace MellaRix.VRInput
{
    public class AnchorHand : MonoBehaviour
    {
        [Header("Handiness")]
        [SerializeField] private Chirality _chirality;
        /// <summary>
        /// Sign vector (-1,1,1) for the left hand and (1,1,1) otherwise; scaling an offset by it
        /// mirrors a right-hand offset across x, e.g. shoulder (0.14,-0.2,0) becomes
        /// (-0.14,-0.2,0).
        /// </summary>
        private Vector3 _handiness;

        [Header("Anchors")]
        [SerializeField] private AnchorPoint _palm;
        [SerializeField] private AnchorPoint _pinch;

        /// <summary>
        /// Per-platform local pinch offsets, written for a right hand and mirrored through
        /// _handiness.
        /// </summary>
        private Vector3 _stablePinchPosVive = new Vector3 (-0.0115f, -0.075f, -0.0125f);
        private Vector3 _stablePinchPosMeta = new Vector3(-0.02f, -0.065f, 0.04f);
        private Vector3 _stablePinchPosPico = new Vector3(-0.025f, -0.07f, 0.03f);
        private Vector3 _stablePinchPosLeap = new Vector3(-0.0215f, -0.0725f, 0.0125f);
        private Vector3 _stablePinchPosCont = new Vector3(-0.028f, -0.06f, 0.04f);

        private Vector3 _shoulderOffset = new Vector3(0.14f, -0.2f, 0.0f);

        public AnchorPoint Palm
        {
            get { return _palm; }
        }

        public AnchorPoint Pinch
        {
            get { return _pinch; }
        }

        private void Awake()
        {
            Singleton<VRInputSystem>.Instance.OnInputDeviceChanged.AddListener(inputType =>
                {
                    // On Android, hand tracking picks the offset by the active XR loader's
                    // platform, and Pico uses the Leap offset when an external Leap sensor is
                    // attached. Windows Mixed Reality, OpenVR and other platforms leave the pinch
                    // where it is. Non-Android hand tracking always uses the Leap offset, and any
                    // other input type uses the controller offset.
                    if(inputType == InputDeviceType.HandTracking)
                    {
                        if (UserPermissions.IsAndroid)
                        {
                            switch (UnityEngine.XR.Management.XRGeneralSettings.Instance.AssignedSettings.activeLoader.GetPlatform())
                            {
                                case XRPlatform.Meta:
                                    Pinch.UpdatePosition(Vector3.Scale(_stablePinchPosMeta, _handiness));
                                    break;
                                case XRPlatform.Vive:
                                    Pinch.UpdatePosition(Vector3.Scale(_stablePinchPosVive, _handiness));
                                    break;
                                case XRPlatform.Pico:
                                    if (CurrentTrackedDataProvider.LeapSensorAttached)
                                    {
                                        Pinch.UpdatePosition(Vector3.Scale(_stablePinchPosLeap, _handiness));
                                    }
                                    else
                                    {
                                        Pinch.UpdatePosition(Vector3.Scale(_stablePinchPosPico, _handiness));
                                    }
                                    break;
                                case XRPlatform.WindowsMixedReality:
                                case XRPlatform.OpenVR:
                                    break;
                            }
                        }
                        else
                        {
                            Pinch.UpdatePosition(Vector3.Scale(_stablePinchPosLeap, _handiness));
                        }
                    }
                    else
                    {
                        Pinch.UpdatePosition(Vector3.Scale(_stablePinchPosCont, _handiness));
                    }
                }
            );

            // Turns the palm anchor half a turn about x and y relative to its parent.
            Palm.UpdateRotation(Quaternion.Euler(180, 180, 0));

            _handiness = new Vector3((_chirality == Chirality.Left ? -1.0f : 1.0f), 1.0f, 1.0f);
        }

        public Ray GetPinchRay()
        {
            Transform refTransform = Singleton<MainCamera<VRCamera>>.Instance.transform;
            // Only the camera's yaw is kept, so the shoulder point turns with the head but does
            // not tilt when the user looks up or down.
            Quaternion offsetRotation = Quaternion.Euler(0, refTransform.eulerAngles.y, 0);
            Vector3 shoulderPosition = refTransform.position + (offsetRotation * Vector3.Scale(_shoulderOffset, _handiness));
            Vector3 directionVec = (_pinch.Position - shoulderPosition).normalized;
            return new Ray(Pinch.Position, directionVec);
        }
    }
}
