/*
 * Turns the headset's own hand tracking into Leap frames. On Android, Awake activates the hand rig
 * for the active platform and picks its left and right AbstractHand. Before each render and on
 * each physics step, every hand whose data passes its plausibility check is packed into a
 * VectorHand and decoded into a reused Leap Hand. That hand goes into the frame, which is then
 * dispatched to listeners.
 */
using MellaRix.VRInput.HandData;
using Leap;
using Leap.Unity;
using Leap.Unity.Encoding;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.Management;

namespace MellaRix.VRInput
{
    public class InternalHandTrackedDataProvider : LeapProvider
    {
        /// <summary>
        /// One list is shared by both frames: each fill clears and refills it, so after any fill
        /// _updateFrame and _fixedFrame hold the same hands.
        /// </summary>
        private List<Hand> _hands = new List<Hand>();
        protected Frame _updateFrame = new Frame();
        protected Frame _fixedFrame = new Frame();
        private VectorHand _leftVHand = new VectorHand();
        private VectorHand _rightVHand = new VectorHand();
        /// <summary>
        /// Leap Hand objects are reused across frames; Decode overwrites them, so a hand read from
        /// an earlier frame changes with the next fill.
        /// </summary>
        private Hand _lLeap = new Hand();
        private Hand _rLeap = new Hand();

        [Header("Hands")]
        [SerializeField]
        private GameObject _metaHands;

        [SerializeField]
        private GameObject _picoHands;

        [SerializeField]
        private GameObject _viveHands;

        private AbstractHand _lHand;
        private AbstractHand _rHand;

        private void Awake()
        {
            // Off Android, and on Windows Mixed Reality or OpenVR, no hand rig is activated and
            // _lHand and _rHand stay null.
            if (UserPermissions.IsAndroid)
            {
                switch (XRGeneralSettings.Instance.AssignedSettings.activeLoader.GetPlatform())
                {

                    case XRPlatform.Meta:
                        Initialize(ref _metaHands);
                        break;
                    case XRPlatform.Pico:
                        Initialize(ref _picoHands);
                        break;
                    case XRPlatform.Vive:
                        Initialize(ref _viveHands);
                        break;
                    case XRPlatform.WindowsMixedReality:
                    case XRPlatform.OpenVR:
                        break;
                }
            }
        }

        private void Initialize(ref GameObject hands)
        {
            hands.SetActive(true);

            AbstractHand[] handScripts = hands.GetComponentsInChildren<AbstractHand>(true);
            // If several hands share a side, the last one found wins; any non-left chirality
            // counts as right.
            foreach(AbstractHand handScript in handScripts)
            {
                if (handScript.Chirality == Chirality.Left) { _lHand = handScript; }
                else { _rHand = handScript; }
            }

            // Throwing here stops Awake when the rig lacks a left or a right hand.
            if (_lHand == null || _rHand == null)
            {
                throw new System.Exception("Not all relevant hands are accessible!");
            }

        }

        #region Leap Provider methods
        private void OnEnable()
        {
            Application.onBeforeRender += ApplicationOnBeforeRender;
        }

        private void OnDisable()
        {
            Application.onBeforeRender -= ApplicationOnBeforeRender;
        }

        private void ApplicationOnBeforeRender()
        {
            FillLeapFrameWithInternalData(-1, _updateFrame);
            base.DispatchUpdateFrameEvent(_updateFrame);
        }

        private void FixedUpdate()
        {
            FillLeapFrameWithInternalData(-1, _fixedFrame);
            base.DispatchFixedFrameEvent(_fixedFrame);
        }

        /// <summary>
        /// Writes the current hand tracking data in the Leap-Frame component.
        /// Only hands with plausible position data are provided.
        /// </summary>
        private void FillLeapFrameWithInternalData(float frameTime, Frame frame)
        {
            _hands.Clear();

            if (_lHand.CheckDataPlausability())
            {
                _leftVHand.isLeft = true;
                _leftVHand.palmPos = _lHand.Palm.position;
                _leftVHand.palmRot = _lHand.Palm.rotation;
                VectorHandJointPositions(_leftVHand, _lHand.GetFingerPositions());
                _leftVHand.Decode(_lLeap);
                _hands.Add(_lLeap);
            }

            if (_rHand.CheckDataPlausability())
            {
                _rightVHand.isLeft = false;
                _rightVHand.palmPos = _rHand.Palm.position;
                _rightVHand.palmRot = _rHand.Palm.rotation;
                VectorHandJointPositions(_rightVHand, _rHand.GetFingerPositions());
                _rightVHand.Decode(_rLeap);
                _hands.Add(_rLeap);
            }

            // With no plausible hand, the frame gets an empty list rather than null.
            frame.Hands = _hands;
        }

        /// <summary>
        /// Converts the Leap Tracked Hand data into the VectorHand data.
        /// </summary>
        /// <param name="vHand"> Reference to the corrosponding hand.</param>
        /// <param name="joints"> Vector3 List of finger joints.</param>
        private void VectorHandJointPositions(VectorHand vHand, List<Vector3> joints)
        {
            // Assumes 25 joints, five per finger for five fingers, in the order VectorHand
            // expects. Each joint is converted to palm-local space from the palm pose, so palmPos
            // and palmRot must be set first.
            for (int i = 0; i < 5 * 5; i++)
            {
                vHand.jointPositions[i] = VectorHand.ToLocal(joints[i], vHand.palmPos, vHand.palmRot);
            }
        }

        /// <summary>
        /// Gets the current Leap Frame.
        /// </summary>
        public override Frame CurrentFrame
        {
            get {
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
        #endregion
    }
}
