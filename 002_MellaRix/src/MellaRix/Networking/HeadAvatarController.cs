/*
 * Drives a head-and-body avatar: Initialize makes it follow the user's main camera and colors the
 * neck and plexo accents with the user's color. Update and FixedUpdate both keep the body upright
 * under the head.
 */
using MellaRix.Utilities;

using UnityEngine;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(FollowBehaviour))]
    public class HeadAvatarController : AbstractAvatarController
    {
        private IUser _user;
        private FollowBehaviour _followBehaviour;

        [Header("Body Parts")]
        public GameObject Head;
        public GameObject Body;

        [Header("Accent Parts")]
        public MeshRenderer Neck;
        public MeshRenderer Plexo;

        public override void Initialize(IUser user)
        {
            _user = user;
            InitializeFollowBehaviour();
            InitializeColors();
        }

        private void InitializeFollowBehaviour()
        {
            _followBehaviour = GetComponent<FollowBehaviour>();
            _followBehaviour.SetTarget(_user.CameraRig.MainCamera);
        }

        private void InitializeColors()
        {
            Neck.material.color = _user.Color;
            Plexo.material.color = _user.Color;
        }

        private void FixedUpdate()
        {
            // Otherwise the body rotates on the other users when the user turns his head
            Body.transform.eulerAngles = new Vector3(0f, Head.transform.eulerAngles.y, 0f);
        }

        private void Update()
        {
            // Copies only the head's yaw, so head angles (30, 90, 10) give the body (0, 90, 0);
            // nodding or tilting never tips the body.
            Body.transform.eulerAngles = new Vector3(0f, Head.transform.eulerAngles.y, 0f);
        }
    }
}
