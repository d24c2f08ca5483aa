/*
 * Decides whether a pinch by one hand may count, on top of the raw pinch state read through
 * VRInputSystem. A pinch counts only after the hand has been seen open since becoming tracked.
 * Unless a permitted pinch is already under way, it also requires the pinch point to lie near the
 * camera's forward axis and away from a visible hand menu, with the hand not facing the camera.
 * The constructor registers the processor, so VRInputSystem runs Update each frame. Update keeps
 * the open flag and the latched pinch state that GetBool reads.
 */
using Leap;
using Leap.Unity;
using UnityEngine;
using MellaRix.UI;
using MellaRix.Utilities;

namespace MellaRix.VRInput {
	internal class PinchEnabledProcessor : IUpdatableProcessor, IInputProcessor {
		protected Chirality _chirality;
		protected VRInputType _inputKey;

		protected HandMenuManager _handUI;
		
		// Note: These values are from Leap Motion
		private const float DOWN_LIMIT = 35f; // From previous experiences
		private const float UP_LIMIT = 60f; // From previous experiences
		/// <summary>
		/// Compared with a squared distance, so the menu radius is 0.2 units, since 0.2² = 0.04.
		/// </summary>
		private const float HANDMENU_LIMIT = 0.04f; // squared distance limit from the hand menu
		
		private bool _openedSinceTracked = false;
		private bool _validPinchActive = false;

		private const float ATTENTIVE_TIME = 0.2f;
		
		public PinchEnabledProcessor(Chirality chirality) {
			_chirality = chirality;
			_inputKey = (chirality == Chirality.Left) ? VRInputType.LeftPinch : VRInputType.RightPinch;
			
			_handUI = Singleton<HandMenuManager>.Instance;
		
			VRInputSystem.Instance.RegisterUpdatableProcessor(this);
		}
		
		public bool GetBool() {
			Hand leftHand = CurrentTrackedDataProvider.GetHand(_chirality);
			Vector3 pinchPosition = VRInputSystem.GetVector(_inputKey);
			
			return IsHandVisible(leftHand) && _openedSinceTracked && (
				_validPinchActive || !(
					CameraRestriction(pinchPosition) ||
					HandUIRestriction(pinchPosition) ||
					IsHandFacingCamera(leftHand) 
					));
		}
	
		public virtual Vector3 GetVector() {
			throw new InputValueTypeNotSupportedException("PinchEnabled", "Vector");
		}
		
		public void Update() {
			Hand leftHand = CurrentTrackedDataProvider.GetHand(_chirality);
			// Losing the hand clears the open flag. It is set again only when the hand shows a
			// PinchDistance above 40, the raw value PinchStateProcessor treats as millimetres,
			// while not uncertain.
			if (leftHand == null) {
				_openedSinceTracked = false;
			} else if (!_openedSinceTracked && leftHand.PinchDistance > 40f && !IsUncertain(leftHand)) {
				_openedSinceTracked = true;
			}
			
			bool enabled = GetBool();
			bool pinchRaw = VRInputSystem.GetBool((_chirality == Chirality.Left) ? VRInputType.LeftPinch : VRInputType.RightPinch);

			// prevent short pinch after tracked
			if (pinchRaw && !enabled) {
				// A raw pinch that is not enabled forces the hand to open again before any later
				// pinch can count.
				_openedSinceTracked = false;
			}
			
			// Latched so that a permitted pinch stays enabled even if it then moves into a
			// restricted position.
			_validPinchActive = enabled && pinchRaw;
		}

		private bool IsHandFacingCamera(Hand hand) {
			return LeapUtilities.IsFacing(hand, Singleton<MainCamera<VRCamera>>.Instance.Camera.transform, 0.8f);
		}

		private bool IsUncertain(Hand hand) {
			return hand.TimeVisible < ATTENTIVE_TIME && hand.Confidence < 0.5f;
		}

		private bool IsHandVisible(Hand hand) {
			return hand != null;
		}

		private bool CameraRestriction(Vector3 pinchPosition) {
			// Restriction based on camera
			Transform camera = Singleton<MainCamera<VRCamera>>.Instance.Camera.transform;
			
			var angleWithRespectToCamera = Vector3.Angle(pinchPosition - camera.position, camera.forward);  
			var cameraRestriction = angleWithRespectToCamera > DOWN_LIMIT && angleWithRespectToCamera < (360 - UP_LIMIT);

			return cameraRestriction;
		}

		private bool HandUIRestriction(Vector3 pinchPosition) {
			// Restriction based on other UI elements
			bool handUIRestriction = false;
			if (_handUI != null && _handUI.IsVisible) {
				handUIRestriction = (_handUI.transform.position - pinchPosition).sqrMagnitude <= HANDMENU_LIMIT;
			} 

			return handUIRestriction;
		}
	}
}
