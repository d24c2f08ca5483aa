/*
 * Reports walking and turning of the VR camera as MTM body motions. BeginTracking takes a baseline
 * camera position, yaw and start time, then runs a loop that checks once per cycle. Moving more
 * than 0.2 m from the last reported position raises Walk with the distance. A yaw change of more
 * than 45 degrees raises Turn with the signed whole degrees. A baseline is updated only when its
 * motion is reported. Start must run before BeginTracking because it supplies the camera
 * transform.
 */
using System.Collections;
using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    public class МТМHumanTracking : MTMTrackingBase
    {
        public bool IsHumanTrackingEnable;

        public System.Action<BodyMotionsType, MTMContactData> OnHumanTracking = (BodyMotionsType, time) => { };

        public float HumanTrackingPause = 5f;
        private Transform _xrRigTransform;
        private Vector3 _xrRigPossition;
        private Vector3 _xrRigRotation;
        private float _startTime;

        void Start()
        {
            _xrRigTransform = Singleton<MainCamera<VRCamera>>.Instance.Camera.transform;
        }

        protected override void CleanTrackingData()
        {
            base.CleanTrackingData();
        }

        protected override void BeginTracking()
        {
            base.BeginTracking();
            // Prevents a second loop when BeginTracking is called while tracking is already
            // running.
            if (IsHumanTrackingEnable) return;
            IsHumanTrackingEnable = true;
            _xrRigPossition = _xrRigTransform.position;
            _xrRigRotation = _xrRigTransform.rotation.eulerAngles;
            _startTime = Time.realtimeSinceStartup;
            StartCoroutine("HumanTracking");
        }

        protected override void EndTracking()
        {
            base.EndTracking();
            if (!IsHumanTrackingEnable) return;
            IsHumanTrackingEnable = false;
            StopAllCoroutines();
        }

        IEnumerator HumanTracking()
        {
            while (IsHumanTrackingEnable)
            {
                // Distance is measured from the last reported position, so slow drift adds up
                // until it passes 0.2 m.
                float distance = Vector3.Distance(_xrRigPossition, _xrRigTransform.position);
                if (Distance(distance))
                {
                    _xrRigPossition = _xrRigTransform.position;
                    OnHumanTracking?.Invoke(BodyMotionsType.Walk, new MTMContactData(distance, 0, _startTime, Time.realtimeSinceStartup + 0.001f, C11Direction.forwards, FloorCondition.normal));
                    // Waits one frame between the walk and turn checks.
                    yield return null;
                }
                // DeltaAngle gives the shortest signed difference, so 350 to 20 degrees is 30 and
                // not a turn, while 10 to 80 is 70 and is reported. The int cast drops the
                // fraction.
                int rotationY = (int)Mathf.DeltaAngle(_xrRigRotation.y, _xrRigTransform.rotation.eulerAngles.y);
                if (Rotation(rotationY))
                {
                    _xrRigRotation = _xrRigTransform.rotation.eulerAngles;
                    OnHumanTracking?.Invoke(BodyMotionsType.Turn, new MTMContactData(0, rotationY, _startTime, Time.realtimeSinceStartup + 0.001f, C11Direction.forwards, FloorCondition.normal));
                    yield return null;
                }
                // Each record spans from the end of the previous cycle to its own report time.
                _startTime = Time.realtimeSinceStartup;
                yield return new WaitForSecondsRealtime(HumanTrackingPause);
            }
        }

        /// <summary>
        /// A non-turn also resets the start time, in the same way Distance does.
        /// </summary>
        bool Rotation(int rotationY)
        {
            if (Mathf.Abs(rotationY) > 45)
            {
                return true;
            }
            else
            {
                _startTime = Time.realtimeSinceStartup;
                return false;
            }
        }

        bool Distance(float distance)
        {
            if (distance > 0.2f)
            {
                return true;
            }
            else
            {
                _startTime = Time.realtimeSinceStartup;
                return false;
            }
        }



    }
}
