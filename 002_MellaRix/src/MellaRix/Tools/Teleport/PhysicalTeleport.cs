/*
 * Moves the XR rig's camera floor offset object so that the headset camera lands horizontally on a
 * target point and faces a target yaw. Initialize subscribes to the manager's OnNewLocations
 * event, which runs ToLocations, and its OnPhysicalTeleport event, which runs TeleportTo, fades in
 * through ScreenFade and reports the rig's displacement on OnTeleport. Both placement methods
 * re-read the camera and rig on each call and share the _inPosition flag, which allows one retry.
 */
using UnityEngine;

namespace MellaRix.Tools.Teleport
{
    public class PhysicalTeleport : MonoBehaviour
    {
        private TeleportToolManager _teleportToolManager;

        private Transform _floorOffset;

        /// <summary>
        /// Both transforms are reassigned from the VR camera on every placement, so Inspector
        /// values are replaced; xrOrigin holds the camera floor offset object, not the rig root.
        /// </summary>
        public Transform xrOrigin;
        public Transform xrCamera;
        public float FadeTime = 1f;
        public Color FadeColor = new Color(0.01f, 0.01f, 0.01f, 1f);
        private bool isCalibrating = false;
        public void Initialize(TeleportToolManager teleportToolManager)
        {
            _teleportToolManager = teleportToolManager;
            _teleportToolManager.OnNewLocations += NewLocations;
            _teleportToolManager.OnPhysicalTeleport += PhysicalTeleportation;
            GetReference();
        }

        /// <summary>
        /// Reset to false before a placement. IsItOnPosition sets it true at its first measurement,
        /// so a failed check causes exactly one more placement, and the repeated check then passes
        /// without measuring. While it stays true, any check passes at once.
        /// </summary>
        private bool _inPosition;
        private void NewLocations(PointTeleport point)
        {
            if(point == null )
            {
                return;
            }
            _inPosition = false;
            ToLocations(point.Position, point.Rotation);
        }

        private void PhysicalTeleportation(Vector3 targetPosition, Quaternion targetRotation)
        {
            _inPosition = false;
            Vector3 dif = TeleportTo(targetPosition, targetRotation);
            Fade();
            Singleton<TeleportToolManager>.Instance.OnTeleport.Invoke(dif);
        }

        private void GetReference()
        {
            // Player> VRCamera
            xrCamera = Singleton<MainCamera<VRCamera>>.Instance.transform;
            // Camera = XR Origin > Camera Floor Offset Object
            xrOrigin = xrCamera.GetComponentInParent<UnityEngine.XR.Interaction.Toolkit.XRRig>().cameraFloorOffsetObject.transform;
        }


        public void ToLocations(Vector3 targetPosition, Quaternion targetRotation)
        {
            GetReference();

            // Subtracting the camera's local yaw makes the camera, not the floor offset, face the
            // target yaw. The camera's local horizontal offset is then turned into that frame and
            // subtracted, so the camera sits over the target.
            Quaternion finalRotation = Quaternion.Euler(targetRotation.eulerAngles - new Vector3(0f, xrCamera.localEulerAngles.y, 0f));
            Vector3 finalPosition = targetPosition - (finalRotation * new Vector3(xrCamera.localPosition.x, 0, xrCamera.localPosition.z));


            xrOrigin.SetPositionAndRotation(finalPosition, finalRotation);
            if (!IsItOnPosition(targetPosition))
            {
                ToLocations(targetPosition, targetRotation);
                Debug.Log("Positions not correct , new positioning");
            }
        }

        private bool IsItOnPosition(Vector3 targetPosition) 
        {
            if(_inPosition)
            {
                return true;
            }
            _inPosition = true;
            float toleranceDistance = 0.01f;
            // Only X and Z are compared, so height is ignored; the tolerance is 0.01 units.
            Vector2 currentPosition = new Vector2(targetPosition.x, targetPosition.z);
            Vector2 supposedPosition = new Vector2(xrCamera.position.x, xrCamera.position.z);
            var diff = Vector2.Distance(currentPosition, supposedPosition);
            if (diff < toleranceDistance)
            {
                return true;
            }

            Debug.Log("IsItOnPosition = " + diff.ToString());
            return false;
        }

