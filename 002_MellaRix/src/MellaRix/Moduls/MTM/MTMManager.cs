using MellaRix.Configuration;
using MellaRix.Email;
using MellaRix.Licensing;
using MellaRix.Selection;
using MellaRix.UI;
using MellaRix.XRMode;

using Newtonsoft.Json;

using System;
using System.IO;

using UnityEngine;

namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// Class for managing Mtm related modules.
    /// </summary>
    public class MTMManager : Singleton<MTMManager>
    {
        #region Fields

        /// <summary>
        /// Use one of your hands or both hands to track the actions performed.
        /// </summary>
        /// <remarks>
        /// 1 = separately    |   2 = both
        /// </remarks>
        public TrackingHandType TrackingHand = TrackingHandType.Separately;

        /// <summary>
        /// Is the MTM report currently active?
        /// </summary>
        public bool IsModulActive = false;

        /// <summary>
        /// Delegate and method to join if the MTM report was opened or closed.
        /// </summary>
        public Action<bool> OnEnableMTMReport = (x) => { };

        /// <summary>
        /// Default empty lambdas let the delegates be invoked without a null check even when
        /// nothing has subscribed.
        /// </summary>
        public Action OnDataClean = (() => { });

        //-----------------------------------------

        /// <summary>
        /// Which setting has been selected in the control panel.
        /// </summary>
        private bool _trackingHand = false;

        //-----------------------------------------

        /// <summary>
        /// Reference to the class managing the MTM report.
        /// </summary>
        private MTMTool _tool;

        /// <summary>
        /// Reference to the class in charge of tracking.
        /// </summary>
        public МТМHumanTracking МТМHumanTracking;

        /// <summary>
        /// Reference to the class responsible for tracking pinch.
        /// </summary>
        public МТМPinchTracking МТМPinchTracking;

        /// <summary>
        /// Reference to the class responsible for tracking the grab.
        /// </summary>
        public MTMGrabTrackingHands МТМGrabTracking;

        /// <summary>
        /// Reference to the class responsible for tracking the graspable.
        /// </summary>
        public MTMGraspableTrackingHands МТМGraspableTracking;

        /// <summary>
        /// Value to check which numbers are already in use.
        /// </summary>
        private int _componentCounter = 0;

        #endregion

        /// <summary>
        /// The tool must be linked before the trackers are, because tracker callbacks end up in the
        /// tool.
        /// </summary>
        private void Start()
        {
            _tool = GetComponentInChildren<MTMTool>(true);
            _tool.Instantiate(this);

            Singleton<XRManager>.Instance.OnSwitchToDesktopMode += SwitchToDesktopMode;
            Singleton<ModulManager>.Instance.OnModuleChanged += ModuleChanged;
            Singleton<LicenseModuleManager>.Instance.OnLicenseContainer += LicenseChanged;

            // The bool setting maps to the enum: true gives Separately, false gives Both.
            _trackingHand = ConfigManager.Instance.MTMModul.TrackingHandSeparately;
            TrackingHand = _trackingHand ? TrackingHandType.Separately : TrackingHandType.Both;

            ConfigManager.OnSettingsChanged += SettingsChanged;

            //Instantiate Script
            МТМHumanTracking.OnHumanTracking += AddBodyMotions;
            // Handlers are attached before Instantiate so no event raised during setup is missed.
            МТМHumanTracking.Instantiate(this);

            //Instantiate Script
            МТМGraspableTracking.OnTracking += ArmMotionsComponent;
            МТМGraspableTracking.OnContactData += AddComponenet;
            МТМGraspableTracking.Instantiate(this);

            //Instantiate Script
            МТМGrabTracking.OnTracking += ArmMotionsComponent;
            МТМGrabTracking.OnContactData += AddComponenet;
            МТМGrabTracking.Instantiate(this);
        }

        #region Settings

        /// <summary>
        /// Method to determine which of the checkboxes was clicked.
        /// </summary>
        private void SettingsChanged()
        {
            // The mode is only rewritten when this setting actually changed, since the event fires
            // for any settings change.
            if (_trackingHand != ConfigManager.Instance.MTMModul.TrackingHandSeparately)
            {
                _trackingHand = ConfigManager.Instance.MTMModul.TrackingHandSeparately;
                TrackingHand = _trackingHand ? TrackingHandType.Separately : TrackingHandType.Both;
            }
        }

        #endregion

        /// <summary>
        /// The very first value is set to 1.
        /// Otherwise, a new number is allocated based on the number of the counter.
        /// </summary>
        public int GetComponentCounter()
        {
            // Pre-increment makes the first number 1 after a reset to 0.
            ++_componentCounter;

            // After int overflow the counter is negative; recursion steps it up until it is
            // positive again.
            if (_componentCounter <= 0)
            {
                return GetComponentCounter();
            }
            else
            {
                return _componentCounter;
            }
        }

        #region Switch Mode

        /// <summary>
        /// Desktop mode is selected.
        /// The mtm report is saved and the mtm tool is reset.
        /// </summary>
        private void SwitchToDesktopMode()
        {
            ReportSave();
        }

        /// <summary>
        /// Call when the license status has changed.
        /// </summary>
        /// <param name="license">
        /// Which license container was activated
        /// </param>
        private void LicenseChanged(LicenseContainer license)
        {
            // License and module changes only matter while a report is running; ModuleUpdate then
            // ends or keeps it.
            if (!IsModulActive)
            {
                return;
            }

            ModuleUpdate();
        }

        /// <summary>
        /// Call when the mode has changed.
        /// </summary>
        /// <param name="modul">
        /// Which mode has been activated
        /// </param>
        private void ModuleChanged(ModuleElement modul)
        {
            if (!IsModulActive)
            {
                return;
            }

            ModuleUpdate();
        }
        #endregion

        #region Start - End report

        /// <summary>
        /// Set the MTM report to active.
        /// </summary>
        public void StartModul()
        {
            // Without MTM permission any running report is saved and closed instead of started.
            if (!UserPermissions.IsMTMModule())
            {
                ReportSave();

                return;
            }

            // A second start while active is ignored so the running report is not replaced.
            if (IsModulActive)
            {
                return;
            }

            IsModulActive = true;
            Debug.Log("MTM is active.");

            // Multi selection is cleared before recording starts.
            if (Singleton<SelectionManager>.Instance.Count > 1)
            {
                Debug.Log("Deselect all components. Multi selection is not allowed.");

                Singleton<SelectionManager>.Instance.ForEach(x => {
                    Singleton<SelectionManager>.Instance.DeselectObject(x);    
                });
            }

            _tool.Active();
        }

        /// <summary>
        /// The currently collected information is summarized and stored in a report.
        /// </summary>
        public void ReportSave()
        {
            // Saving an inactive module does nothing, so repeated saves write only one file.
            if (!IsModulActive)
            {
                return;
            }

            // The flag is cleared first so motions arriving during the save are dropped.
            IsModulActive = false;
            _tool.Deactive();
            // Cleaning runs after Deactive so the report is written before trackers and the
            // counter are reset.
            DataCleaning();
        }

        #endregion

        #region Data Handling

        /// <summary>
        /// Clean up the data.
        /// </summary>
        private void DataCleaning()
        {
            // Resetting to 0 makes the next component number 1 again.
            _componentCounter = 0;
            OnDataClean();
        }

        /// <summary>
        /// Check if previous permissions have been revoked.
        /// </summary>
        private void ModuleUpdate()
        {
            if (!UserPermissions.IsMTMModule())
            {
                ReportSave();

                return;
            }

            // When permission is still granted, StartModul returns at once if the module is
            // already active.
            StartModul();
        }

        #endregion

        #region Create Report

        /// <summary>
        /// Save all collected information in a json file.
        /// </summary>
        /// <param name="mtmReport">
        /// Nullable information about MTM elements.
        /// </param>
        public void CreateReport(object mtmReport)
        {
            // Null and default values are left out of the JSON, so zero fields do not appear in
            // the file.
            string jsonFile = JsonConvert.SerializeObject(mtmReport, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            });

            try
            {
                // The time stamp down to seconds keeps file names apart, e.g.
                // MTM_Report-_05.03.2024_9-07-12.json.
                string date = DateTime.Now.ToString("_dd.MM.yyyy_H-mm-ss");
                string path = Path.Combine(IOUtility.MTMDirectory, "MTM_Report-" + date + ".json");

                File.WriteAllText(path, jsonFile);
                Singleton<EmailSenderManager>.Instance.OnSendEmail(path);
                IOUtility.OpenDirectory(path);
            }
            catch (Exception ex)
            {
                // A write failure is only logged; the report data is not kept for another try.
                Debug.LogWarning("MTM Report Exception caught " + ex.Message);
            }
        }
        #endregion

        #region Component
        /// <summary>
        /// Add a new component to the report.
        /// First, check whether the component already exists.
        /// </summary>
        /// <param name="contactData">
        /// New component element.
        /// </param>
        public void AddComponenet(MTMContactData contactData)
        {
            // Components arriving while no report is active are dropped.
            if (!IsModulActive)
            {
                return;
            }

            _tool.AddComponenet(contactData);
        }
        #endregion

        #region Walk/Turn/Stooping/Kneeling
        /// <summary>
        /// Add information about walking or turning.
        /// </summary>
        /// <param name="type">
        /// How was the motion detected.
        /// </param>
        /// <param name="bodyData">
        /// Body information for motion.
        /// </param>
        private void AddBodyMotions(BodyMotionsType type, MTMContactData bodyData)
        {
            // None and unknown types are ignored.
            switch (type)
            {
                case BodyMotionsType.Walk:
                    WalkMotions(bodyData);
                    break;
                case BodyMotionsType.Turn:
                    TurnMotions(bodyData);
                    break;
                case BodyMotionsType.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// Add information about walk motions.
        /// </summary>
        /// <param name="walkData">
        /// Initial information about walk motions.
        /// </param>
        private void WalkMotions(MTMContactData walkData)
        {
            // A walk carries distance only; rotation is sent as 0 so no turn is recorded.
            float distance = walkData.Distance;
            float timeStart = walkData.TimeStart;
            float timeEnd = walkData.TimeEnd;
            C11Direction direction = walkData.Direction;
            FloorCondition floorType = walkData.FloorType;

            AddBodyMotion(
                distance: distance, 
                rotation: 0, 
                timeStart: timeStart,
                timeEnd: timeEnd,
                direction: direction,
                floorType: floorType);
        }

        /// <summary>
        /// Add information about turn motions.
        /// </summary>
        /// <param name="turnData">
        /// Initial information about turn motions.
        /// </param>
        private void TurnMotions(MTMContactData turnData)
        {
            // A turn carries rotation only; distance is sent as 0 so no walk is recorded.
            int rotation = turnData.Rotation;
            float timeStart = turnData.TimeStart;
            float timeEnd = turnData.TimeEnd;
            C11Direction direction = turnData.Direction;
            FloorCondition floorType = turnData.FloorType;

            AddBodyMotion(
                distance: 0,
                rotation: rotation,
                timeStart: timeStart,
                timeEnd: timeEnd,
                direction: direction,
                floorType: floorType);
        }

        /// <summary>
        /// Add information about movement or turning.
        /// </summary>
        /// <param name="distance">
        /// Distance of the movement in meters.
        /// </param>
        /// <param name="rotation">
        /// Rotating angle.
        /// </param>
        /// <param name="timeStart">
        /// Start time of the action in seconds.
        /// </param>
        /// <param name="timeEnd">
        /// End time of the action in seconds.
        /// </param>
        /// <param name="direction">
        /// Direction in which you are moving.
        /// </param>
        /// <param name="floorType">
        /// Type of floor on which you are walking.
        /// </param>
        public void AddBodyMotion(
            float distance,
            int rotation,
            float timeStart,
            float timeEnd,
            C11Direction direction = C11Direction.forwards,
            FloorCondition floorType = FloorCondition.normal)
        {
            // Motions outside an active report are dropped.
            if (!IsModulActive)
            {
                return;
            }

            _tool.AddBodyMotion(
                distance: distance,
                rotation: rotation,
                timeStart: timeStart,
                timeEnd: timeEnd,
                direction: direction,
                floorType: floorType);
        }
        #endregion

        #region Arm Motions
        /// <summary>
        /// Adding information about arm movement like 
        /// obtain objects, operate objects, release objects.
        /// </summary>
        /// <param name="type">
        /// Method of tracking.
        /// </param>
        /// <param name="contactData">
        /// Information collected by sensors on the components.
        /// </param>
        public void ArmMotionsComponent(ArmMotionsType type, MTMContactData contactData)
        {
            if (!IsModulActive)
            {
                return;
            }

            // A false return from the tool only produces a log entry.
            if (!AddArmMotions(type, contactData))
            {
                Debug.LogError("An error occurred while saving the data from Arm Motions (" + type.ToString() + ")");
            }
        }

        /// <summary>
        /// Adding information handling for the arm motions method.
        /// </summary>
        /// <param name="type">
        /// Actions where the information has changed.
        /// </param>
        /// <param name="contactData">
        /// Information collected by sensors on the components.
        /// </param>
        private bool AddArmMotions(ArmMotionsType type, MTMContactData contactData)
        {
            bool collectData;

            switch (type)
            {
                case ArmMotionsType.ObtainObject:
                    collectData = _tool.CaptureComponent(contactData);
                    break;
                case ArmMotionsType.MoveObjectToPointOfUse:
                    collectData = _tool.MoveObjectToPointOfUse(contactData);
                    break;
                case ArmMotionsType.UseObject:
                    collectData = _tool.UseObject(contactData);
                    break;
                case ArmMotionsType.MoveObjectToOtherHand:
                    collectData = _tool.MoveObjectToOtherHand(contactData);
                    break;
                case ArmMotionsType.MoveObjectToOtherPosition:
                    collectData = _tool.MoveObjectToOtherPosition(contactData);
                    break;
                case ArmMotionsType.HoldObject:
                    collectData = _tool.HoldObject(contactData);
                    break;
                case ArmMotionsType.PutObjectDown:
                    collectData = _tool.ReleaseComponent(contactData);
                    break;
                case ArmMotionsType.GenerateFromHandleObject:
                    collectData = _tool.GenerateFromHandleObject(contactData);
                    break;
                // Unknown motion types count as a failure and are logged by the caller.
                default:
                    collectData = false;
                    break;
            }

            return collectData;
        }
        #endregion Arm Motions
    }
}
