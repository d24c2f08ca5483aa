using MellaRix.Networking;
using MellaRix.Selection;
using MellaRix.VRInput;
using Leap.Unity;
using UnityEngine;

namespace MellaRix.Interaction
{
    /// <summary>
    /// Class that handles the pinch effect of the hands. (colorizing hand)
    /// </summary>
    public class PinchVisualizer : MonoBehaviour
    {
        public Color pinchColor = new Color32(32, 62, 206, 108);
        public Material pinchMaterial;
        public CCPinchDetector _pinchDetector;

        private Color lerpColor;
        private Chirality _chirality;
        private VRInputType _inputType;
        private HandColorizable _handColorizable;

        protected void Start()
        {
            _chirality = (Chirality)GetComponent<SkeletalHand>().Handedness;
            _inputType = (_chirality == Chirality.Left) ? VRInputType.LeftPinch : VRInputType.RightPinch;
            _handColorizable = GetComponent<HandColorizable>();
            lerpColor = pinchColor;
        }

        protected void Update()
        {

            // Does nothing until a local network user exists, so no colors are applied before
            // that.
            if (NetworkUserManager.Instance.LocalUser == null)
            {
                return;
            }

            if (RemoteSelection.Instance.CanRemoteSelect(_chirality) && VRInputSystem.GetBool(_inputType))
            {
                // The grace shrinks as the pinch distance grows, e.g. distance 0.05 gives 1.3
                // minus 0.85, which is 0.45, and it never drops below 0.15.
                float detachDistance = 1.3f - (_pinchDetector.Distance * 17.0f);
                detachDistance = Mathf.Max(detachDistance, 0.15f);
                PinchLimitStage(detachDistance);
            }
            else
            {
                // Without a remote-selectable pinch, a near-zero value is used.
                PinchLimitStage(0.01f);
            }
        }

        /// <summary>
        /// Sets the correct pinching grace. Should detach the pinch-visu before it gets too far away from the hand/tool
        /// </summary>
        /// <param name="distance">Some value between 0 and 2.0, define the effect of the ray correctly</param>
        private void PinchLimitStage(float distance)
        {
            LerpBoneToColor(distance);
        }

        private void LerpBoneToColor(float distance)
        {
            // Colors the first two fingers from bone index 3.
            _handColorizable.BoneLerpToColor(0, 3, lerpColor, distance);
            _handColorizable.BoneLerpToColor(1, 3, lerpColor, distance);
        }


    }
}
