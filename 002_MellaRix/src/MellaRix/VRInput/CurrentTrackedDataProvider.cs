/*
 * Acts as the single LeapProvider the rest of the app reads, forwarding frames from whichever of
 * three sources is current: an external Leap service, the headset's internal hand tracking, or
 * controllers presented as hands. Start disables one source depending on the XR platform and
 * points Leap input, hand models and interaction hands at this provider. Before each render and on
 * each physics step, CheckInputDevice decides whether to switch source. The current source's frame
 * is then copied into this provider and dispatched. CurrentProvider, LeapSensorAttached and the
 * lookup helpers are static and shared.
 */
using static MellaRix.EventSystems.DistributingInputModule;
using MellaRix.XRMode;
using Leap;
using Leap.Unity;
using Leap.Unity.Interaction;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.Management;

namespace MellaRix.VRInput
{
    public class CurrentTrackedDataProvider : LeapProvider
    {
        /// <summary>
        /// Invoked with the new input type only when the type actually changes; the empty default
        /// lets Invoke run with no subscribers.
        /// </summary>
        public static System.Action<InputDeviceType> OnChangeProvider = x =>
        {
        };

        /// <summary>
        /// Stays null until the first switch, and until then this provider dispatches its initial
        /// empty frames.
        /// </summary>
        public static LeapProvider CurrentProvider { get; private set; } = null;

        /// <summary>
        /// Only refreshed while the external provider is enabled; on Meta and Vive, where Start
        /// disables it, it stays false.
        /// </summary>
        public static bool LeapSensorAttached { get; private set; } = false;

        public InputDeviceType CurrentInputType { get; private set; }

        protected Frame _updateFrame = new Frame();
        protected Frame _fixedFrame = new Frame();

        [Header("Tracked Data Providers")]
        [SerializeField]
        private LeapXRServiceProvider _externalTrackedDataProvider;

        [SerializeField]
        private InternalHandTrackedDataProvider _internalHandTrackedDataProvider;

        [SerializeField]
        private ControllerTrackedDataProvider _controllerTrackedDataProvider;

        [Header("Provider bounded Objects")]
        [SerializeField]
        private HandModelManager _handModelManager;

        private bool _controllersDetected;
        private bool _handsDetected;
        /// <summary>
        /// Maximum palm distance, in the units of Leap palm positions, at which a tracked hand and
        /// a same-side controller count as the same thing.
        /// </summary>
        private float _distanceControllerHand = 0.1f;

        private void Start()
        {
            DisableDataProvider();

            InitializationOfAllProvider();
        }

        /// <summary>
        /// Initialization of all needed Providers and Classes.
        /// </summary>
        private void InitializationOfAllProvider()
        {
            // Routes Leap input, the static Hands helper, the hand model manager and every
            // InteractionHand to this provider, so they see source switches without being rewired.
            LeapInputModule.LeapDataProvider = this;
            Hands.Provider = this;
            _handModelManager.leapProvider = this;

            foreach (var interactionController in InteractionManager.instance.interactionControllers)
            {
                if (interactionController is InteractionHand)
                {
                    (interactionController as InteractionHand).leapProvider = this;
                }
            }
        }

        /// <summary>
        /// By standalone XR-Platforms, the hand tracked data will only be provided by the internal hand tracked data provider.
        /// Because of permanent LeapMotion connection check attempts, by the LeapProvider component, can lead to application hangups, 
        /// the LeapProvider component will be disables.
        /// </summary>
        private void DisableDataProvider()
        {
            XRPlatform platform = XRGeneralSettings.Instance.AssignedSettings.activeLoader.GetPlatform();
            Debug.Log("platform = " + platform.ToString());
            // Meta and Vive drop the external Leap provider, Pico keeps both sources, and every
            // other platform drops the internal hand provider.
            switch (platform)
            {
                case XRPlatform.Meta:
                case XRPlatform.Vive:
                    _externalTrackedDataProvider.enabled = false;
                    break;
                case XRPlatform.Pico:
                    // Do nothing.
                    break;
                default:
                    _internalHandTrackedDataProvider.enabled = false;
                    break;
            }
        }

        private void OnEnable()
        {
            Application.onBeforeRender += Application_onBeforeRender;
        }

        private void OnDisable()
        {
            Application.onBeforeRender -= Application_onBeforeRender;
        }

        private void Application_onBeforeRender()
        {
            CheckInputDevice();

            if (CurrentProvider != null)
            {
                // The frame reference is taken from the current source; while none is set, the
                // previous frame is dispatched again.
                _updateFrame = CurrentProvider.CurrentFrame;
            }

            base.DispatchUpdateFrameEvent(_updateFrame);
        }