        /// <returns>The difference between current position and target</returns>
        public Vector3 TeleportTo(Vector3 targetPosition, Quaternion targetRotation)
        {
            GetReference();
            Vector3 startPosition = xrOrigin.position;
            if (targetRotation == Quaternion.identity)
            {
                // An identity rotation means keep the current facing: the camera's present yaw
                // becomes the target yaw, which ClearEnvironment relies on.
                targetRotation = Quaternion.Euler(0, xrCamera.eulerAngles.y, 0);
            }

            // Camera current pos
            Vector3 cameraOffset = xrCamera.position - xrOrigin.position;
            cameraOffset.y = 0;

            Quaternion currentCameraRotation = Quaternion.Euler(0, xrCamera.eulerAngles.y, 0);
            // Predicts the camera's horizontal offset after the coming yaw change. With an upright
            // floor offset at yaw 0, camera offset (1,0,0), camera yaw 0, target yaw 90 and target
            // (5,0,5), the rotated offset is (0,0,-1) and the position (5,0,6); the Rotate below
            // turns the offset to (0,0,-1), leaving the camera at (5,0,5).
            Vector3 rotatedOffset = targetRotation * Quaternion.Inverse(currentCameraRotation) * cameraOffset;
            Vector3 finalPosition = targetPosition - rotatedOffset;
            finalPosition.y = xrOrigin.position.y;
            xrOrigin.position = finalPosition;

            float rotationDifferenceY = targetRotation.eulerAngles.y - xrCamera.eulerAngles.y;
            xrOrigin.Rotate(0, rotationDifferenceY, 0);

            if (!IsItOnPosition(targetPosition))
            {
                TeleportTo(targetPosition, targetRotation);
                Debug.Log("Positions not correct , new positioning");
            }
            return xrOrigin.position - startPosition;
        }

        private void Fade()
        {
            // Reuses the ScreenFade on the VR camera or adds one, and copies this component's
            // settings on every teleport.
            ScreenFade fade = Singleton<MainCamera<VRCamera>>.Instance.Camera.GetComponent<ScreenFade>();
            if(fade == null)
            {
                fade = Singleton<MainCamera<VRCamera>>.Instance.Camera.gameObject.AddComponent<ScreenFade>();
            }
            fade.FadeTime = FadeTime;
            fade.FadeColor = FadeColor;
            fade.FadeIn();
        }

        public void CheckAndCalibrateCameraPosition(Vector3 targetPosition, Quaternion targetRotation, float positionTolerance = 0.01f, float rotationTolerance = 0.5f)
        {
            // Blocks re-entry, for example from an OnTeleport handler, while the synchronous
            // teleport below runs; the flag clears when that call returns.
            if (isCalibrating)
                return;

            // Camera
            xrCamera = Singleton<MainCamera<VRCamera>>.Instance.transform;
            // Camera = XR Origin > Camera Floor Offset Object
            xrOrigin = xrCamera.GetComponentInParent<UnityEngine.XR.Interaction.Toolkit.XRRig>().cameraFloorOffsetObject.transform;

            Vector3 cameraPosition = xrCamera.position;
            float positionDiff = Vector3.Distance(new Vector3(cameraPosition.x, 0, cameraPosition.z), new Vector3(targetPosition.x, 0, targetPosition.z));

            float currentYaw = xrCamera.eulerAngles.y;
            float targetYaw = targetRotation.eulerAngles.y;
            // DeltaAngle takes the shortest difference, so yaws of 359 and 1 differ by 2 degrees,
            // not 358.
            float rotationDiff = Mathf.Abs(Mathf.DeltaAngle(currentYaw, targetYaw));

            if (positionDiff > positionTolerance || rotationDiff > rotationTolerance)
            {
                Debug.Log($"[Calibration] Position error: {positionDiff:F3}, Yaw error: {rotationDiff:F3} → calibrating...");
                isCalibrating = true; 
                PhysicalTeleportation(targetPosition, targetRotation);     
                isCalibrating = false;
                return;
            }
            Debug.Log("[Calibration] Camera is correctly aligned – no action needed.");       
        }

        public void ClearEnvironment()
        {
            // Moves the camera over the world origin and keeps its current yaw.
            PhysicalTeleportation(Vector3.zero, Quaternion.identity);
        }
    }
}
