/*
 * Acts as a pinch detector that counts as pinching only when the Leap hand pinch and the trigger
 * on the same side both read true. It refreshes its state at most once per frame. Position comes
 * from the controller's vector input, while pinch distance and rotation come from the tracked Leap
 * hand when one is present.
 */
using MellaRix.VRInput;
using Leap;
using Leap.Unity;
using UnityEngine;

public class CCPinchDetector : PinchDetector
{

    /// <summary>
    /// True whenever the hand alone pinches, whether or not the trigger is held.
    /// </summary>
    public bool PinchLimitStage { get; private set; }

    public Chirality Chirality;

    protected override void ensureUpToDate()
    {
        // Repeated queries within one frame reuse the values computed on the first call.
        if (Time.frameCount == _lastUpdateFrame)
            return;
        _lastUpdateFrame = Time.frameCount;

        _didChange = false;

        // Any chirality other than Right selects the left-side inputs.
        VRInputType handType = Chirality == Chirality.Right ? VRInputType.LeapRightPinch : VRInputType.LeapLeftPinch;
        VRInputType controllerType = Chirality == Chirality.Right ? VRInputType.RightTrigger : VRInputType.LeftTrigger;

        bool isPinchHand = VRInputSystem.GetBool(handType);
        bool isPinchController = VRInputSystem.GetBool(controllerType);
        Vector3 _pinchPosition = VRInputSystem.GetVector(controllerType);
        // A hand pinch without the trigger, or the trigger without a pinch, does not activate the
        // detector.
        bool currentlyPinching = isPinchHand && isPinchController;

        if (currentlyPinching != IsActive)
        {
            changeState(currentlyPinching);
        }

        PinchLimitStage = isPinchHand;

        _position = _pinchPosition;

        // With no tracked hand, _distance and _rotation keep the values from the last frame that
        // had one.
        Hand _hand = CurrentTrackedDataProvider.GetHand(Chirality);

        if(_hand != null)
        {
            //Leap uses mm, we use m, so we have to convert
            _distance = _hand.PinchDistance * 0.001f;
            _rotation = _hand.Basis.CalculateRotation();
        }

        // The last-value fields are only written while active, so after release they hold the
        // final active frame's values.
        if (IsActive)
        {
            _lastPosition = _position;
            _lastRotation = _rotation;
            _lastDistance = _distance;
            _lastDirection = _direction;
            _lastNormal = _normal;
        }

        if (ControlsTransform)
        {
            this.transform.position = _position;
            this.transform.rotation = _rotation;
        }
    }

}
