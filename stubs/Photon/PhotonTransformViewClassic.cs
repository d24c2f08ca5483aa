// Stand-in for Photon PUN's PhotonTransformViewClassic (Photon's cloud is not rebuilt): the transform observer and
// the position/rotation models and controls that the app names. With no remote client here, nothing is ever read.
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Settings of position synchronisation.</summary>
    public class PhotonTransformViewPositionModel
    {
        public bool SynchronizeEnabled;
    }

    /// <summary>Settings of rotation synchronisation.</summary>
    public class PhotonTransformViewRotationModel
    {
        public bool SynchronizeEnabled;
        public float InterpolateRotateTowardsSpeed = 180;
    }

    /// <summary>Writes the position, or reads the received one.</summary>
    public class PhotonTransformViewPositionControl
    {
        private readonly PhotonTransformViewPositionModel _model;
        private Vector3 _networkPosition;
        private bool _received;

        public PhotonTransformViewPositionControl(PhotonTransformViewPositionModel model)
        {
            _model = model;
        }

        /// <summary>The received position, or the current one before anything was received.</summary>
        public Vector3 UpdatePosition(Vector3 currentPosition)
        {
            return _received ? _networkPosition : currentPosition;
        }

        public void OnPhotonSerializeView(Vector3 currentPosition, PhotonStream stream, PhotonMessageInfo info)
        {
            if (!_model.SynchronizeEnabled)
                return;
            if (stream.IsWriting)
            {
                stream.SendNext(currentPosition);
                return;
            }

            _networkPosition = (Vector3)stream.ReceiveNext();
            _received = true;
        }
    }

    /// <summary>Writes the rotation, or turns towards the received one.</summary>
    public class PhotonTransformViewRotationControl
    {
        private readonly PhotonTransformViewRotationModel _model;
        private Quaternion _networkRotation;
        private bool _received;

        public PhotonTransformViewRotationControl(PhotonTransformViewRotationModel model)
        {
            _model = model;
        }

        /// <summary>The current rotation turned towards the received one by the model's speed.</summary>
        public Quaternion GetRotation(Quaternion currentRotation)
        {
            return _received
                ? Quaternion.RotateTowards(currentRotation, _networkRotation, _model.InterpolateRotateTowardsSpeed * Time.deltaTime)
                : currentRotation;
        }

        public void OnPhotonSerializeView(Quaternion currentRotation, PhotonStream stream, PhotonMessageInfo info)
        {
            if (!_model.SynchronizeEnabled)
                return;
            if (stream.IsWriting)
            {
                stream.SendNext(currentRotation);
                return;
            }

            _networkRotation = (Quaternion)stream.ReceiveNext();
            _received = true;
        }
    }

    /// <summary>Synchronises the local position and rotation of its GameObject.</summary>
    public class PhotonTransformViewClassic : MonoBehaviour, IPunObservable
    {
    }
}
