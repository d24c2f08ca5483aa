using UnityEngine;
using MellaRix.Utilities;
using UnityEngine.XR.Interaction.Toolkit;

namespace MellaRix
{
    /// <summary>
    /// A scene's main camera of one kind (headset, desktop, screenshot), reached as
    /// Singleton&lt;MainCamera&lt;T&gt;&gt;.Instance or MainCamera&lt;T&gt;.Instance.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public abstract class MainCamera<T> : Singleton<MainCamera<T>>, ICamera where T : MainCamera<T>
    {
        private Camera _camera;

        /// <summary>
        /// The Camera component on this object.
        /// </summary>
        public Camera Camera
        {
            get
            {
                if (_camera == null)
                {
                    _camera = GetComponent<Camera>();
                }
                return _camera;
            }
        }

        /// <summary>
        /// Creates an extra camera for an effect pass that follows this camera's pose.
        /// </summary>
        public virtual Camera CreateEffectCamera(string name)
        {
            var effectCamera = new GameObject(name + " (Created for " + gameObject.name + ")", typeof(Camera), typeof(FollowBehaviour));
            effectCamera.GetComponent<FollowBehaviour>().SetTarget(transform);
            var created = effectCamera.GetComponent<Camera>();
            created.fieldOfView = Camera.fieldOfView;
            created.nearClipPlane = Camera.nearClipPlane;
            created.farClipPlane = Camera.farClipPlane;
            return created;
        }
    }

    /// <summary>
    /// The headset's camera (in VR mode the active camera), child of the XR rig.
    /// </summary>
    public class VRCamera : MainCamera<VRCamera>
    {
        /// <summary>
        /// The transform of the XR rig that carries the headset camera (the camera's own transform
        /// when it is not under a rig).
        /// </summary>
        public Transform GetXRRig()
        {
            XRRig rig = GetComponentInParent<XRRig>();
            return rig != null ? rig.transform : transform;
        }
    }

    /// <summary>
    /// The desktop camera (in desktop mode the active camera).
    /// </summary>
    public class PCCamera : MainCamera<PCCamera>
    {
    }
}
