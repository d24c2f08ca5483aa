// Stand-in for Unity's XR modules and packages (UnityEngine.XR, XR Plugin Management, OpenXR loader, XR
// Interaction Toolkit controllers/rig, SpatialTracking/Legacy Input Helpers pose providers) (no headset
// here): no device is ever found, no loader starts, XR stays disabled; controller and rig components hold
// their state and run the update hooks their subclasses override.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR
{
    public enum XRNode { LeftEye, RightEye, CenterEye, Head, LeftHand, RightHand, GameController, TrackingReference, HardwareTracker }

    [Flags]
    public enum InputDeviceCharacteristics : uint { None = 0, HeadMounted = 1, Camera = 2, HeldInHand = 4, HandTracking = 8, EyeTracking = 16, TrackedDevice = 32, Controller = 64, TrackingReference = 128, Left = 256, Right = 512, Simulated6DOF = 1024 }

    [Flags]
    public enum TrackingOriginModeFlags { Unknown = 0, Device = 1, Floor = 2, TrackingReference = 4, Unbounded = 8 }

    /// <summary>Names a feature of a device with its value type.</summary>
    public struct InputFeatureUsage<T>
    {
        public InputFeatureUsage(string usageName) { name = usageName; }

        public string name { get; }
    }

    /// <summary>The common device features.</summary>
    public static class CommonUsages
    {
        public static readonly InputFeatureUsage<bool> userPresence = new InputFeatureUsage<bool>("UserPresence");
        public static readonly InputFeatureUsage<float> trigger = new InputFeatureUsage<float>("Trigger");
        public static readonly InputFeatureUsage<float> grip = new InputFeatureUsage<float>("Grip");
        public static readonly InputFeatureUsage<Vector2> primary2DAxis = new InputFeatureUsage<Vector2>("Primary2DAxis");
    }

    /// <summary>A device handle; the default one (the only kind here) is not valid and has no features.</summary>
    public struct InputDevice : IEquatable<InputDevice>
    {
        private ulong _id;

        public bool isValid => false;
        public string manufacturer => "";

        public bool TryGetFeatureValue(InputFeatureUsage<bool> usage, out bool value) => Fail(out value);
        public bool TryGetFeatureValue(InputFeatureUsage<float> usage, out float value) => Fail(out value);
        public bool TryGetFeatureValue(InputFeatureUsage<Vector2> usage, out Vector2 value) => Fail(out value);

        public bool Equals(InputDevice other) => _id == other._id;
        public override bool Equals(object obj) => obj is InputDevice d && Equals(d);
        public override int GetHashCode() => _id.GetHashCode();
        public static bool operator ==(InputDevice a, InputDevice b) => a.Equals(b);
        public static bool operator !=(InputDevice a, InputDevice b) => !a.Equals(b);

        private static bool Fail<T>(out T value)
        {
            value = default;
            return false;
        }
    }

    /// <summary>Device lookup: there are no devices.</summary>
    public static class InputDevices
    {
        public static InputDevice GetDeviceAtXRNode(XRNode node) => default;
        public static void GetDevicesWithCharacteristics(InputDeviceCharacteristics desiredCharacteristics, List<InputDevice> inputDevices) => inputDevices.Clear();
    }

    /// <summary>Node tracking: nothing is tracked (zero pose).</summary>
    public static class InputTracking
    {
        public static Vector3 GetLocalPosition(XRNode node) => Vector3.zero;
    }

    /// <summary>XR display settings: XR is off.</summary>
    public static class XRSettings
    {
        public enum StereoRenderingMode { MultiPass, SinglePass, SinglePassInstanced, SinglePassMultiview }

        public static bool enabled { get => false; set { } }
        public static bool isDeviceActive => false;
        public static StereoRenderingMode stereoRenderingMode => StereoRenderingMode.MultiPass;
    }
}

namespace UnityEngine.XR.Management
{
    /// <summary>Base of XR loaders: this one never initializes or starts (no runtime here).</summary>
    public abstract class XRLoader : ScriptableObject
    {
        public virtual bool Initialize() => false;
        public virtual bool Start() => false;
        public virtual bool Stop() => true;
        public virtual bool Deinitialize() => true;
    }

