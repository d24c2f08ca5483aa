/*
 * Keeps this object on the wrist and aims it along the line from a point to the right of and below
 * the camera toward the wrist. Both the reference heading and the aim are smoothed each frame.
 */
using UnityEngine;

namespace MellaRix.Tools
{
    public class LeapTeleportPointer : MonoBehaviour
    {
        public Transform Wrist;
        private Quaternion _smoothedRotation;
        private Quaternion _currentRotation;
        private Transform _mainCamera;

        // Start is called before the first frame update
        void Start()
        {
            _mainCamera = Camera.main.transform;
            // Smoothing starts from the camera's full rotation and then converges to the yaw-only
            // target.
            _currentRotation = _mainCamera.rotation;
        }

        // Update is called once per frame
        void Update()
        {
            // Keeps only the camera's yaw, so the offset point stays level when the head pitches
            // or rolls.
            Quaternion target = Quaternion.Euler(0f, _mainCamera.eulerAngles.y, 0f);
            // Moves 10% of the remaining angle each frame: after a 90° head turn, the first frame
            // covers 9°. The rate depends on frame rate.
            _currentRotation = Quaternion.Slerp(_currentRotation, target, 0.1f);
            
            // The point sits 0.2 units to the right of and 0.2 units below the camera in the
            // smoothed heading frame.
            var offsetVectorFromCamera = _mainCamera.position + _currentRotation * new Vector3(0.2f, -0.2f, 0f);
            Quaternion lookRotation = Quaternion.LookRotation(Wrist.position - offsetVectorFromCamera, Wrist.up);
            // Closes 25% of the gap to the target aim per frame; the position below follows the
            // wrist without smoothing.
            _smoothedRotation = Quaternion.Lerp(transform.rotation, lookRotation, .25f);
            transform.rotation = _smoothedRotation;
            transform.position = Wrist.position;
        }
    }
}
