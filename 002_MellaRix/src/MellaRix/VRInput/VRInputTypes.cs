using UnityEngine;

namespace MellaRix.VRInput
{
    /// <summary>The inputs that <see cref="VRInputSystem"/> answers through its processors.</summary>
    public enum VRInputType
    {
        LeftPinch,
        RightPinch,
        LeftPinchEnabled,
        RightPinchEnabled,
        LeftPinchColliderActive,
        RightPinchColliderActive,
        LeftTrigger,
        RightTrigger,
        LeapLeftPinch,
        LeapRightPinch
    }

    /// <summary>The kind of device that currently drives the hands.</summary>
    public enum InputDeviceType
    {
        None,
        HandTracking,
        XRController
    }

    /// <summary>Answers one input, as a bool or as a vector.</summary>
    public interface IInputProcessor
    {
        bool GetBool();

        Vector3 GetVector();
    }

    /// <summary>A processor that <see cref="VRInputSystem"/> updates once a frame.</summary>
    public interface IUpdatableProcessor
    {
        void Update();
    }
}
