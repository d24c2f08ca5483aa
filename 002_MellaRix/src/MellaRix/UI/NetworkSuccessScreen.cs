using TMPro;
using UnityEngine;
using MellaRix.Networking;

namespace MellaRix.UI
{
    /// <summary>
    /// Last screen shown to the user indicating he has successfully joined a room.
    /// </summary>
    public class NetworkSuccessScreen : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _usernameText;

        [SerializeField]
        private TextMeshProUGUI _roomCodeText;

        private void OnEnable() {
            // Both managers must already have a local user and a room code when this screen is
            // enabled.
            _usernameText.text = NetworkUserManager.Instance.LocalUser.Name;
            _roomCodeText.text = NetworkManager.Instance.RoomCode;
        }
    }
}
