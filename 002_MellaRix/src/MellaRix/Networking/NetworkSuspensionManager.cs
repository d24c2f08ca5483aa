using System.Collections.Generic;

namespace MellaRix.Networking
{
    /// <summary>
    /// Holds remote views in group 1 until StartNetworkTransmission moves them back to group 0;
    /// views registered after that are left as they are.
    /// </summary>
    public class NetworkSuspensionManager : Singleton<NetworkSuspensionManager>
    {
        private HashSet<DisablePhotonViewUntilAfterImport> _networkObjects =
            new HashSet<DisablePhotonViewUntilAfterImport>();

        /// <summary>
        /// Stays true once set; nothing in this class turns transmission back off.
        /// </summary>
        private bool _networkTransmissionEnabled = false;
        public bool NetworkTransmissionEnabled => _networkTransmissionEnabled;

        public void Register(DisablePhotonViewUntilAfterImport networkObject)
        {
            _networkObjects.Add(networkObject);

            // Try to disable its network transmission
            if (!_networkTransmissionEnabled)
                StopNetworkTransmission(networkObject.PhotonView);
        }

        public void Unregister(DisablePhotonViewUntilAfterImport networkObject)
        {
            _networkObjects.Remove(networkObject);
        }

        public void StartNetworkTransmission()
        {
            // Re-enable all network communications, and keep track of this state for future registrants
            _networkTransmissionEnabled = true;
            foreach (var networkObject in _networkObjects)
            {
                StartNetworkTransmission(networkObject.PhotonView);
            }
        }

        private void StartNetworkTransmission(Photon.Pun.PhotonView photonView)
        {
            // Set the photon groups back to an enabled state
            if (!photonView.IsMine)
            {
                photonView.Group = 0;
            }
        }
        private void StopNetworkTransmission(Photon.Pun.PhotonView photonView)
        {
            // Set the photon groups to a disabled state
            if (!photonView.IsMine)
            {
                photonView.Group = 1;
            }
        }
    }
}
