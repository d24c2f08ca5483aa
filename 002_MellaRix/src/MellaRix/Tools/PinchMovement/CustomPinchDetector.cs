/*
 * Turns the start and end events of a left and a right pinch detector into one-hand and two-hand
 * pinch callbacks, each with begin, stay and end phases. Start subscribes to both detectors, so
 * both must be assigned before it runs. The event handlers set per-hand start and end flags.
 * Update calls PinchStay every frame, which turns a started hand into a staying one and raises the
 * stay callbacks. All callbacks start as empty delegates, so invoking them needs no null check.
 */
using System;
using MellaRix.Networking;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Tools.PinchMovement
{
    public class CustomPinchDetector : MonoBehaviour
    {
        private bool _leftPinchStart;
        private bool _leftPinchStay;
        private bool _rightPinchStart;
        private bool _rightPinchStay;

        private bool _isRightPichStart;
        private bool _isLeftPichStart;
        private bool _isPinchStageActiv;
        private bool _isDoublePinchStageActiv;
        private bool _isSinglePinchStageActiv;

        public PinchDetectorNetwork LeftPinchDetector;
        public PinchDetectorNetwork RightPinchDetector;

        /// <summary>
        /// These start out true, meaning no pinch is in progress for that hand; OnPinchStart clears
        /// them and OnPinchEnd sets them again, and PinchStay marks a hand as staying only while
        /// its end flag is false.
        /// </summary>
        private bool _leftPinchEnd = true;
        private bool _rightPinchEnd = true;

        public System.Action<Chirality> OnSinglePinchBegin = (x) => {};

        /// <summary>
        /// Reads the detectors' IsPinching directly rather than the flags kept here, so the count
        /// of 0, 1 or 2 does not depend on which callbacks have fired.
        /// </summary>
        public int NumberOfPinchesActive
        {
            get
            {
                var count = 0;
                if (LeftPinchDetector.IsPinching) count++;
                if (RightPinchDetector.IsPinching) count++;
                return count;
            }
        }

        public System.Action<Chirality> OnSinglePinchStay = (x) => {};
        public System.Action<Chirality> OnSinglePinchEnd = (x) => {};
        public System.Action OnDoublePinchBegin = () => {};
        public System.Action OnDoublePinchStay = () => {};
        public System.Action<Chirality> OnDoublePinchEnd = (x) => {};

        protected void Start()
        {
            EventRegistration(LeftPinchDetector);
            EventRegistration(RightPinchDetector);
        }

        /// <summary>
        /// The handlers cast the event argument to Chirality, so the hand is taken from the event
        /// value, not from which field the detector was assigned to.
        /// </summary>
        private void EventRegistration(PinchDetectorNetwork pinchNet)
        {
            pinchNet.OnPinchStart.AddListener(c => OnPinchStart((Chirality)c));
            pinchNet.OnPinchEnd.AddListener(c => OnPinchEnd((Chirality)c));
        }

        private void OnPinchStart(Chirality chirality)
        {
            // A repeated start for a hand that is already started leaves its flags as they are,
            // but a begin callback below still fires. For example, left starts and raises a single
            // begin for Left; then right starts, and since both are now started it raises a double
            // begin.
            if (chirality == Chirality.Left && !_leftPinchStart)
            {
                _leftPinchStart = true;
                _isLeftPichStart = false;
                _leftPinchEnd = false;
            }
            else if (chirality == Chirality.Right && !_rightPinchStart)
            {
                _rightPinchStart = true;
                _rightPinchEnd = false;
                _isRightPichStart = false;
            }

            if (_leftPinchStart && _rightPinchStart)
            {
                OnDoublePinchBegin.Invoke();
            }
            else
            {
                OnSinglePinchBegin.Invoke(chirality);
            }
        }

        private void OnPinchEnd(Chirality chirality)
        {
            // Taken before this hand's flags are cleared, so releasing one hand of a two-hand
            // pinch reports a double end with that hand; when the other hand is released later,
            // only its own flags are still set and it reports a single end.
            var doublePinch = (_leftPinchStart || _leftPinchStay) && (_rightPinchStart || _rightPinchStay);
            if (chirality == Chirality.Left)
            {
                _leftPinchEnd = true;
                _leftPinchStart = false;
                _leftPinchStay = false;
            }
            else if (chirality == Chirality.Right)
            {
                _rightPinchEnd = true;
                _rightPinchStart = false;
                _rightPinchStay = false;
            }

            if (doublePinch)
            {
                OnDoublePinchEnd.Invoke(chirality);
            }
            else
            {
                OnSinglePinchEnd.Invoke(chirality);
            }
        }

        private void PinchStay()
        {
            // A hand becomes staying on the first Update after its start event and remains so
            // until OnPinchEnd clears its start and stay flags.
            if (_leftPinchStart && !_leftPinchEnd)
            {
                _leftPinchStay = true;
            }

            if (_rightPinchStart && !_rightPinchEnd)
            {
                _rightPinchStay = true;
            }

            // Stay callbacks fire every frame while held; two staying hands raise only the double
            // stay, never the two single ones.
            if (_leftPinchStay && _rightPinchStay)
            {
                OnDoublePinchStay.Invoke();
            }
            else if (_leftPinchStay)
            {
                OnSinglePinchStay.Invoke(Chirality.Left);
            }
            else if (_rightPinchStay)
            {
                OnSinglePinchStay.Invoke(Chirality.Right);
            }
        }

        protected void Update()
        {
            PinchStay();
        }

        /// <summary>
        /// Any value other than Left yields the right detector.
        /// </summary>
        public PinchDetectorNetwork GetPinchDetectorByChirality(Chirality chirality)
        {
            return chirality == Chirality.Left ? LeftPinchDetector : RightPinchDetector;
        }
    }
}
