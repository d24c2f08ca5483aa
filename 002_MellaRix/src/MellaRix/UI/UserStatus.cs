/*
 * Floats a tag above one user's voice character, turns it to face the active camera every frame,
 * and passes show and hide calls on to its name, speaker and percentile parts. Initialize must run
 * first; until then Update does nothing. The name is drawn in ColorUser while the user's actor
 * number equals the admin ID.
 */
using MellaRix.Networking;
using MellaRix.Rendering;
using MellaRix.Tools;
using TMPro;
using UnityEngine;

namespace MellaRix.UI
{
    public class UserStatus : MonoBehaviour
    {
        [SerializeField]
        private TextStatus _usernameStatus;

        [SerializeField]
        private PercentileStatus _percentileStatus;

        [SerializeField]
        private Status _speakerStatus;

        private IUser _user;

        public Color ColorUser;
        public Color DefaultColor;


        private void ChangeAdminColor()
        {
            if (_user == null)
            {
                return;
            }

            // This is checked every frame, so a change of admin recolours the label without any
            // event.
            if (_user.ActorNumber == WorkPermissionManager.Instance.AdminID)
            {
                _usernameStatus.Text.faceColor = ColorUser;
            }
            else
            {
                _usernameStatus.Text.faceColor = DefaultColor;
            }
        }
        private void Update()
        {
            if (_user != null)
            {
                UpdateTransformation();
                ChangeAdminColor();
            }
        }

        private void UpdateTransformation()
        {
            // The tag sits 0.3 units above the voice character. After LookAt points the forward
            // axis at the camera, the 180 degree turn about the local up axis flips it to face
            // away, so world-space text reads the right way round.
            this.transform.position = _user.VoiceCharacter.transform.position + Vector3.up * 0.3f;
            this.transform.LookAt(CameraManager.Instance.Active.transform);
            this.transform.rotation *= Quaternion.Euler(Vector3.up * 180);
        }

        public void Initialize(IUser user)
        {
            _user = user;
            _usernameStatus.SetText(_user.Name);
            // The local user's own name starts hidden, though ShowUsername can still reveal it.
            if (_user.IsLocal)
            {
                _usernameStatus.Deactivate();
            }
            else
            {
                _usernameStatus.Activate();
            }
            _percentileStatus.Deactivate();
            _speakerStatus.Deactivate();
        }

        public void ShowUsername()
        {
            // The text is refreshed only when a user is set, so a call before Initialize shows
            // whatever text the label already had.
            if (_user != null)
            {
                _usernameStatus.SetText(_user.Name);
            }
            _usernameStatus.Activate();
        }



        public void HideUsername()
        {
            _usernameStatus.Deactivate();
        }

        public void ShowSpeaker()
        {
            _speakerStatus.Activate();
        }

        public void HideSpeaker()
        {
            _speakerStatus.Deactivate();
        }

        public void ShowPercentileIcon(string humanModel)
        {
            _percentileStatus.EnablePercentile(humanModel);
        }

        public void ShowHeight(float height)
        {
            _percentileStatus.ShowHeight(height);
        }

        public void HidePercentile()
        {
            _percentileStatus.Deactivate();
        }
    }
}
