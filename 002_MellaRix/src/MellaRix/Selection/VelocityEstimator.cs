using UnityEngine;

namespace MellaRix.Selection
{
    /// <summary>
    /// Estimates the velocity of a tracked pose from the poses it is given once a frame: the
    /// average velocity over the last few samples, which smooths the tracking jitter.
    /// </summary>
    public class VelocityEstimator
    {
        private const int SAMPLE_COUNT = 10;

        private readonly Vector3[] _positions = new Vector3[SAMPLE_COUNT];
        private readonly float[] _times = new float[SAMPLE_COUNT];
        private int _newest;
        private int _count;

        /// <summary>
        /// Starts the estimate at rest at the given pose. The owner updates it each frame; only the
        /// positions enter the (linear) estimate.
        /// </summary>
        public VelocityEstimator(MonoBehaviour owner, Vector3 position, Quaternion rotation)
        {
            _positions[0] = position;
            _times[0] = Time.time;
            _count = 1;
        }

        /// <summary>Adds the pose of this frame; a second pose in the same frame replaces the first.</summary>
        public void UpdatePose(Vector3 position, Quaternion rotation)
        {
            float now = Time.time;
            if (now > _times[_newest])
            {
                _newest = (_newest + 1) % SAMPLE_COUNT;
                if (_count < SAMPLE_COUNT) _count++;
            }
            _positions[_newest] = position;
            _times[_newest] = now;
        }

        /// <summary>The velocity from the oldest to the newest sample kept; zero before two frames were seen.</summary>
        public Vector3 GetVelocityEstimate()
        {
            if (_count < 2) return Vector3.zero;
            int oldest = (_newest - _count + 1 + SAMPLE_COUNT) % SAMPLE_COUNT;
            float dt = _times[_newest] - _times[oldest];
            return dt > 0f ? (_positions[_newest] - _positions[oldest]) / dt : Vector3.zero;
        }
    }
}
