/*
 * Places a standing field-of-view object at the calibrated head position. Only the yaw of the head
 * rotation is used. When a human model is given, the model's eye height replaces the head y.
 */
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class ViewAreaEffect : MonoBehaviour
    {
        public GameObject FovSittingPrefab;
        public GameObject FovStandingPrefab;

        private GameObject _fovSitting;
        private GameObject _fovStanding;

        private void Awake()
        {

            // Spawned unparented and then parented, so it keeps its world pose at the moment of
            // attaching.
            _fovStanding = Instantiate(FovStandingPrefab);
            _fovStanding.transform.SetParent(transform);
        }

        public void SetCalibration(Vector3 headPosition, Quaternion headRotation, HumanModel model)
        {
            var yRotation = Quaternion.Euler(0, headRotation.eulerAngles.y, 0);
            if (model != null)
                headPosition.y = model.EyeHeight;

            transform.position = headPosition;
            transform.rotation = yRotation;
        }


        /// <summary>
        /// The spawned child follows this component's enabled state, so hiding the effect also
        /// hides the field of view.
        /// </summary>
        private void OnDisable()
        {
            _fovStanding.SetActive(false);
        }

        private void OnEnable()
        {
            _fovStanding.SetActive(true);
        }
    }
}
