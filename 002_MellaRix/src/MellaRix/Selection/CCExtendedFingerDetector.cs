using System.Collections.Generic;
using MellaRix.User;
using UnityEngine;

namespace MellaRix.Selection
{
    /// <summary>
    /// Detects the pointing pose that tap selection needs: the index finger extended while the
    /// middle, ring and pinky fingers are curled (the thumb is free). A finger counts as extended
    /// while its first two bones are nearly in line; thresholds with hysteresis keep the state
    /// from flickering. Active only while enabled and the hand is tracked.
    /// </summary>
    public class CCExtendedFingerDetector : MonoBehaviour
    {
        [SerializeField]
        private Chirality _chirality;

        [Tooltip("Bend in degrees between the proximal and intermediate bone below which a finger becomes extended.")]
        [SerializeField]
        private float _extendedAngle = 35f;

        [Tooltip("Bend in degrees above which a finger becomes curled.")]
        [SerializeField]
        private float _curledAngle = 50f;

        private bool _enabled;
        private Transform _handRoot;
        private Dictionary<FingerTag, FingerContainer> _fingers;
        private HandStateScript.HandState _handState;
        private readonly Dictionary<FingerTag, bool> _extended = new Dictionary<FingerTag, bool>();

        /// <summary>The hand whose fingers are watched.</summary>
        public Chirality Chirality
        {
            get { return _chirality; }
            set { _chirality = value; }
        }

        /// <summary>True while the pointing pose is held.</summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Starts (or stops) watching the fingers of a hand model; the hand state tells whether the
        /// hand is tracked and gets the detector's result.
        /// </summary>
        public void EnableFingerDetector(bool enable, Transform handRoot, Dictionary<FingerTag, FingerContainer> fingers,
            HandStateScript.HandState handState)
        {
            _enabled = enable;
            _handRoot = handRoot;
            _fingers = fingers;
            _handState = handState;
            _extended.Clear();
            SetActive(false);
        }

        private void Update()
        {
            if (!_enabled || _fingers == null || _handRoot == null || !_handRoot.gameObject.activeInHierarchy
                || (_handState != null && !_handState.IsTracked))
            {
                SetActive(false);
                return;
            }

            SetActive(IsExtended(FingerTag.index) && !IsExtended(FingerTag.middle)
                && !IsExtended(FingerTag.ring) && !IsExtended(FingerTag.pinky));
        }

        private void OnDisable()
        {
            SetActive(false);
        }

        /// <summary>Updates and returns the extension state of a finger; a finger not given counts as curled.</summary>
        private bool IsExtended(FingerTag tag)
        {
            if (!_fingers.TryGetValue(tag, out FingerContainer finger) || finger == null
                || finger.Bone1 == null || finger.Bone2 == null || finger.Bone3 == null)
                return false;

            Vector3 proximal = finger.Bone2.position - finger.Bone1.position;
            Vector3 intermediate = finger.Bone3.position - finger.Bone2.position;
            float bend = Vector3.Angle(proximal, intermediate);

            _extended.TryGetValue(tag, out bool extended);
            if (bend < _extendedAngle) extended = true;
            else if (bend > _curledAngle) extended = false;
            _extended[tag] = extended;
            return extended;
        }

        private void SetActive(bool active)
        {
            IsActive = active;
            if (_handState != null) _handState.IsActive = active;
        }
    }
}