        private void FixedUpdate()
        {
            CheckInputDevice();

            if (CurrentProvider != null)
            {
                _fixedFrame = CurrentProvider.CurrentFrame;
            }

            base.DispatchFixedFrameEvent(_fixedFrame);
        }

        /// <summary>
        /// Checks the connected input devices and switching the tracking data provider unless all tracking devices are not connected.
        /// </summary>
        private void CheckInputDevice()
        {
            // In desktop mode, or before the device-dependent manager is activated, nothing is
            // detected or switched and the current source stays as it is.
            if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.Desktop)
            {
                return;
            }

            if (!Singleton<DeviceSoftwareManager>.Instance.DeviceDependantManagerActivated)
            {
                return;
            }

            if (_externalTrackedDataProvider.enabled)
            {
                LeapSensorAttached = _externalTrackedDataProvider.IsConnected();
            }

            // Controllers count as detected when the controller provider's last fixed frame holds
            // any hand.
            _controllersDetected = _controllerTrackedDataProvider.CurrentFixedFrame.Hands.Count != 0;

            // The hand source checked depends on platform. On Android, Meta and Vive use the
            // internal provider, Pico uses the external one with a Leap sensor and the internal
            // one without, and any other Android platform uses the external one. Off Android the
            // external one is always used.
            if (UserPermissions.IsAndroid)
            {
                switch (XRGeneralSettings.Instance.AssignedSettings.activeLoader.GetPlatform())
                {
                    case XRPlatform.Meta:
                    case XRPlatform.Vive:
                        _handsDetected = (_internalHandTrackedDataProvider.CurrentFixedFrame?.Hands.Count ?? 0) != 0;
                        if (_handsDetected && _controllersDetected)
                        {
                            HandleDoubleTrackedInputSystems(_internalHandTrackedDataProvider.CurrentFixedFrame.Hands);
                        }
                        break;
                    case XRPlatform.Pico:
                        if (LeapSensorAttached)
                        {
                            _handsDetected = (_externalTrackedDataProvider.CurrentFixedFrame?.Hands.Count ?? 0) != 0;
                            if (_handsDetected && _controllersDetected)
                            {
                                HandleDoubleTrackedInputSystems(_externalTrackedDataProvider.CurrentFixedFrame.Hands);
                            }
                        }
                        else
                        {
                            _handsDetected = (_internalHandTrackedDataProvider.CurrentFixedFrame?.Hands.Count ?? 0) != 0;
                            if (_handsDetected && _controllersDetected)
                            {
                                HandleDoubleTrackedInputSystems(_internalHandTrackedDataProvider.CurrentFixedFrame.Hands);
                            }
                        }
                        break;
                    default:
                        _handsDetected = (_externalTrackedDataProvider.CurrentFixedFrame?.Hands.Count ?? 0) != 0;
                        if (_handsDetected && _controllersDetected)
                        {
                            HandleDoubleTrackedInputSystems(_externalTrackedDataProvider.CurrentFixedFrame.Hands);
                        }
                        break;
                }
            }
            else
            {
                _handsDetected = (_externalTrackedDataProvider.CurrentFixedFrame?.Hands.Count ?? 0) != 0;
                if (_handsDetected && _controllersDetected)
                {
                    HandleDoubleTrackedInputSystems(_externalTrackedDataProvider.CurrentFixedFrame.Hands);
                }
            }

            // Controllers take precedence: if detected and not already active they are chosen,
            // otherwise hands are chosen if detected and not already active. When neither is
            // detected nothing changes, so the last source stays current.
            if (
                CurrentInputType != InputDeviceType.XRController &&
                _controllersDetected)
            {
                // Hardware Case XRController.
                ActivateControllerTracking();
            }
            else if (CurrentInputType != InputDeviceType.HandTracking && _handsDetected)
            {
                // Hardware Case HandTracking.
                ActivateHandTracking();
            }
        }

