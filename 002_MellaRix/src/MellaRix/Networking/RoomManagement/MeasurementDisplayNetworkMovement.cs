/*
 * Shares the measurement label's transform over Photon; Start lets MeasurementDisplay move the
 * label itself only on the client that owns its PhotonView, leaving the synced transform to place
 * it elsewhere.
 */
using Photon.Pun;
using MellaRix.Measurement;
using UnityEngine;

namespace MellaRix.Networking.RoomManagement
{
    [RequireComponent(typeof(PhotonView), typeof(MeasurementDisplay))]
    public class MeasurementDisplayNetworkMovement : PhotonTransformViewClassic
    {
        PhotonView _photonView;
        MeasurementDisplay _measurementDisplay;

        private void Start()
        {
            _photonView = GetComponent<PhotonView>();
            _measurementDisplay = GetComponent<MeasurementDisplay>();
            _measurementDisplay.AllowUpdatingTransforms = _photonView.IsMine;
        }
    }
}
