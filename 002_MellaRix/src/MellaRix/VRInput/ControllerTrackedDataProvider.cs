/*
 * Turns two ControllerHand components into Leap hand data, so the class acts as a LeapProvider
 * without a Leap device. On each fill, every tracked side has its palm pose and 25 joint positions
 * copied into a VectorHand. That VectorHand is decoded into a reused Hand, which is added to the
 * frame's hand list, while an untracked side is left out. An update frame is built and dispatched
 * just before each render, and a fixed frame on each FixedUpdate. These two frames are what
 * CurrentFrame and CurrentFixedFrame return.
 */
using System.Collections.Generic;
using MellaRix.VRInput.HandData;
using Leap;
using Leap.Unity;
using Leap.Unity.Encoding;
using UnityEngine;
using Hand = Leap.Hand;
using Fingers = MellaRix.Interactions.FingersType;

namespace MellaRix.VRInput {
	public class ControllerTrackedDataProvider : LeapProvider {

        //Internal managers
		protected Frame _updateFrame = new Frame();
        protected Frame _fixedFrame = new Frame();
        /// <summary>
        /// Cleared at the start of each fill, then refilled with at most the two reused Hand
        /// objects below.
        /// </summary>
        private List<Hand> _hands = new List<Hand>();
        private VectorHand _leftVHand = new VectorHand();
        private VectorHand _rightVHand = new VectorHand();
        /// <summary>
        /// Created in Awake and decoded into again on every fill instead of being reallocated.
        /// </summary>
        private Hand _leftHand;
        private Hand _rightHand;
        
        /// <summary>
        /// Per-finger step along z. Finger n's metacarpal entry is the thumb metacarpal position
        /// plus n times this step, so the ring finger (n = 3) gets +0.024.
        /// </summary>
        private Vector3 _metaCarpalOffset = new Vector3(0, 0, 0.008f);  // converting to meters for joint positions

        [Header("Left")]
        public ControllerHand HandLeft;
        
        [Header("Right")]
        public ControllerHand HandRight;

        void Awake () {
            _leftHand = new Hand();
            _rightHand = new Hand();
        }
        
        /// <summary>
        /// Subscribing in OnEnable and removing in OnDisable ties the callback to the component's
        /// enabled state, so a disabled provider dispatches no update frames.
        /// </summary>
        void OnEnable () {
            Application.onBeforeRender += ApplicationOnBeforeRender;
        }

        void OnDisable () {
            Application.onBeforeRender -= ApplicationOnBeforeRender;
        }

        // Fake leap motion threading
        void ApplicationOnBeforeRender () {
            
            // Building the frame in onBeforeRender picks up controller poses as late as possible
            // before drawing.
            FillLeapFrameWithControllerData(-1f, _updateFrame);

            DispatchUpdateFrameEvent(_updateFrame);
        }
        /// <summary>
        /// The physics-step counterpart, which fills and dispatches the separate fixed frame.
        /// </summary>
        void FixedUpdate () {
            FillLeapFrameWithControllerData(-1f, _fixedFrame);

            DispatchFixedFrameEvent(_fixedFrame);
        }

		private void FillLeapFrameWithControllerData(float frameTime, Frame leapFrame) {
            _hands.Clear();

            // The left side is added first, so when both hands are tracked the list reads left,
            // then right.
            if (FillLeapHandFromController(true, frameTime, ref _leftVHand)) {
                _leftVHand.Decode(_leftHand);

                _hands.Add(_leftHand);
            }

            if (FillLeapHandFromController(false, frameTime, ref _rightVHand)) {
                _rightVHand.Decode(_rightHand);

                _hands.Add(_rightHand);
            }

            leapFrame.Hands = _hands;
        }

