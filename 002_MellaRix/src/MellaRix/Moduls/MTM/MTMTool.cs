using CAD2VR.UnityExport;

using System;
using System.Collections.Generic;

using UnityEngine;

/* Notes
 * 
 * ---------------------------------------------------------------------- 
 * General
 * ---------------------------------------------------------------------- 
 * 
 * MTM tracks the processes performed by the respective user. It uses the 
 * MTM-UAS approach for reporting. MTM-UAS is a modified form of the 
 * MTM-UAS model according to Maynard and MTM Basics: Methods-Time-Measurement 
 * following Karger
 * 
 * While building a virtual world the worker has to be tracked. 
 * For this to happen we need to insert trackable objects and more importantly 
 * the tracking algorithms to trigger on specified movements. 
 * 
 * This emphasizes on the most common use-cases to track, everything will be update 
 * constantly together with the implementation.
 * 
 * ---------------------------------------------------------------------- 
 * Class - MTMTool.cs
 * ---------------------------------------------------------------------- 
 * 
 * Creates a new report with all required information.
 * 
 */

namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// A class to save all functions that are responsible for reporting.
    /// </summary>
    public class MTMTool : MonoBehaviour
    {
        /// <summary>
        /// Reference to the class of MTMManager.
        /// </summary>
        private MTMManager _manager;

        /// <summary>
        /// Reference to the class of the report of MTM.
        /// </summary>
        private MTMReport _report;

        /// <summary>
        /// Length of one step in meters, used to count the steps of a walk.
        /// </summary>
        public float OneStep = 0.8f;

        /// <summary>
        /// A dictionary to check already recorded elements.
        /// </summary>
        private Dictionary<int, MTMObj> _datas = new Dictionary<int, MTMObj>();

        public void Instantiate(MTMManager manager)
        {
            _manager = manager;
        }

        #region Start - End report

        /// <summary>
        /// Create a report file to store all information there.
        /// </summary>
        public void Deactive()
        {
            // Requires a prior Active call, since _report is only created there.
            _manager.CreateReport(_report.GetNonNullVersion());
            _manager.OnEnableMTMReport(false);
            Debug.Log("MTM recording of report date.");
        }

        /// <summary>
        /// To start the report create a new MTMReport class.
        /// </summary>
        public void Active()
        {
            _manager.OnEnableMTMReport(true);
            // The seen-object table is reset with the report so each report lists its own objects.
            _datas = new Dictionary<int, MTMObj>();
            // The version number 2 is written into every new report.
            _report = new MTMReport(2);
            Debug.Log("MTM creating report date.");
        }
        #endregion

        #region Categorie: obj
        /// <summary>
        /// Add a new component to the report.
        /// First, check whether the component already exists.
        /// </summary>
        /// <param name="contactData">
        /// New component element.
        /// </param>
        public void AddComponenet(MTMContactData contactData)
        {
            // If the report is disabled.
            if (_report == null)
            {
                // Components that arrive before the first Active call are ignored.
                return;
            }

            AddObject(contactData);
        }

        // -------------------------------------------------------

        /// <summary>
        /// New comonentes are placed in the default category.
        /// </summary>
        private int GetCatalogID()
        {
            // Not available yet.
            return 4;
        }

        /// <summary>
        /// Collect basic information about the respective objects.
        /// </summary>
        /// <param name="contactData">
        /// Interactive information from the handover.
        /// </param>
        private void AddObject(MTMContactData contactData)
        {
            // A zero bound size means the bounds were not computed yet; they are refreshed before
            // height, width and length are read.
            if (contactData.component.BoundSize == Vector3.zero)
            {
                contactData.component.RecalculateBounds();
            }

            // Each AssemblyID is recorded once per report; later grasps of the same assembly add
            // nothing.
            if (_datas.ContainsKey(contactData.component.AssemblyID))
            {
                return;
            }

            // Weight and the risk flags are fixed values, not read from the component.
            MTMObj data = new MTMObj(contactData.component.AssemblyID, GetCatalogID())
            {
                objectName = contactData.component.name,
                weight = 1f,

                height = contactData.component.BoundSize.y,
                width = contactData.component.BoundSize.x,
                length = contactData.component.BoundSize.z,

                damageRisk = false,
                injuryRisk = false,
                oily = false,
                flexible = false,
                vibrating = false,

                referenceId = contactData.component.AssemblyID
            };

            // The table entry keeps the full object while the report gets the trimmed copy.
            _datas.Add(contactData.component.AssemblyID, data);
            Obj(data.GetNonNullVersion());
        }

        // -------------------------------------------------------

        /// <summary>
        /// Add a new element to the report.
        /// </summary>
        /// <param name="obj">
        /// Object data pack.
        /// </param>
        private void Obj(MTMObj obj)
        {
            // Lists are created lazily so unused categories stay null and are left out of the
            // JSON.
            if (_report.obj == null)
            {
                _report.obj = new List<MTMObj>();
            }

            _report.obj.Add(obj);
        }
        #endregion
        #region Categorie 1

        /// <summary>
        /// Add new element to the report list.
        /// </summary>
        /// <param name="c11">
        /// New element to add.
        /// </param>
        private void C11(MTMC11 c11)
        {
            // Both the category and its list are created on first use.
            if (_report.c1 == null)
            {
                _report.c1 = new MTMC1();
            }

            if (_report.c1.c11 == null)
            {
                _report.c1.c11 = new List<MTMC11>();
            }

            _report.c1.c11.Add(c11);
        }

        /// <summary>
        /// Add new element to the report list.
        /// </summary>
        /// <param name="c12">
        /// New element to add.
        /// </param>
        private void C12(MTMC12 c12)
        {
            if (_report.c1 == null)
            {
                _report.c1 = new MTMC1();
            }

            if (_report.c1.c12 == null)
            {
                _report.c1.c12 = new List<MTMC12>();
            }

            _report.c1.c12.Add(c12);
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
        public void AddBodyMotion(float distance, int rotation, float timeStart, float timeEnd, C11Direction direction, FloorCondition floorType)
        {
            // Steps
            if (distance > 0f)
            {
                // Any positive distance counts as at least one step; steps is only set past one
                // step length.
                int steps = 1;

                MTMC11 metadata = new MTMC11(distance, timeEnd, timeStart);

                if (distance > OneStep)
                {
                    // Steps are truncated: with OneStep 0.8, a 2.0 m walk gives (int)2.5 = 2
                    // steps.
                    steps = (int)(distance / OneStep);
                    metadata.steps = steps;
                }

                C11(metadata.GetNonNullVersion());
            }

            // Direction of turn is dropped; only the size of the angle is ranked.
            if (rotation < 0)
            {
                rotation *= -1;
            }

            // Turn Rotations
            if (rotation > 45)
            {
                C12RotationRangeType rotationType;

                // Ranges: 46 to 89 gives From45to89, 90 to 180 gives From90to180, above 180 gives
                // Above180.
                if (rotation > 45 && rotation < 90)
                {
                    rotationType = C12RotationRangeType.From45to89;
                }
                else if (rotation >= 90 && rotation <= 180)
                {
                    rotationType = C12RotationRangeType.From90to180;
                }
                else
                {
                    rotationType = C12RotationRangeType.Above180;
                }

                MTMC12 metadata = new MTMC12(rotationType, timeEnd, timeStart);
                C12(metadata.GetNonNullVersion());
            }
        }
        #endregion
        #region Categorie 2

        /// <summary>
        /// Add a component to memory.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool CaptureComponent(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;

            // The grasp distance is fixed at 1 and the reference id is the component counter,
            // unlike the other motions which use AssemblyID.
            MTMC21 metadata = new MTMC21(controllerType, componentCounter, timeStart, timeEnd)
            {
                distance = 1f,
                referenceId = contactData.ComponentCounter
            };

            // The grasp type and supply are fixed for every captured component.
            metadata.SetGraspType(ArmGraspType.gripFourFingers);
            metadata.SetArmSupply(ArmSupply.separatedVarying);

            C21(metadata.GetNonNullVersion());

            // Every handler here returns true, so the manager's error log only triggers for
            // unknown types.
            return true;
        }

        /// <summary>
        /// Move the component to another position.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool MoveObjectToPointOfUse(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            float distance = contactData.GetDistance();
            int referenceId = contactData.component.AssemblyID;

            MTMC22 metadata = new MTMC22(controllerType, componentCounter, timeStart, timeEnd)
            {
                distance = distance,
                referenceId = referenceId
            };

            C22(metadata.GetNonNullVersion());

            return true;
        }

        /// <summary>
        /// Use a component.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool UseObject(MTMContactData contactData)
        {
            int usageTypeId = contactData.UsageTypeId;
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            float distance = contactData.GetDistance();
            int referenceId = contactData.component.AssemblyID;

            MTMC23 metadata = new MTMC23(controllerType, componentCounter, timeStart, timeEnd)
            {
                usageTypeId = usageTypeId,
                distance = distance,
                referenceId = referenceId
            };

            C23(metadata.GetNonNullVersion());

            return true;
        }

        /// <summary>
        /// Move the component to the other hand.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool MoveObjectToOtherHand(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            float distance = contactData.GetDistance();
            int referenceId = contactData.component.AssemblyID;

            MTMC24 metadata = new MTMC24(controllerType, componentCounter, timeStart, timeEnd)
            {
                distance = distance,
                referenceId = referenceId
            };

            metadata.SetGraspType(ArmGraspType.gripFourFingers);

            C24(metadata.GetNonNullVersion());

            return true;
        }

        /// <summary>
        /// Release the component and move it to another position.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool MoveObjectToOtherPosition(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            float distance = contactData.GetDistance();
            int referenceId = contactData.component.AssemblyID;

            MTMC25 metadata = new MTMC25(controllerType, componentCounter, timeStart, timeEnd)
            {
                distance = distance,
                referenceId = referenceId
            };

            C25(metadata.GetNonNullVersion());

            return true;
        }

        /// <summary>
        /// Hold the component in your hand
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool HoldObject(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            int referenceId = contactData.component.AssemblyID;

            MTMC26 metadata = new MTMC26(controllerType, componentCounter, timeStart, timeEnd)
            {
                referenceId = referenceId
            };

            metadata.SetGraspType(ArmGraspType.gripFourFingers);

            C26(metadata.GetNonNullVersion());

            return true;
        }

        /// <summary>
        /// Release component from hand - but continue hold the component.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool ReleaseComponent(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            float distance = contactData.GetDistance();

            MTMC27 metadata = new MTMC27(controllerType, componentCounter, timeStart, timeEnd)
            {
                distance = distance,
                referenceId = contactData.component.AssemblyID
            };

            metadata.SetGraspType(ArmGraspType.gripFourFingers);

            C27(metadata.GetNonNullVersion());

            return true;
        }

        /// <summary>
        /// Generate from the component.
        /// </summary>
        /// <param name="contactData">
        /// Information about the component.
        /// </param>
        public bool GenerateFromHandleObject(MTMContactData contactData)
        {
            int componentCounter = contactData.ComponentCounter;
            Side controllerType = contactData.ControllerType;
            float timeStart = contactData.TimeStart;
            float timeEnd = contactData.TimeEnd;
            int referenceId = contactData.component.AssemblyID;

            MTMC28 metadata = new MTMC28(controllerType, componentCounter, timeStart, timeEnd)
            {
                referenceId = referenceId
            };

            C28(metadata.GetNonNullVersion());

            return true;
        }
        #endregion

        #region Categorie 2: List<ArmMotions>

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c21">
        /// New element to add.
        /// </param>
        private void C21(MTMC21 c21)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c21 == null)
            {
                _report.c2.c21 = new List<MTMC21>();
            }

            _report.c2.c21.Add(c21);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c22">
        /// New element to add.
        /// </param>
        private void C22(MTMC22 c22)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c22 == null)
            {
                _report.c2.c22 = new List<MTMC22>();
            }

            _report.c2.c22.Add(c22);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c23">
        /// New element to add.
        /// </param>
        private void C23(MTMC23 c23)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c23 == null)
            {
                _report.c2.c23 = new List<MTMC23>();
            }

            _report.c2.c23.Add(c23);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c24">
        /// New element to add.
        /// </param>
        private void C24(MTMC24 c24)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c24 == null)
            {
                _report.c2.c24 = new List<MTMC24>();
            }

            _report.c2.c24.Add(c24);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c25">
        /// New element to add.
        /// </param>
        private void C25(MTMC25 c25)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c25 == null)
            {
                _report.c2.c25 = new List<MTMC25>();
            }

            _report.c2.c25.Add(c25);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c26">
        /// New element to add.
        /// </param>
        private void C26(MTMC26 c26)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c26 == null)
            {
                _report.c2.c26 = new List<MTMC26>();
            }

            _report.c2.c26.Add(c26);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c27">
        /// New element to add.
        /// </param>
        private void C27(MTMC27 c27)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c27 == null)
            {
                _report.c2.c27 = new List<MTMC27>();
            }

            _report.c2.c27.Add(c27);
        }

        /// <summary>
        /// Add new motion to the report list.
        /// </summary>
        /// <param name="c28">
        /// New element to add.
        /// </param>
        private void C28(MTMC28 c28)
        {
            if (_report.c2 == null)
            {
                _report.c2 = new MTMC2();
            }

            if (_report.c2.c28 == null)
            {
                _report.c2.c28 = new List<MTMC28>();
            }

            _report.c2.c28.Add(c28);
        }
        #endregion
    }
}
