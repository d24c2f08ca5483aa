/*
 * Makes an avatar follow a user's camera-rig transform and tints its camera model's emission with
 * the user's color.
 */
using MellaRix.Utilities;

using UnityEngine;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(FollowBehaviour))]
    public class CameraAvatarController : AbstractAvatarController
    {
        private IUser _user;
        private FollowBehaviour _followBehaviour;
        [SerializeField] private MeshRenderer _cameraRenderer;

        public override void Initialize(IUser user)
        {
            _user = user;
            InitializeFollowBehaviour();
            SetColor(user.Color);
        }

        private void InitializeFollowBehaviour()
        {
            _followBehaviour = GetComponent<FollowBehaviour>();
            _followBehaviour.SetTarget(_user.CameraRig.transform);
        }

        private void SetColor(Color color)
        {
            // Sets the emission color on the renderer's fourth material, so the mesh needs at
            // least four material slots.
            _cameraRenderer.materials[3].SetColor("_EmissionColor", color);
        }
    }
}