        /// <summary>
        /// Writes the left hand's palm pose and joints into vHand, using five entries per finger
        /// with finger n at indices 5n to 5n+4. It requires HandLeft to be assigned and
        /// vHand.jointPositions to hold at least 25 entries.
        /// </summary>
        private void LeftHardcodedController(VectorHand vHand) {
			vHand.palmPos = HandLeft.PalmPos;
			vHand.palmRot = HandLeft.PalmRot;
			
			// Thumb
			vHand.jointPositions[0] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 0;
			// Entries 0 and 1 both hold the thumb metacarpal position. The thumb has no
			// intermediate entry, so its distal and tip positions follow at 3 and 4.
			vHand.jointPositions[1] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Metacarpal);
			vHand.jointPositions[2] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Proximal);
			vHand.jointPositions[3] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Distal);
			vHand.jointPositions[4] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Tip);

			// Index
			vHand.jointPositions[5] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 1;
			vHand.jointPositions[6] = HandLeft.GetJointPosition(Fingers.Index, Joints.Proximal);
			vHand.jointPositions[7] = HandLeft.GetJointPosition(Fingers.Index, Joints.Intermediate);
			vHand.jointPositions[8] = HandLeft.GetJointPosition(Fingers.Index, Joints.Distal);
			vHand.jointPositions[9] = HandLeft.GetJointPosition(Fingers.Index, Joints.Tip);

			// Middle
			vHand.jointPositions[10] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 2;
			vHand.jointPositions[11] = HandLeft.GetJointPosition(Fingers.Middle, Joints.Proximal);
			vHand.jointPositions[12] = HandLeft.GetJointPosition(Fingers.Middle, Joints.Intermediate);
			vHand.jointPositions[13] = HandLeft.GetJointPosition(Fingers.Middle, Joints.Distal);
			vHand.jointPositions[14] = HandLeft.GetJointPosition(Fingers.Middle, Joints.Tip);

			// Ring
			vHand.jointPositions[15] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 3;
			vHand.jointPositions[16] = HandLeft.GetJointPosition(Fingers.Ring, Joints.Proximal);
			vHand.jointPositions[17] = HandLeft.GetJointPosition(Fingers.Ring, Joints.Intermediate);
			vHand.jointPositions[18] = HandLeft.GetJointPosition(Fingers.Ring, Joints.Distal);
			vHand.jointPositions[19] = HandLeft.GetJointPosition(Fingers.Ring, Joints.Tip);

			// Pinky
			vHand.jointPositions[20] = HandLeft.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 4;
			vHand.jointPositions[21] = HandLeft.GetJointPosition(Fingers.Pinky, Joints.Proximal);
			vHand.jointPositions[22] = HandLeft.GetJointPosition(Fingers.Pinky, Joints.Intermediate);
			vHand.jointPositions[23] = HandLeft.GetJointPosition(Fingers.Pinky, Joints.Distal);
			vHand.jointPositions[24] = HandLeft.GetJointPosition(Fingers.Pinky, Joints.Tip);
		}
		
        /// <summary>
        /// Mirrors LeftHardcodedController but reads HandRight, so the two must change together if
        /// the joint layout changes.
        /// </summary>
        private void RightHardcodedController(VectorHand vHand) {
	        vHand.palmPos = HandRight.PalmPos;
	        vHand.palmRot = HandRight.PalmRot;
			
			// Thumb
			vHand.jointPositions[0] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 0;
			vHand.jointPositions[1] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Metacarpal);
			vHand.jointPositions[2] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Proximal);
			vHand.jointPositions[3] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Distal);
			vHand.jointPositions[4] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Tip);

			// Index
			vHand.jointPositions[5] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 1;
			vHand.jointPositions[6] = HandRight.GetJointPosition(Fingers.Index, Joints.Proximal);
			vHand.jointPositions[7] = HandRight.GetJointPosition(Fingers.Index, Joints.Intermediate);
			vHand.jointPositions[8] = HandRight.GetJointPosition(Fingers.Index, Joints.Distal);
			vHand.jointPositions[9] = HandRight.GetJointPosition(Fingers.Index, Joints.Tip);

			// Middle
			vHand.jointPositions[10] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 2;
			vHand.jointPositions[11] = HandRight.GetJointPosition(Fingers.Middle, Joints.Proximal);
			vHand.jointPositions[12] = HandRight.GetJointPosition(Fingers.Middle, Joints.Intermediate);
			vHand.jointPositions[13] = HandRight.GetJointPosition(Fingers.Middle, Joints.Distal);
			vHand.jointPositions[14] = HandRight.GetJointPosition(Fingers.Middle, Joints.Tip);

			// Ring
			vHand.jointPositions[15] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 3;
			vHand.jointPositions[16] = HandRight.GetJointPosition(Fingers.Ring, Joints.Proximal);
			vHand.jointPositions[17] = HandRight.GetJointPosition(Fingers.Ring, Joints.Intermediate);
			vHand.jointPositions[18] = HandRight.GetJointPosition(Fingers.Ring, Joints.Distal);
			vHand.jointPositions[19] = HandRight.GetJointPosition(Fingers.Ring, Joints.Tip);

			// Pinky
			vHand.jointPositions[20] = HandRight.GetJointPosition(Fingers.Thumb, Joints.Metacarpal) + _metaCarpalOffset * 4;
			vHand.jointPositions[21] = HandRight.GetJointPosition(Fingers.Pinky, Joints.Proximal);
			vHand.jointPositions[22] = HandRight.GetJointPosition(Fingers.Pinky, Joints.Intermediate);
			vHand.jointPositions[23] = HandRight.GetJointPosition(Fingers.Pinky, Joints.Distal);
			vHand.jointPositions[24] = HandRight.GetJointPosition(Fingers.Pinky, Joints.Tip);
        }

        /// <summary>
        /// Returns false without touching vHand when that side is not tracked, so the caller
        /// neither decodes nor adds that hand. Otherwise it fills vHand and then sets its side
        /// flag.
        /// </summary>
        private bool FillLeapHandFromController(bool isLeft, float frameTime, ref VectorHand vHand) {
            if (isLeft) {
                if (!HandLeft.IsTracked) {
                    return false;
                }
                LeftHardcodedController(vHand);
            } else {
                if (!HandRight.IsTracked) {
                    return false;
                }
                RightHardcodedController(vHand);
            }

            // Set on every successful fill because the same VectorHand for each side is decoded
            // every frame.
            vHand.isLeft = isLeft;

            return true;
        }

        /// <summary>
        /// Returns the frame last filled before rendering. Until the first fill, it is the empty
        /// Frame from the field initializer.
        /// </summary>
        public override Frame CurrentFrame {
            get { return _updateFrame; }
        }

        /// <summary>
        /// Returns the frame last filled in FixedUpdate, which starts out empty in the same way.
        /// </summary>
        public override Frame CurrentFixedFrame {
            get { return _fixedFrame; }
        }
    }
}
