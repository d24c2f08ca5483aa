/*
 * Turns a controller's trigger, grip and joystick into hand animation values and smooth
 * locomotion. Initialize must run before the first Update, because Update reads the ControllerHand
 * set there; ControllerHand calls it in its own Awake. While in XR mode, each frame either reads
 * the controller or, when no input device is known yet, asks the ControllerHand to look one up.
 */
using MellaRix.Tools.Teleport;
using MellaRix.XRMode;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix.VRInput.HandData
{
    public class ControllerHandMovement : MonoBehaviour
    {
        public float FadeTime = 0.1f;
        public Color FadeColor = new Color(0.01f, 0.01f, 0.01f, 0.1f);

        private ScreenFade _screenFade;
        /// <summary>
        /// Full joystick deflection moves this many units per second along the camera's forward
        /// axis and turns this many degrees per second.
        /// </summary>
        private float _moveSpeed = 2;
        private float _rotationSpeed = 45;
        private ControllerHand _controllerHand;
        private Chirality _chirality;

        public void Initialize(ControllerHand controllerHand, Chirality chirality)
        {
            _controllerHand = controllerHand;
            _chirality = chirality;
            _screenFade = Singleton<MainCamera<VRCamera>>.Instance.Camera.GetComponent<ScreenFade>();
        }

        private void Update()
        {
            if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.XR)
            {
                if (_controllerHand.IsNewInputdevice)
                {
                    // When the XR input device doesn't report trigger or grip, the value for the
                    // matching side comes from OVRInput instead.
                    if (!_controllerHand.Inputdevice.TryGetFeatureValue(UnityEngine.XR.CommonUsages.trigger, out float triggerButton))
                    {
                        triggerButton = OVRInput.Get(_chirality == Chirality.Left ? OVRInput.RawAxis1D.LIndexTrigger : OVRInput.RawAxis1D.RIndexTrigger);
                    }

                    if (!_controllerHand.Inputdevice.TryGetFeatureValue(UnityEngine.XR.CommonUsages.grip, out float gripButton))
                    {
                        gripButton = OVRInput.Get(_chirality == Chirality.Left ? OVRInput.RawAxis1D.LHandTrigger : OVRInput.RawAxis1D.RHandTrigger);
                    }

                    if (_controllerHand.Inputdevice.TryGetFeatureValue(UnityEngine.XR.CommonUsages.primary2DAxis, out Vector2 joystickInput))
                    {
                        MoveAvatar(joystickInput);
                    }

                    // Grip is remapped here to 0.7 minus the reading, floored at 0, so 0.2 becomes
                    // 0.5 and 0.9 becomes 0; a trigger above 0.5 forces grip to 0.
                    if (UserPermissions.IsFocusHand)
                    {
                        gripButton = 0.7f - gripButton;
                        if (gripButton < 0)
                        {
                            gripButton = 0.0f;
                        }
                        if (triggerButton > 0.5f)
                        {
                            gripButton = 0.0f;
                        }
                    }

                    _controllerHand.AddToAnimator("ControllerTriggerValue", triggerButton);
                    _controllerHand.AddToAnimator("ControllerGripValue", gripButton);
                }
                else
                {
                    _controllerHand.GetInputDevice();
                }
            }
        }

        private void MoveAvatar(Vector2 joystickInput)
        {
            XRRig xrRig = GetXRRig();
            Transform moveObject = xrRig.cameraFloorOffsetObject.transform;
            // Example: joystick y 1 at 72 fps moves 2/72 ≈ 0.028 along camera forward in one
            // frame; the vertical part is dropped below, so the rig keeps its floor height.
            Vector3 moveVec = xrRig.cameraGameObject.transform.forward * joystickInput.y * _moveSpeed * Time.deltaTime;
            float rotAngle = joystickInput.x * _rotationSpeed * Time.deltaTime;

            Vector3 tempVec = new Vector3(moveVec.x, 0, moveVec.z);
            // A fade runs only outside a ±0.1 dead zone on either axis, while the move and turn
            // below are applied for any input.
            if (joystickInput.x > 0.1f || joystickInput.x < -0.1f || joystickInput.y > 0.1f || joystickInput.y < -0.1f)
            {
                GetFade();
            }

            moveObject.position += tempVec;
            // Turns the camera floor offset object about its own up axis, so x 1 turns it 45
            // degrees per second.
            moveObject.Rotate(Vector3.up, rotAngle);
        }

        private void GetFade()
        {
            // Adds a ScreenFade to the camera when Initialize found none.
            if (_screenFade == null)
            {
                _screenFade = Singleton<MainCamera<VRCamera>>.Instance.Camera.gameObject.AddComponent<ScreenFade>();
            }

            _screenFade.FadeTime = FadeTime;
            _screenFade.FadeColor = FadeColor;
            _screenFade.FadeIn();
        }

        private XRRig GetXRRig()
        {
            if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.XR)
            {
                if (Singleton<MainCamera<VRCamera>>.Instance == null || Singleton<MainCamera<VRCamera>>.Instance.Camera == null)
                {
                    return null;
                }
                return Singleton<MainCamera<VRCamera>>.Instance.Camera.GetComponentInParent<XRRig>();
            }

            return null;
        }
    }
}
