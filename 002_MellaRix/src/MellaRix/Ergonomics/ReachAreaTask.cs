/*
 * Shows a reach-area effect for the calibrated head pose and human model. Awake spawns the effect
 * from a prefab as a hidden child. Activate and Deactivate show and hide it. Each setter stores
 * one value and immediately pushes all three values to the effect. SetCalibration stores all three
 * values and then pushes them once.
 */
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class ReachAreaTask : ErgonomicsTask, ICalibratedTask
    {
        public GameObject ReachAreaPrefab;

        private ReachAreaEffect _reachAreaEffect;

        private Vector3 _calibratedHeadPosition;
        private Quaternion _calibratedHeadRotation;

        private HumanModel _currentHumanModel;

        public Vector3 CalibratedHeadPosition
        {
            set
            {
                _calibratedHeadPosition = value;
                UpdateEffect();
            }
        }

        public Quaternion CalibratedHeadRotation
        {
            set
            {
                _calibratedHeadRotation = value;
                UpdateEffect();
            }
        }

        public HumanModel CurrentHumanModel
        {
            set
            {
                _currentHumanModel = value;
                UpdateEffect();
            }
        }


        /// <summary>
        /// Must run before any setter or SetCalibration, because UpdateEffect uses the spawned
        /// effect.
        /// </summary>
        public void Awake()
        {
            _reachAreaEffect = Instantiate(ReachAreaPrefab, transform).GetComponent<ReachAreaEffect>();
            _reachAreaEffect.gameObject.SetActive(false);

        }

        public override void Activate()
        {
            base.Activate();
            _reachAreaEffect.gameObject.SetActive(true);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            _reachAreaEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets all three values before one update, so the effect never receives a half-updated
        /// calibration.
        /// </summary>
        public void SetCalibration(Vector3 headPosition, Quaternion headRotation, HumanModel humanModel)
        {
            _calibratedHeadPosition = headPosition;
            _calibratedHeadRotation = headRotation;
            _currentHumanModel = humanModel;
            UpdateEffect();
        }

        private void UpdateEffect()
        {
            _reachAreaEffect.SetCalibration(_calibratedHeadPosition, _calibratedHeadRotation, _currentHumanModel);
        }
    }
}