        /// <summary>
        /// Resolves the case where hands and controllers are both seen. If any tracked palm lies
        /// within _distanceControllerHand of a same-side controller, the hand is dropped; otherwise
        /// controllers are dropped. Example: a left palm 0.05 from the left controller clears
        /// _handsDetected and controller tracking wins. At 0.3 from every same-side controller,
        /// _controllersDetected is cleared and hand tracking wins.
        /// </summary>
        private void HandleDoubleTrackedInputSystems(List<Hand> trackedHands)
        {
            List<Hand> trackedControllers = _controllerTrackedDataProvider.CurrentFixedFrame.Hands;

            bool isTracked;
            foreach (Hand trackedHand in trackedHands)
            {
                foreach (Hand trackedController in trackedControllers)
                {
                    // Only same-side pairs are compared, so a left hand near the right controller
                    // does not count.
                    if (trackedController.IsLeft == trackedHand.IsLeft)
                    {
                        isTracked = Vector3.Distance(trackedController.PalmPosition.ToVector3(), trackedHand.PalmPosition.ToVector3()) <= _distanceControllerHand;
                        if (isTracked)
                        {
                            _handsDetected = false;
                            return;
                        }
                    }
                }
            }

            _controllersDetected = false;
        }

        /// <summary>
        /// Switch the tracking data provider to the hand-tracking.
        /// </summary>
        private void ActivateHandTracking()
        {
            if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.Desktop)
            {
                return;
            }

            // On Android the external Leap source is used only when a sensor is attached,
            // otherwise the internal hand tracking; off Android it is always the external source.
            if (UserPermissions.IsAndroid)
            {
                if (LeapSensorAttached)
                {
                    CurrentProvider = _externalTrackedDataProvider;
                }
                else
                {
                    CurrentProvider = _internalHandTrackedDataProvider;
                }
            }
            else
            {
                CurrentProvider = _externalTrackedDataProvider;
            }

            if (CurrentInputType != InputDeviceType.HandTracking)
            {
                CurrentInputType = InputDeviceType.HandTracking;
                OnChangeProvider.Invoke(CurrentInputType);
            }

            // VRInputSystem is notified on every call, while OnChangeProvider fires only when the
            // type changed.
            Singleton<VRInputSystem>.Instance.NotifyInputDeviceChange(CurrentInputType);

            CCLogger.LogInfo("Hand-Tracking enabled.");
        }

        /// <summary>
        /// Switch the tracking data provider to the controller-tracking.
        /// </summary>
        private void ActivateControllerTracking()
        {
            if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.Desktop)
            {
                return;
            }

            // Controller data reaches Leap consumers as Hand objects from the controller
            // provider's frames.
            CurrentProvider = _controllerTrackedDataProvider;

            if (CurrentInputType != InputDeviceType.XRController)
            {
                CurrentInputType = InputDeviceType.XRController;
                OnChangeProvider.Invoke(CurrentInputType);
            }

            Singleton<VRInputSystem>.Instance.NotifyInputDeviceChange(CurrentInputType);

            CCLogger.LogInfo("Controller-Tracking enabled.");
        }

        /// <summary>
        /// Gets the current Leap Frame.
        /// </summary>
        public override Frame CurrentFrame
        {
            get {
                // Holds the frame copied from the current source in the last before-render pass.
                return _updateFrame;
            }
        }

        /// <summary>
        /// Gets the current Leap Fixed Frame.
        /// </summary>
        public override Frame CurrentFixedFrame
        {
            get {
                return _fixedFrame;
            }
        }

        /// <summary>
        /// Gets all tracked hands.
        /// </summary>
        /// <returns>Array of all tracked hands. Null if no hands are detected or no provider is active!</returns>
        public static Hand[] GetHands()
        {
            // Returns null only when no source is active; with an active source, an empty array
            // means no hand is tracked. The fixed frame is read, so the data comes from the last
            // physics step.
            return CurrentProvider != null ? CurrentProvider.CurrentFixedFrame.Hands.ToArray() : null;
        }

        /// <summary>
        /// Tries to get a hand with the selected handiness. 
        /// </summary>
        /// <param name="chirality"> Selection (Left/ Right).</param>
        /// <returns>The selected hand, or null if the no hands is detected or no provider is active.</returns>
        public static Hand GetHand(Chirality chirality)
        {
            // Reads the fixed frame of the current source, so results match GetHands rather than
            // the before-render frame.
            return CurrentProvider != null ? CurrentProvider.CurrentFixedFrame.GetHand(chirality) : null;
        }

        /// <summary>
        /// Tries to get a hand with the selected handiness.
        /// </summary>
        /// <param name="chirality"> Selection(Left / Right).</param>
        /// <returns>The selected hand, or null if the no hands is detected or no provider is active.</returns>
        public static Hand GetHand(Leap.Unity.Chirality chirality)
        {
            return CurrentProvider != null ? CurrentProvider.CurrentFixedFrame.GetHand(chirality) : null;
        }
    }
}
