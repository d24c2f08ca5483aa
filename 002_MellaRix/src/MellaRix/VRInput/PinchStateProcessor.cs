/*
 * Custom implementation based on Leap API:
 * https://docs.ultraleap.com/api-reference/tracking-api/leapc-reference/class_hand.html#initial
 */

using System.Linq;
using Leap;
using UnityEngine;

namespace MellaRix.VRInput {
	/// <summary>
	/// Tracks one hand's pinch with hysteresis. A pinch starts below 30 mm and ends above 40 mm, so
	/// a distance in between, such as 35 mm, keeps whatever the last call decided.
	/// </summary>
	internal class PinchStateProcessor : IInputProcessor {

		// Pinch distance hysteresis
		private const float RELEASE_DISTANCE = 0.04f;   // meters
		private const float TRIGGER_DISTANCE = 0.03f;   // meters
		private const float MM_TO_M = 0.001f;
		
		private Chirality _chirality;
		private bool _isPinching;

		public PinchStateProcessor(Chirality chirality) {
			_chirality = chirality;
			_isPinching = false;
		}
		// https://github.com/leapmotion/UnityModules/blob/dev_4.3.2/InteractionEngine/Scripts/InteractionBehaviourBase.cs
		// line 634
		public bool GetBool() {
			Hand handData = CurrentTrackedDataProvider.GetHand(_chirality);

			// With no hand the result is false, but _isPinching is kept, so the hysteresis state
			// carries over when the hand returns.
			if (handData == null) {
				return false;
			}
			
			// PinchDistance is scaled by 0.001 so it can be compared with the metre thresholds.
			var pinchDistance = (handData.PinchDistance * MM_TO_M);
						
			// copying this from interactionHand
			if (_isPinching) {
				if (pinchDistance > RELEASE_DISTANCE) {
					_isPinching = false;
				}
			}
			else if (pinchDistance < TRIGGER_DISTANCE) {
				_isPinching = true;
			}

			return _isPinching;
		}

		public Vector3 GetVector() {
			// Reads the pinch position from AnchorManager's hand anchor, independent of the pinch
			// state.
			return AnchorManager.Instance.GetHand(_chirality).Pinch.Position;
		}
	}
}
