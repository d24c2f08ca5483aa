/*
 * Scans the space around its parent camera on a fixed period. It grows its collider from almost
 * nothing to scanRadius and collects meshes whose box colliders it touches but which have no
 * detailed colliders yet. Each batch is reported through objectsDetected. _alreadyFound is never
 * cleared, so each mesh is reported at most once for the detector's lifetime.
 */
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.UnityExport.Colliders;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.ColliderGeneration
{
    [RequireComponent(typeof(Collider), typeof(Rigidbody))]
    public class ColliderDetector : MonoBehaviour
    {
        private Collider _collider;

        /// <summary>
        /// Seconds from the end of one scan to the start of the next, since the timer restarts only
        /// when a scan finishes.
        /// </summary>
        public float searchPeriod = 1f;
        public float scanDuration = 0.4f; // in seconds
        public float scanRadius = 1f; // in meters

        public ObjectsDetectedEvent objectsDetected;

        private Stopwatch _scanTimer = new Stopwatch();
        /// <summary>
        /// Meshes touched in the current scan; the list is replaced after each report, so listeners
        /// keep the array they were given.
        /// </summary>
        private List<MeshScript> _detectedMeshes;
        private HashSet<MeshScript> _alreadyFound;

        public void Awake()
        {
            _detectedMeshes = new List<MeshScript>();
            _alreadyFound = new HashSet<MeshScript>();

            objectsDetected = new ObjectsDetectedEvent();
        }

        public void Start()
        {
            _collider = GetComponent<Collider>();
            _collider.enabled = false;

            // start scanning
            _scanTimer.Start();
        }

        /// <summary>
        /// Scan resets and stops the timer at once, so this condition turns false and only one scan
        /// runs at a time.
        /// </summary>
        public void Update()
        {
            if (_scanTimer.ElapsedMilliseconds > searchPeriod * 1000)
            {
                StartCoroutine(Scan());
            }
        }

        private IEnumerator Scan()
        {
            _scanTimer.Reset();

            Stopwatch scaleTimer = new Stopwatch();
            scaleTimer.Start();

            // first frame
            _collider.enabled = true;
            // Starts at a tiny nonzero scale, so the first growth frame begins near the detector's
            // centre.
            transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);
            float scanDurationMillis = scanDuration * 1000;

            yield return null;

            long time = scaleTimer.ElapsedMilliseconds;
            while (time < scanDurationMillis)
            {
                // Scale grows linearly with elapsed time: with a 0.4 s duration and radius 1, 200
                // ms gives a scale of 0.5.
                float factor = (time / scanDurationMillis) * scanRadius;
                transform.localScale = new Vector3(factor, factor, factor);
                yield return null;
                time = scaleTimer.ElapsedMilliseconds;
            }

            // last frame
            transform.localScale = new Vector3(scanRadius, scanRadius, scanRadius);

            yield return null;

            // An empty scan raises no event.
            if (_detectedMeshes.Count > 0)
            {
                objectsDetected.Invoke(_detectedMeshes.ToArray());
                _detectedMeshes = new List<MeshScript>();
            }

            scaleTimer.Stop();
            _collider.enabled = false;

            _scanTimer.Start();
        }

        /// <summary>
        /// Only bounding boxes count, and the touched object must carry a ColliderController.
        /// Meshes that already have detailed colliders are ignored.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (!(other is BoxCollider))
            {
                return;
            }
            MeshScript meshScript = other.gameObject.GetComponent<ColliderController>().MeshScript;

            if (meshScript == null || meshScript.ColliderController.HasDetailedColliders)
            {
                return;
            }

            if (!_alreadyFound.Contains(meshScript))
            {
                _alreadyFound.Add(meshScript);
                _detectedMeshes.Add(meshScript);
            }
        }
    }

    public class ObjectsDetectedEvent : UnityEvent<MeshScript[]> { }
}
