using System;
using Leap;
using Leap.Unity;
using MellaRix.Rendering;
using MellaRix.Selection;
using UnityEngine;
using UnityEngine.XR;

namespace MellaRix.User
{
    /// <summary>
    /// The local user: head pose (through the active camera), the hand models and pinch detectors of
    /// both hands, the hand states, and a one-shot trigger action (the next controller trigger pull
    /// or pinch runs it).
    /// </summary>
    public class UserManager : Singleton<UserManager>
    {
        [Tooltip("Left hand model at 0, right hand model at 1.")]
        [SerializeField]
        private HandModel[] _handModels = new HandModel[2];
        [SerializeField]
        private CCPinchDetector _leftPinchDetector;
        [SerializeField]
        private CCPinchDetector _rightPinchDetector;
        [SerializeField]
        private HandStateScript _handStateScript;
        [SerializeField]
        private float _triggerThreshold = 0.5f;

        private Action _triggerAction;
        private bool _wasTriggerDown = true;

        /// <summary>
        /// Left hand model at index 0, right at 1; unset entries are looked up in the scene.
        /// </summary>
        public HandModel[] HandModels
        {
            get
            {
                if (_handModels == null || _handModels.Length < 2)
                {
                    _handModels = new HandModel[2];
                }
                if (_handModels[0] == null || _handModels[1] == null)
                {
                    foreach (HandModel model in FindObjectsOfType<HandModel>(true))
                    {
                        int index = model.Handedness == Leap.Unity.Chirality.Left ? 0 : 1;
                        if (_handModels[index] == null)
                        {
                            _handModels[index] = model;
                        }
                    }
                }
                return _handModels;
            }
        }

        public HandStateScript HandStateScript
        {
            get
            {
                if (_handStateScript == null)
                {
                    _handStateScript = GetComponentInChildren<HandStateScript>(true) ?? FindObjectOfType<HandStateScript>(true);
                }
                return _handStateScript;
            }
        }

        public CCPinchDetector LeftPinchDetector => _leftPinchDetector != null ? _leftPinchDetector : (_leftPinchDetector = FindPinchDetector(Leap.Unity.Chirality.Left));

        public CCPinchDetector RightPinchDetector => _rightPinchDetector != null ? _rightPinchDetector : (_rightPinchDetector = FindPinchDetector(Leap.Unity.Chirality.Right));

        /// <summary>
        /// The user's head (active camera) position.
        /// </summary>
        public Vector3 Position => HeadTransform != null ? HeadTransform.position : Vector3.zero;

        /// <summary>
        /// The direction the user looks in.
        /// </summary>
        public Vector3 LookDirection => HeadTransform != null ? HeadTransform.forward : Vector3.forward;

        private Transform HeadTransform
        {
            get
            {
                Camera active = Singleton<CameraManager>.Instance != null ? Singleton<CameraManager>.Instance.Active : null;
                return active != null ? active.transform : null;
            }
        }

        /// <summary>
        /// True while the hand model of that side follows a tracked hand.
        /// </summary>
        public bool IsHandTracked(Chirality chirality)
        {
            HandModel model = HandModels[(int)chirality];
            return model != null && model.IsTracked;
        }

        /// <summary>
        /// The tracked index finger of that hand, or null.
        /// </summary>
        public Finger GetIndexFinger(Chirality chirality)
        {
            Frame frame = Hands.Provider != null ? Hands.Provider.CurrentFrame : null;
            Hand hand = frame != null ? frame.GetHand(chirality) : null;
            return hand != null ? hand.GetIndex() : null;
        }

        /// <summary>
        /// Runs the action once at the next trigger pull or pinch (replacing a pending one).
        /// </summary>
        public void UseTrigger(Action action)
        {
            _triggerAction = action;
            _wasTriggerDown = true;
        }

        /// <summary>
        /// Drops the pending trigger action.
        /// </summary>
        public void CancelTrigger()
        {
            _triggerAction = null;
        }

        private void Update()
        {
            if (_triggerAction == null)
            {
                return;
            }
            // A trigger held while the action was set must be released first.
            bool isDown = IsTriggerDown();
            if (isDown && !_wasTriggerDown)
            {
                Action action = _triggerAction;
                _triggerAction = null;
                action();
            }
            _wasTriggerDown = isDown;
        }

        private bool IsTriggerDown()
        {
            foreach (XRNode node in new[] { XRNode.LeftHand, XRNode.RightHand })
            {
                if (InputDevices.GetDeviceAtXRNode(node).TryGetFeatureValue(CommonUsages.trigger, out float value) && value > _triggerThreshold)
                {
                    return true;
                }
            }
            return (LeftPinchDetector != null && LeftPinchDetector.IsActive) || (RightPinchDetector != null && RightPinchDetector.IsActive);
        }

        private static CCPinchDetector FindPinchDetector(Leap.Unity.Chirality chirality)
        {
            foreach (CCPinchDetector detector in FindObjectsOfType<CCPinchDetector>(true))
            {
                if (detector.HandModel != null && detector.HandModel.Handedness == chirality)
                {
                    return detector;
                }
            }
            return null;
        }
    }
}
