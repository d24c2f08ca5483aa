/*
 * Tints every accent joint renderer with the user's color when the avatar is initialized; reading
 * .material gives each renderer its own material instance, so the shared material is not changed.
 */
using UnityEngine;

namespace MellaRix.Networking
{
    public class NetworkHandAccents : AbstractAvatarController
    {
        [SerializeField]
        private MeshRenderer[] AccentJoints;

        private IUser _user;

        public override void Initialize(IUser user)
        {
            _user = user;
            InitializeColors();
        }

        private void InitializeColors()
        {
            foreach (MeshRenderer meshRenderer in AccentJoints)
            {
                meshRenderer.material.color = _user.Color;
            }
        }
    }
}
