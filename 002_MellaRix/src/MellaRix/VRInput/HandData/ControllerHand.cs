using MellaRix.Configuration;
using MellaRix.User;
using MellaRix.XRMode;
using UnityEngine;
using UnityEngine.XR;
using Fingers = MellaRix.Interactions.FingersType;

namespace MellaRix.VRInput.HandData
{
    /// <summary>
    /// A controller shown as a hand. It tracks its XR input device and drives the hand animator
    /// from that device.
    /// </summary>
    [RequireComponent(typeof(ControllerHandMovement))]
    public class ControllerHand : AbstractHand
    {
        private InputDevice _inputdevice;

        [Header("Handiness")]
        [SerializeField]
        private Transform _root;

        [Header("Hand Animator")]
        [SerializeField]
        private Animator _animator;

        private ControllerHandMovement _handMovement;

        /// <summary>
        /// Gets the current VR input device.
        /// </summary>
        public InputDevice Inputdevice
        {
            get {
                return _inputdevice;
            }

            // The setters for Inputdevice and IsNewInputdevice are empty and ignore any value
            // written to them.
            protected set
            {
            }
        }

        /// <summary>
        /// Gets whether the VR Input device is valid. 
        /// </summary>
        public bool IsTracked
        {
            get {
                return _inputdevice != default(InputDevice) && _inputdevice.isValid;
            }
        }

        /// <summary>
        /// Get whether the VR input device has been changed.
        /// </summary>
        public bool IsNewInputdevice
        {
            get {
                // Despite the name, this only reports that a device has been assigned at all; it
                // does not report a change.
                return _inputdevice != default(InputDevice);
            }

            protected set
            {
            }
        }

        /// <summary>
        /// Gets the hands root transform for its painting in space.
        /// </summary>
        public Transform Root
        {
            get {
                return _root;
            }

            set
            {
                _root = value;
            }
        }

        /// <summary>
        /// Gets the palm position.
        /// </summary>
        public Vector3 PalmPos
        {
            get { return Palm.position; }
        }

        /// <summary>
        /// Gets the palm rotation.
        /// </summary>
        public Quaternion PalmRot
        {
            get { return Palm.rotation; }
        }

        /// <summary>
        /// Sets references to itself by their singleton managers. 
        /// Adding this class to events.
        /// </summary>
        private void Awake()
        {
            if (Chirality == Chirality.Left)
            {
                HandReference.Instance.LeftControllerHand = this;
            }
            else
            {
                HandReference.Instance.RightControllerHand = this;
            }

            ConfigManager.OnSettingsChanged += SettingsChanged;
            VRDevicesManager.Instance.VRDevicesChanged += VRDevicesChanged;

            _handMovement = this.gameObject.GetComponent<ControllerHandMovement>();
            _handMovement.Initialize(this, Chirality);
        }

        /// <summary>
        /// Removes this class from events.
        /// </summary>
        private void OnDestroy()
        {
            ConfigManager.OnSettingsChanged -= SettingsChanged;
            VRDevicesManager.Instance.VRDevicesChanged -= VRDevicesChanged;
        }

        /// <summary>
        /// Syncronizing of the VR input device.
        /// </summary>
        /// <param name="type"> Not used.</param>
        private void VRDevicesChanged(VRDevicesType type)
        {
            GetInputDevice();
        }

        /// <summary>
        /// Syncronizing of the VR input device.
        /// </summary>
        private void SettingsChanged()
        {
            GetInputDevice();
        }

        /// <summary>
        /// Give the transform settings from the selected knuckle.
        /// </summary>
        /// <param name="fingerType">Selected finger.</param>
        /// <param name="joint">Selected knuckle.</param>
        /// <returns>Vector3 of Knuckle position on the selected finger.</returns>
        public Vector3 GetJointPosition(Fingers fingerType, Joints joint)
        {
            Finger finger = null;

            switch (fingerType)
            {
                case Fingers.Thumb:
                    finger = Thumb;
                    break;
                case Fingers.Index:
                    finger = Index;
                    break;
                case Fingers.Middle:
                    finger = Middle;
                    break;
                case Fingers.Ring:
                    finger = Ring;
                    break;
                case Fingers.Pinky:
                    finger = Pinky;
                    break;
            }

            // Returns the position relative to the palm. An unknown finger value leaves finger
            // null.
            return Palm.InverseTransformPoint(finger.Joint(joint).position);
        }

        /// <summary>
        /// Gets the current VR Input device.
        /// </summary>
        public void GetInputDevice()
        {
            // The device is kept unchanged when the lookup fails, so a previously found device
            // stays in use.
            if (!XRDeviceHandCalibration.Instance.GetInputDevice(this, _chirality))
            { return; }

            _inputdevice = XRDeviceHandCalibration.Instance.InputDevice;
        }

        internal void AddToAnimator(string value, float floatValue)
        {
            _animator.SetFloat(value, floatValue);
            _animator.SetFloat(value, floatValue);
        }
    }
}
