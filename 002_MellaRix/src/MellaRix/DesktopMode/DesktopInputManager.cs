using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MellaRix.DesktopMode
{
    /// <summary>
    /// Mouse and keyboard input of the desktop mode. The keys move the desktop camera (W/S forward
    /// and back, A/D left and right, E/Q up and down, Shift faster, right mouse button held to look
    /// around); the mouse ray reports the scene objects under the pointer: hover enter and exit of
    /// the nearest collider, and on a left click every hit, nearest first. Input over the UI is left
    /// to the UI.
    /// </summary>
    public class DesktopInputManager : Singleton<DesktopInputManager>
    {
        /// <summary>
        /// Camera speed in units per second; also the ease rate of scripted camera moves.
        /// </summary>
        public float Speed = 5f;
        public float FastFactor = 3f;
        public float RotationSpeed = 3f;
        public float MaxRayDistance = 1000f;

        public Action<List<RaycastHit>> OnObjectSelect = hits => { };
        public Action<RaycastHit> OnObjectEnter = hit => { };
        public Action<RaycastHit> OnObjectExit = hit => { };

        private RaycastHit _hoverHit;
        private bool _isHovering;

        private void Update()
        {
            if (!UserPermissions.IsDesktopMode)
            {
                return;
            }
            Camera camera = Singleton<MainCamera<PCCamera>>.Instance != null ? Singleton<MainCamera<PCCamera>>.Instance.Camera : null;
            if (camera == null)
            {
                return;
            }
            MoveCamera(camera.transform);

            if (DesktopModeUtilities.PointerOverUI())
            {
                UpdateHover(null);
                return;
            }
            List<RaycastHit> hits = Physics.RaycastAll(camera.ScreenPointToRay(Input.mousePosition), MaxRayDistance)
                .OrderBy(hit => hit.distance)
                .ToList();
            UpdateHover(hits.Count > 0 ? hits[0] : null);
            if (Input.GetMouseButtonDown(0) && hits.Count > 0)
            {
                OnObjectSelect(hits);
            }
        }

        private void MoveCamera(Transform cameraTransform)
        {
            float speed = Speed * (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? FastFactor : 1f);
            Vector3 move = Vector3.zero;
            if (Input.GetKey(KeyCode.W)) move += cameraTransform.forward;
            if (Input.GetKey(KeyCode.S)) move -= cameraTransform.forward;
            if (Input.GetKey(KeyCode.D)) move += cameraTransform.right;
            if (Input.GetKey(KeyCode.A)) move -= cameraTransform.right;
            if (Input.GetKey(KeyCode.E)) move += Vector3.up;
            if (Input.GetKey(KeyCode.Q)) move -= Vector3.up;
            cameraTransform.position += move * speed * Time.deltaTime;

            if (Input.GetMouseButton(1))
            {
                Vector3 angles = cameraTransform.eulerAngles;
                angles.y += Input.GetAxis("Mouse X") * RotationSpeed;
                angles.x -= Input.GetAxis("Mouse Y") * RotationSpeed;
                cameraTransform.eulerAngles = new Vector3(angles.x, angles.y, 0f);
            }
        }

        /// <summary>
        /// Raises exit for the collider left and enter for the collider reached.
        /// </summary>
        private void UpdateHover(RaycastHit? hit)
        {
            Collider current = hit.HasValue ? hit.Value.collider : null;
            Collider previous = _isHovering ? _hoverHit.collider : null;
            if (current == previous)
            {
                if (hit.HasValue)
                {
                    _hoverHit = hit.Value;
                }
                return;
            }
            if (_isHovering)
            {
                OnObjectExit(_hoverHit);
            }
            _isHovering = hit.HasValue;
            if (hit.HasValue)
            {
                _hoverHit = hit.Value;
                OnObjectEnter(_hoverHit);
            }
        }
    }
}
