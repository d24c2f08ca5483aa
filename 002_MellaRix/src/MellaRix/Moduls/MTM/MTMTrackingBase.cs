using CAD2VR.UnityExport.ObjectScripts;

using System;

using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// Base class for tracking MTM movements.
    /// </summary>
    public class MTMTrackingBase : MonoBehaviour
    {
        /// <summary>
        /// Has the current tracking already started.
        /// </summary>
        public bool IsInUse { get; protected set; }

        /// <summary>
        /// The minimum distance required to be considered inactive.
        /// </summary>
        protected float MinDistance = 0.1f;

        /// <summary>
        /// How long do actions that do not move stay active.
        /// </summary>
        protected float StayTime = 1f;

        /// <summary>
        /// Delegate and method for collecting new tracking information.
        /// </summary>
        public Action<MTMContactData> OnContactData = new Action<MTMContactData>(a => { });

        /// <summary>
        /// Deleagte and method for new motion tracking information.
        /// </summary>
        public Action<ArmMotionsType, MTMContactData> OnTracking = new Action<ArmMotionsType, MTMContactData>((a, b) => { });

        /// <summary>
        /// Set by Instantiate; null until then.
        /// </summary>
        protected MTMManager _manager;

        private void Start()
        {
            // Every tracking event also runs LocalTracking in the subclass.
            OnTracking += Tracking;
        }

        /// <summary>
        /// Link to the base class of MTM.
        /// Can be used at the beginning of the script or object real time, use only once for safety.
        /// </summary>
        /// <param name="manager">
        /// Base class of MTM.
        /// </param>
        public void Instantiate(MTMManager manager)
        {
            // Calling this more than once subscribes the handlers again, so they would run several
            // times per event.
            _manager = manager;

            _manager.OnEnableMTMReport += EnableMTMReport;
            _manager.OnDataClean += CleanTrackingData;
        }

        private void OnDestroy()
        {
            if (_manager == null)
                return;

            _manager.OnEnableMTMReport -= EnableMTMReport;
            _manager.OnDataClean -= CleanTrackingData;
        }


        #region Report Status

        /// <summary>
        /// Delete all information and let the script always start from the beginning.
        /// </summary>
        protected virtual void CleanTrackingData()
        {

        }

        /// <summary>
        /// Set tracking as active or inactive.
        /// </summary>
        /// <param name="enableReport">
        /// Whether the setting is active.
        /// </param>
        private void EnableMTMReport(bool enableReport)
        {
            if (enableReport)
            {
                // IsInUse is set before BeginTracking so subclasses see the active state during
                // setup.
                IsInUse = true;
                BeginTracking();
            }
            else
            {
                // IsInUse is cleared before EndTracking so no new tracking starts during teardown.
                IsInUse = false;
                EndTracking();
            }
        }

        // --------------------------------------

        /// <summary>
        /// What happens when tracking is disabled.
        /// </summary>
        protected virtual void EndTracking()
        {

        }

        // --------------------------------------

        /// <summary>
        /// What happens during the tracking.
        /// </summary>
        protected virtual void LocalTracking()
        {

        }

        // --------------------------------------

        /// <summary>
        /// What is to happen at the start of the tracking.
        /// </summary>
        protected virtual void BeginTracking()
        {

        }
        #endregion

        /// <summary>
        /// What should happen when there are changes to the script.
        /// </summary>
        /// <param name="type">
        /// Type of action.
        /// </param>
        /// <param name="data">
        /// Information about what has been changed.
        /// </param>
        private void Tracking(ArmMotionsType type, MTMContactData data)
        {
            LocalTracking();
        }
    }
}
