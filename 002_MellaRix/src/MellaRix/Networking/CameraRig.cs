/*
 * For the local user only, copies the pose of the active camera onto MainCamera and of its parent
 * onto CameraParent every frame. The rig therefore mirrors whichever camera CameraManager
 * currently marks active.
 */
using UnityEngine;
using MellaRix.Rendering;

namespace MellaRix.Networking
{
    public class CameraRig : MonoBehaviour
    {
        public Transform MainCamera;
        public Transform CameraParent;
        private IUser _user;

        private void Awake()
        {
            // Assumes an IUser up the hierarchy; Update dereferences it without a null check.
            _user = GetComponentInParent<IUser>();
        }

        private void Update()
        {
            if (_user.IsLocal)
            {
                Transform activeCamTransform = Singleton<CameraManager>.Instance.Active.transform;
                CameraParent.transform.position = activeCamTransform.parent.position;
                CameraParent.transform.rotation = activeCamTransform.parent.rotation;
                MainCamera.transform.position = activeCamTransform.position;
                MainCamera.transform.rotation = activeCamTransform.rotation;
            }
        }
    }
}