    /// <summary>The loader manager: no loader is active.</summary>
    public sealed class XRManagerSettings : ScriptableObject
    {
        public XRLoader activeLoader => null;
    }

    /// <summary>The project's XR settings: one manager with no active loader.</summary>
    public sealed class XRGeneralSettings : ScriptableObject
    {
        private static XRGeneralSettings _instance;

        public static XRGeneralSettings Instance => _instance ?? (_instance = CreateInstance<XRGeneralSettings>());

        private XRManagerSettings _manager;

        public XRManagerSettings Manager { get => _manager ?? (_manager = CreateInstance<XRManagerSettings>()); set => _manager = value; }
        public XRManagerSettings AssignedSettings => Manager;
    }
}

namespace UnityEngine.XR.OpenXR
{
    /// <summary>The OpenXR loader (no OpenXR runtime here: it does not initialize).</summary>
    public class OpenXRLoader : Management.XRLoader
    {
    }
}

namespace UnityEngine.SpatialTracking
{
    [Flags]
    public enum PoseDataFlags { NoData = 0, Position = 1, Rotation = 2 }
}

namespace UnityEngine.Experimental.XR.Interaction
{
    using UnityEngine.SpatialTracking;

    /// <summary>Base of pose providers that a tracked pose driver reads.</summary>
    public abstract class BasePoseProvider : MonoBehaviour
    {
        public virtual PoseDataFlags GetPoseFromProvider(out Pose output)
        {
            output = default;
            return PoseDataFlags.NoData;
        }
    }
}

namespace UnityEngine.XR.Interaction.Toolkit
{
    /// <summary>State of one interaction (select, activate, UI press).</summary>
    public struct InteractionState
    {
        public bool active;
        public bool activatedThisFrame;
        public bool deactivatedThisFrame;

        public void ResetFrameDependent()
        {
            activatedThisFrame = false;
            deactivatedThisFrame = false;
        }
    }

    /// <summary>A controller's pose and interaction states for one frame.</summary>
    public class XRControllerState
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public InteractionState selectInteractionState;
        public InteractionState activateInteractionState;
        public InteractionState uiPressInteractionState;

        public void ResetFrameDependentStates()
        {
            selectInteractionState.ResetFrameDependent();
            activateInteractionState.ResetFrameDependent();
            uiPressInteractionState.ResetFrameDependent();
        }
    }

    /// <summary>Base of controllers: each frame the subclass fills the state, whose pose moves this transform.</summary>
    public abstract class XRBaseController : MonoBehaviour
    {
        public XRControllerState currentControllerState { get; set; } = new XRControllerState();
        public bool enableInputTracking { get; set; } = true;
        public bool enableInputActions { get; set; } = true;

        protected virtual void UpdateTrackingInput(XRControllerState controllerState) { }
        protected virtual void UpdateInput(XRControllerState controllerState) { }

        protected virtual void Update() => UpdateController();

        /// <summary>Reads input into the state and applies the pose to the local transform.</summary>
        protected void UpdateController()
        {
            var state = currentControllerState;
            if (enableInputTracking)
            {
                // Applied only when the subclass wrote a pose (no pose data leaves the transform as it is).
                var position = state.position;
                var rotation = state.rotation;
                UpdateTrackingInput(state);
                if (state.position != position || state.rotation != rotation)
                {
                    transform.localPosition = state.position;
                    transform.localRotation = state.rotation;
                }
            }
            if (enableInputActions)
            {
                UpdateInput(state);
            }
        }
    }

    /// <summary>The XR rig: camera, its floor offset object and tracking origin mode.</summary>
    public class XRRig : MonoBehaviour
    {
        public GameObject cameraGameObject { get; set; }
        public GameObject cameraFloorOffsetObject { get; set; }
        public TrackingOriginModeFlags trackingOriginMode { get; set; } = TrackingOriginModeFlags.Floor;
    }
}
