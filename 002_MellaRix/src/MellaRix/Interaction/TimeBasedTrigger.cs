/*
 * Runs a timed activation for a Unity component that can be cancelled before it completes. A
 * subclass calls StartTriggering to record the start time and raise OnStartTrigger, or
 * StopTriggering to cancel and raise OnStopTrigger. While triggering, each Update recomputes the
 * elapsed time from Time.time. Once that reaches TimeThreshold, the component raises OnTriggered
 * and deactivates its GameObject. The events are created in Awake, so they do not exist before it
 * has run.
 */
using UnityEngine;

namespace MellaRix.Interaction
{
    /// <summary>
    /// Implementation of <c>IInteractiveTrigger</c> where the object should be triggered after a time threshold and the triggering can be cancelled at any time. 
    /// </summary>
    public abstract class TimeBasedTrigger : MonoBehaviour, IInteractiveTrigger
    {
        /// <summary>
        /// Seconds the trigger must run before it fires; Progress divides by this value.
        /// </summary>
        public float TimeThreshold = 1f;
        
        public virtual TriggerEvent OnHide { get; protected set; }
        public virtual TriggerEvent OnShow { get; protected set; }
        public virtual TriggerEvent OnTriggered { get; protected set; }
        public virtual TriggerEvent OnStartTrigger { get; protected set; }
        public virtual TriggerEvent OnStopTrigger { get; protected set; }

        private bool _isTriggering = false;
        private float _triggeringStartTime;
        private float _timePassed;

        /// <summary>
        /// Fraction of the threshold that has elapsed, clamped to 0..1; for example, 0.5 s into a 1
        /// s threshold reads 0.5. It reads 0 when not triggering, and it changes only when Update
        /// refreshes the elapsed time.
        /// </summary>
        public float Progress
        {
            get
            {
                if (!_isTriggering)
                {
                    return 0f;
                }

                return Mathf.Clamp01(_timePassed / TimeThreshold);
            }
        }

        protected virtual void Awake()
        {
            OnShow = new TriggerEvent();
            OnHide = new TriggerEvent();
            OnTriggered = new TriggerEvent();
            OnStartTrigger = new TriggerEvent();
            OnStopTrigger = new TriggerEvent();
        }
        
        protected virtual void Update()
        {
            if (IsTriggering())
            {
                UpdatePassedTime();
                if (PassedThreshold())
                {
                    ActivateTrigger();
                    // Deactivating stops Update from running, but the triggering flag stays set
                    // until Enable clears it.
                    Disable();
                }
            }
        }
        
        public virtual void Enable()
        {
            // Without this reset, a trigger that already fired would see the old start time on its
            // first Update after reactivation and fire again at once.
            _isTriggering = false;
            gameObject.SetActive(true);
        }
        
        public virtual void Disable()
        {
            gameObject.SetActive(false);
        }

        protected virtual void Show()
        {
            OnShow.Invoke();
        }

        protected virtual void Hide()
        {
            OnHide.Invoke();
        }
        
        /// <summary>
        /// Removes the triggers' listeners from all its events.
        /// </summary>
        public void ClearListeners()
        {
            OnShow.RemoveAllListeners();
            OnHide.RemoveAllListeners();
            OnStartTrigger.RemoveAllListeners();
            OnStopTrigger.RemoveAllListeners();
            OnTriggered.RemoveAllListeners();
        }
        
        protected void StartTriggering()
        {
            _isTriggering = true;
            // Elapsed time is measured against this timestamp rather than summed frame by frame.
            _triggeringStartTime = Time.time;
            // Resetting the elapsed time keeps Progress at 0 until the first Update of the new
            // run.
            _timePassed = 0;
            OnStartTrigger.Invoke();
        }

        protected void StopTriggering()
        {
            // Only the flag is cleared; the stale elapsed time remains, but Progress returns 0
            // while not triggering.
            _isTriggering = false;
            OnStopTrigger.Invoke();
        }
        
        protected bool IsTriggering()
        {
            return _isTriggering;
        }
        
        private bool PassedThreshold()
        {
            // The comparison is inclusive, so an elapsed time exactly equal to the threshold fires
            // the trigger.
            return _timePassed >= TimeThreshold;
        }

        private void UpdatePassedTime()
        {
            _timePassed = Time.time - _triggeringStartTime;
        }

        private void ActivateTrigger()
        {
            OnTriggered.Invoke();
        }
    }
}
