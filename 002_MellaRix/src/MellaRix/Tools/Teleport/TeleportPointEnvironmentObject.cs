/*
 * Drives the handles on one teleport point's direction gauge in desktop mode. A click on a handle
 * starts a drag mode, flies the camera to the point or asks the tool manager to delete the point.
 * Update applies each active drag every frame. When the left mouse button is released, Update
 * writes the final position and rotation back into the PointTeleport. The name label is refreshed
 * from the point's change event and from the manager's point list.
 */
using System;
using MellaRix.DesktopMode;
using MellaRix.Rendering;
using TMPro;
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    public class TeleportPointEnvironmentObject : MonoBehaviour
    {
        [Header("Handles")]

        [SerializeField] private GameObject _rotationHandle;
        [SerializeField] private GameObject _repositonHandle;
        [SerializeField] private GameObject _cameraHandle;
        [SerializeField] private GameObject _deleteHandle;
        [SerializeField] private GameObject _verticalHandle;

        [Header("Others")]

        [SerializeField] private TMP_Text _pointName;
        [SerializeField] private GameObject _rotSign;
        [SerializeField] private GameObject _posSign;
        [SerializeField] private GameObject _delSign;

        /// <summary>
        /// The camera fly-in stops once the camera is within 0.005 units and 1 degree of its
        /// target.
        /// </summary>
        private float _epsilonPos = 0.005f;
        private float _epsilonRot = 1f;

        private bool _repositObject;
        private bool _rotateObject;
        private bool _movingIntoPosition;
        private bool _movingVertical;
        /// <summary>
        /// Mouse point on the drag plane, taken at the previous frame for reposition and vertical
        /// drags and at the press for rotation.
        /// </summary>
        private Vector3 _oldHelpPosition;
        private Vector3 _oldHelpRotation;

        private TeleportToolManager _teleport;
        private PointTeleport _teleportPoint;

        /// <summary>
        /// Must be called right after instantiation, because the handlers it subscribes use both
        /// fields set here.
        /// </summary>
        public void Initialize(TeleportToolManager teleport, PointTeleport teleportPoint)
        {
            _teleport = teleport;
            _teleportPoint = teleportPoint;

            teleportPoint.OnChange += TeleportPointChange;
            TeleportToolManager.Instance.OnTeleportPointsUpdated += UpdateName;
            DesktopInputManager.Instance.OnObjectSelect += ObjectSelect;

            AddDefaultName();
        }

        private void AddDefaultName()
        {
            _pointName.text = _teleportPoint.Name;
        }

        private void TeleportPointChange(Guid pointID)
        {
            // Change events for other points are logged and ignored.
            if (_teleportPoint.PointID != pointID)
            {
                CCLogger.LogError("The number of the teleport point does not match the one set.");
                return;
            }
            AddDefaultName();
        }

        private void Update()
        {
            if (_rotateObject)
            {
                // Yaw is the starting yaw plus the signed angle around world up between the
                // handle-to-press and handle-to-mouse vectors, so one drag can add at most 180
                // degrees either way.
                Vector3 newOrientation = _oldHelpRotation;
                newOrientation += new Vector3(0f, Vector3.SignedAngle(_oldHelpPosition - _rotationHandle.transform.position, GetWorldPositionFromMousePosition() - _rotationHandle.transform.position, Vector3.up), 0f);
                transform.eulerAngles = newOrientation;

                if (Input.GetMouseButtonUp(0))
                {
                    _rotateObject = false;
                    _teleportPoint.TeleportPointChange(_teleportPoint.PointID, transform.position, transform.rotation);
                }
            }

            if (_repositObject)
            {
                Vector3 newPosition = GetWorldPositionFromMousePosition();
                // Moves only horizontally; the previous point is updated each frame, so each frame
                // applies only that frame's delta.
                transform.position = transform.position + new Vector3(newPosition.x - _oldHelpPosition.x, 0f, newPosition.z - _oldHelpPosition.z);
                _oldHelpPosition = newPosition;

                if (Input.GetMouseButtonUp(0))
                {
                    _repositObject = false;
                    _teleportPoint.TeleportPointChange(_teleportPoint.PointID, transform.position, transform.rotation);
                }
            }

            if (_movingVertical)
            {
                Vector3 newPosition = GetWorldPositionFromMousePosition();
                // The change in the returned point's y is scaled by 500, so a change of 0.002
                // moves the point 1 unit; height is then clamped at 0.
                transform.position = transform.position + new Vector3(0f, (newPosition.y - _oldHelpPosition.y) * 500f, 0f);
                if (transform.position.y < 0f)
                {
                    transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                }
                _oldHelpPosition = newPosition;

                if (Input.GetMouseButtonUp(0))
                {
                    _movingVertical = false;
                    _teleportPoint.TeleportPointChange(_teleportPoint.PointID, transform.position, transform.rotation);
                }
            }

            if (_movingIntoPosition)
            {
                // Each frame covers a fraction Speed * deltaTime * 2 of the remaining distance and
                // angle toward the camera handle and the point's rotation.
                MainCamera<PCCamera>.Instance.transform.SetPositionAndRotation(
                    Vector3.Lerp(MainCamera<PCCamera>.Instance.transform.position, _cameraHandle.transform.position, DesktopInputManager.Instance.Speed * Time.deltaTime * 2f),
                    Quaternion.Lerp(MainCamera<PCCamera>.Instance.transform.rotation, transform.rotation, DesktopInputManager.Instance.Speed * Time.deltaTime * 2f)
                    );

                float distance = Vector3.Distance(MainCamera<PCCamera>.Instance.transform.position, _cameraHandle.transform.position);
                float angle = Quaternion.Angle(MainCamera<PCCamera>.Instance.transform.rotation, transform.rotation);

                if (distance <= _epsilonPos && angle <= _epsilonRot)
                {
                    _movingIntoPosition = false;
                }
            }

            if (_pointName != null && CameraManager.Instance.Active != null)
            {
                // The label turns toward the camera, and the signs are reset to zero world
                // rotation so they do not turn with the gauge.
                _pointName.transform.LookAt(CameraManager.Instance.Active.transform);
                _posSign.transform.eulerAngles = Vector3.zero;
                _rotSign.transform.eulerAngles = Vector3.zero;
                _delSign.transform.eulerAngles = Vector3.zero;
            }
        }

        private void ObjectSelect(System.Collections.Generic.List<RaycastHit> mouseSelection)
        {
            // Defaults to the first hit but prefers the first hit on the MovementUI layer. Every
            // instance receives every click, so only the instance that owns the clicked handle
            // reacts.
            RaycastHit mouseState = mouseSelection[0];

            foreach(RaycastHit hit in mouseSelection)
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("MovementUI"))
                {
                    mouseState = hit;
                    break;
                }
            }

            if (mouseState.collider != null)
            {
                if (mouseState.collider.gameObject.Equals(_cameraHandle))
                {
                    _movingIntoPosition = true;
                    return;
                }

                if (mouseState.collider.gameObject.Equals(_rotationHandle))
                {
                    // The mode flag is set before sampling the mouse, so
                    // GetWorldPositionFromMousePosition uses the matching plane.
                    _rotateObject = true;
                    _oldHelpPosition = GetWorldPositionFromMousePosition();
                    _oldHelpRotation = transform.eulerAngles;
                    return;
                }

                if (mouseState.collider.gameObject.Equals(_repositonHandle))
                {
                    _repositObject = true;
                    _oldHelpPosition = GetWorldPositionFromMousePosition();
                    return;
                }

                if (mouseState.collider.gameObject.Equals(_deleteHandle))
                {
                    // Invokes the manager's remove delegate, which
                    // TeleportLocations.RemoveTeleportPoint handles.
                    _teleport.OnRemoveTeleportPoint(_teleportPoint);
                    return;
                }

                if (mouseState.collider.gameObject.Equals(_verticalHandle))
                {
                    _movingVertical = true;
                    _oldHelpPosition = GetWorldPositionFromMousePosition();
                }
            }
        }

        /// <summary>
        /// Runs only when this object is a direct child of the manager. Its sibling index selects
        /// the entry in the manager's point list, and a differing name is pushed into the point and
        /// into this object's name.
        /// </summary>
        private void UpdateName()
        {
            if (transform.parent != TeleportToolManager.Instance.transform)
                return;

            int idx = transform.GetSiblingIndex();
            if (_teleport.TeleportPoints.Count <= idx)
                return;

            string newName = _teleport.TeleportPoints[idx].Name;
            if (_pointName.text != newName)
            {
                _teleportPoint.TeleportPointChange(_teleportPoint.PointID, newName);
                this.name = newName;
            }
        }

        private Vector3 GetWorldPositionFromMousePosition()
        {
            // A reposition drag uses a plane through the object along its up axis and a rotation
            // drag uses one through the rotation handle; any other mode keeps the default plane.
            Plane plane = new Plane();
            if (_repositObject)
            {
                plane = new Plane(transform.up, transform.position);
            }
            else if (_rotateObject)
            {
                plane = new Plane(transform.up, _rotationHandle.transform.position);
            }

            Ray ray = MainCamera<PCCamera>.Instance.Camera.ScreenPointToRay(Input.mousePosition);
            // The hit distance is used whether or not the raycast reports a hit.
            plane.Raycast(ray, out float distance);
            return ray.GetPoint(distance);
        }
    }
}
