using MellaRix.VRInput;
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    /// <summary>
    /// Free teleport: while it is on, a curved ray from the right hand shows where the user would
    /// land (the <see cref="TeleportPoint"/> marker). A pinch holds the landing point; releasing
    /// the pinch teleports the user there through the manager's physical teleport.
    /// </summary>
    public class FreeTeleport : MonoBehaviour
    {
        [SerializeField, Tooltip("The marker of the landing point.")]
        private GameObject _teleportPoint;

        [SerializeField, Tooltip("The ray from the right hand.")]
        private TeleportRay _teleportRay;

        private TeleportToolManager _manager;
        private bool _pinching;

        /// <summary>The marker of the landing point; active while the ray lands on a floor.</summary>
        public GameObject TeleportPoint
        {
            get { return _teleportPoint; }
            set { _teleportPoint = value; }
        }

        /// <summary>True while free teleport is switched on.</summary>
        public bool IsUsed { get; private set; }

        /// <summary>Must be called before use.</summary>
        public void Initialize(TeleportToolManager manager)
        {
            _manager = manager;
        }

        /// <summary>Switches free teleport on: the ray and its marker appear.</summary>
        public void SetActive()
        {
            if (_teleportPoint == null)
            {
                _teleportPoint = new GameObject("TeleportPoint");
                _teleportPoint.transform.SetParent(transform, false);
                _teleportPoint.SetActive(false);
            }
            if (_teleportRay == null)
            {
                GameObject rayObject = new GameObject("TeleportRay", typeof(LineRenderer));
                rayObject.transform.SetParent(transform, false);
                _teleportRay = rayObject.AddComponent<TeleportRay>();
            }

            IsUsed = true;
            _pinching = false;
            _teleportRay.UpdateTeleportPosition = true;
            _teleportRay.gameObject.SetActive(true);
        }

        /// <summary>Switches free teleport off and hides the ray and marker.</summary>
        public void SetDeactive()
        {
            IsUsed = false;
            _pinching = false;
            if (_teleportRay != null) _teleportRay.gameObject.SetActive(false);
            if (_teleportPoint != null) _teleportPoint.SetActive(false);
        }

        /// <summary>Drops a held landing point when the scene is cleared.</summary>
        public void ClearEnvironment()
        {
            _pinching = false;
            if (_teleportRay != null) _teleportRay.UpdateTeleportPosition = true;
            if (_teleportPoint != null) _teleportPoint.SetActive(false);
        }

        private void Update()
        {
            if (!IsUsed || _teleportRay == null) return;

            bool pinch = VRInputSystem.GetBool(VRInputType.RightPinch);
            if (!_pinching && pinch && VRInputSystem.GetBool(VRInputType.RightPinchEnabled))
            {
                // The landing point is held while the pinch lasts.
                _pinching = true;
                _teleportRay.UpdateTeleportPosition = false;
            }
            else if (_pinching && !pinch)
            {
                _pinching = false;
                _teleportRay.UpdateTeleportPosition = true;
                if (_teleportPoint != null && _teleportPoint.activeSelf && _manager != null)
                    _manager.OnPhysicalTeleport.Invoke(_teleportPoint.transform.position, Quaternion.identity);
            }
        }
    }
}
