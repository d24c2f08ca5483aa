/*
 * Shows and hides a flat ground marker under a parent object; Visible is true only while both are
 * active, so it stays false after Activate until ShowPlane runs.
 */
using UnityEngine;

namespace MellaRix.Tools.DesktopMovement
{
    public class GroundSnapping : MonoBehaviour
    {
        [Header("Visualization")]
        [SerializeField]
        private GameObject _groundPlane;

        public bool Visible => gameObject.activeInHierarchy && _groundPlane.activeInHierarchy;

        public void Activate()
        {
            gameObject.SetActive(true);
            _groundPlane.SetActive(false);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
            _groundPlane.SetActive(false);
        } 

        public void ShowPlane(Vector3 position = new (), Vector3 size = new ())
        {
            // A zero vector means keep the current value, so a position of exactly the origin
            // leaves the plane where it is.
            if (!position.Equals(new Vector3()))
            {
                _groundPlane.transform.position = new Vector3(position.x, 0.001f, position.z);
            }

            if (!size.Equals(new Vector3()))
            {
                // Size is divided by 10 on x and z, e.g. size (20, 0, 30) gives scale (2, 1, 3).
                _groundPlane.transform.localScale = new Vector3(size.x / 10, 1, size.z / 10);
            }
            _groundPlane.SetActive(true);
        }

        public void HidePlane()
        {
            _groundPlane.SetActive(false);
        }
    }
}
