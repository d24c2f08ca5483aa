using UnityEngine;

namespace MellaRix.Ergonomics
{
    /// <summary>
    /// This script represents the users body based on the inputed floor position and user position data
    /// The script is able to track the users head and neck position (This is currently the dynamic elements of the body) 
    /// </summary>
    public class DynamicBodyTracker : MonoBehaviour
    {
        [SerializeField] private Transform _head;               //Transform that controls the head of the body and log its position
        [SerializeField] private Transform _neck;               //Transform that controls the neck of the body and log its position
        private Transform _userTransform;                       //The user transform on which head sizing will be based

        //The distance between the floor and the HMD
        private float _floorOffset;

        //Variables for determining head position
        private float _headSize = 0.22f;
        private float _neckLength = 0.15f;

        //Optional marker for seeing the mannequin floor position
        [Header("Optional")]
        [SerializeField] private Transform _floorMarker;

        //Public Getters
        public Transform Head { get { return _head; } }
        public Transform Neck { get { return _neck; } }

        /// <summary>
        /// This method is used to activate the dynamic body tracking script and determine the body measurements
        /// </summary>
        /// <param name="userTransform"> This transform is the users in headset position and orientation which is used to determine head and neck position </param>
        /// <param name="floorOffset"> The floor offset is the floor distance away from the HMD in meters </param>
        public void Activate(Transform userTransform, float floorOffset)
        {
            gameObject.SetActive(true);
            _userTransform = userTransform;
            _floorOffset = floorOffset;
            // The floor marker placed here uses the neck's previous local position, because the
            // neck is only set below; Update places it again every frame.
            PositionCalibration(_userTransform);

            //Determine the position of the neck and head for ergonomic risk rating
            _neck.localPosition = Vector3.up * -_neckLength;
            // Half the head size (0.11 m) behind the user in the body's local frame, which
            // follows the headset rotation in Update.
            _head.localPosition = Vector3.back * (_headSize / 2);
        }

        /// <summary>
        /// Deactivates the current tracking script
        /// </summary>
        public void Deactivate()
        {
            // Disabling the object stops Update and thus stops following the headset.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// This method aligns the body position with the headset position
        /// </summary>
        /// <param name="userTransform"> The transform of the headset position </param>
        private void PositionCalibration(Transform userTransform)
        {
            // Unity's null check is also true for a destroyed headset transform, so lost tracking
            // ends the ergonomics check; this needs an ErgoCheckUtilites on a parent.
            if (userTransform == null) { GetComponentInParent<ErgoCheckUtilites>().DeactivateErgoCheck(); return; }
            transform.SetPositionAndRotation(userTransform.position, userTransform.rotation);
            if (_floorMarker != null)
            {
                // Sits 1 mm above the floor height directly under the neck, kept flat whatever the
                // head tilt.
                _floorMarker.SetPositionAndRotation(new Vector3(_neck.position.x, _floorOffset + 0.001f, _neck.position.z), Quaternion.identity);
            }
        }

        //Update function methods
        protected void Update() => PositionCalibration(_userTransform);
    }
}
